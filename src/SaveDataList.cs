/// <summary>
/// Holds the string keys the game uses to store and read named values, grouped by feature with
/// short section comments, plus two helpers for a numbered list of player reward entries. The
/// reward helpers show how the keys are used: they are passed to McPrefs.GetInt and
/// McPrefs.DeleteKey. GetPlayerRewardKey turns one of the five reward base keys and a zero-based
/// index into a numbered key. DeletePlayerReward reads the entry count stored under
/// PLAYER_REWARD_COUNT, removes every numbered entry up to that count, and then removes the count
/// itself. Deletion only finds entries that were written under keys built the same way, with a
/// count that matches how many exist.
/// </summary>
public class SaveDataList {
	/// <summary>
	/// Every field here is const, so its text is copied into any code that references it at compile
	/// time. Code built separately keeps the old text until it is rebuilt, which matters if a value
	/// is ever changed.
	/// </summary>
	public const string GAME_START = "GameStart";
	public const string FINISH_TUTORIAL = "FinishTutorial";
	public const string FINISH_FIRST_COINS = "FinishFirstCoins";
	public const string CURRENT_AREA = "CurrentArea";
	public const string CURRENT_STAGE = "CurrentStage";
	public const string PLAYER_DROP_COIN_NUM = "PlayerDropCoinNum";
	/// <summary>
	/// The string on the right is the key text itself, and the constant name only selects it.
	/// Renaming a constant keeps existing stored entries reachable, while editing the string points
	/// to a different entry.
	/// </summary>
	public const string LAST_SCENE_NAME = "LastSceneName";

	/// <summary>
	/// The tutorial keys form their own block, separate from the general game-flow keys above.
	/// </summary>
	public const string TUTORIAL_STATE = "TutorialState";
	public const string TUTORIAL_IS_GO_ROULETTE = "TutorialIsGoRoulette";
	public const string TUTORIAL_QUEST_STATE = "TutorialQuestState";
	public const string TUTORIAL_MENU_STATE = "TutorialMenuState";
	public const string TUTORIAL_FRIEND = "TutorialFriend";


	/// <summary>
	/// Keys for server-supplied values such as quest ID, version and maintenance timing. This class
	/// stores no values here and fixes no format for them.
	/// </summary>
	public const string SERVER_QUEST_ID = "ServerQuestId";
	public const string GAME_VERSION = "GameVersion";
	public const string MAINTENANCE_START_DATE = "MaintenanceStartDate";
	public const string MAINTENANCE_REST_TIME = "MaintenanceRestTime";
	public const string FIRST_ASSET_LOAD = "FirstAssetload";

	/// <summary>
	/// A pusher object is described by its type, controller ID, reset flag and a transform. The
	/// position and rotation are split into one key per axis, so restoring a full transform takes
	/// six separate reads, X, Y and Z for each.
	/// </summary>
	public const string PUSHER_OBJECT_TYPE = "PusherObjectType";
	public const string PUSHER_OBJECT_POSITION_X = "PusherObjectPositionX";
	public const string PUSHER_OBJECT_POSITION_Y = "PusherObjectPositionY";
	public const string PUSHER_OBJECT_POSITION_Z = "PusherObjectPositionZ";
	public const string PUSHER_OBJECT_ROTATION_X = "PusherObjectRotationX";
	public const string PUSHER_OBJECT_ROTATION_Y = "PusherObjectRotationY";
	public const string PUSHER_OBJECT_ROTATION_Z = "PusherObjectRotationZ";
	public const string PUSHER_OBJECT_CONTROLLER_ID = "PusherObjectControllerID";
	public const string PUSHER_OBJECT_NOT_RESET = "PusherObjectNotReset";

	// player
	public const string PLAYER_ID = "PlayerId";
	public const string PLAYER_NAME = "PlayerName";
	public const string PLAYER_LEVEL = "PlayerLevel";
	public const string PLAYER_LEVEL_MAX = "PlayerLevelMax";
	public const string PLAYER_COIN = "PlayerCoin";
	/// <summary>
	/// Recovery-time keys are paired with the resource they belong to, COIN with COIN_RECOVER_TIME
	/// and STAMINA with STAMINA_RECOVER_TIME.
	/// </summary>
	public const string PLAYER_COIN_RECOVER_TIME = "PlayerCoinRecoverTime";
	public const string PLAYER_EXP = "PlayerExp";
	public const string PLAYER_STAMINA = "PlayerStamina";
	public const string PLAYER_STAMINA_RECOVER_TIME = "PlayerStaminaRecoverTime";
	public const string PLAYER_DIA = "PlayerDia";
	public const string PLAYER_STAR = "PlayerStar";
	public const string PLAYER_FRIEND_OLD_MAX = "PlayerFriendOldMax";
	public const string PLAYER_FRIEND_POINT = "PlayerFriendPoint";
	public const string PLAYER_CARD_MAX = "PlayerCardMax";
	public const string PLAYER_LATEST_AREA = "PlayerLatestArea";
	public const string PLAYER_LATEST_STAGE = "PlayerLatestStage";
	public const string PLAYER_PROGRESS = "PlayerProgress";
	public const string PLAYER_PROGRESS_RATE = "PlayerProgressRate";
	public const string PLAYER_QUEST_CLEAR = "PlayerQuestClear";
	public const string PLAYER_QUEST_DROP = "PlayerQuestDrop";
	public const string PLAYER_QUEST_GET_CARD = "PlayerQuestGetCard";
	public const string PLAYER_QUEST_QUIT = "PlayerQuestQuit";
	public const string PLAYER_QUEST_EXP = "PlayerQuestExp";
	public const string PLAYER_QUEST_STAR = "PlayerQuestStar";
	public const string PLAYER_ACTIVE_CARD_INDEX = "PlayerActiveCardIndex";
	public const string PLAYER_PASSIVE_CARD_INDEX = "PlayerPassiveCardIndex";
	public const string PLAYER_QUEST_DROP_ITEM_NUM = "PlayerQuestDropItemNum";
	public const string PLAYER_QUEST_SLOT_HIT_TYPE = "PlayerQuestSlotHitType";
	public const string PLAYER_QUEST_SLOT_PICT_NO = "PlayerQuestSlotPictNo";
	public const string PLAYER_SPECIAL_CARD_LIST = "PlayerSpecialCardList";
	public const string PLAYER_ATTACK_SPECIAL_RATE = "PlayerAttackSpecialRate";
	public const string PLAYER_COIN_SPECIAL_RATE = "PlayerCoinSpecialRate";
	public const string PLAYER_QUEST_MISSION_ID = "PlayerQuestMissionId";
	public const string PLAYER_QUEST_MISSION_STATE = "PlayerQuestMissionState";
	public const string PLAYER_QUEST_MISSION_RESULT = "PlayerQuestMissionResult";
	public const string PLAYER_QUEST_MISSION_CHANGE = "PlyaerQuestMissionChange";
	public const string PLAYER_QUEST_MISSION_TIME = "PlayerQuestMissionTime";
	public const string PLAYER_QUEST_MISSION_DROP_COIN = "PlayerQuestMissionDropCoin";
	public const string PLAYER_QUEST_CHARGE_ATTACK = "PlayerQuestChargeAttack";
	public const string PLAYER_QUEST_ATTACK_CHARGE_NUM = "PlayerQuestAttackChargeNum";
	public const string PLAYER_QUEST_EVENT_PLAY = "PlayerQuestEventPlay";
	public const string PLAYER_QUEST_SJP_HIT_TYPE = "PlayerQuestSjpHitType";
	public const string PLAYER_QUEST_START = "PlayerQuestStart";
	public const string PLAYER_STUN_TURNS = "PlayerStunTurns";
	public const string PLAYER_SEAL_SKILL = "PlayerSealSkill";
	public const string PLAYER_TEMPTATION_NUM = "PlayerTemptationNum";
	public const string PLAYER_TEMPTATION_ENEMY = "PlayerTemptationEnemy";
	public const string PLAYER_POISON_ATTRIBUTE = "PlayerPoisonAttribute";
	public const string PLAYER_POISON_ATTACK_VALUE = "PlayerPoisonAttackValue";
	public const string PLAYER_POISON_ATTACK_NUM = "PlayerPoisonAttackNum";
	public const string PLAYER_POISON_INTERVAL = "PlayerPoisonInterval";
	/// <summary>
	/// Sound and skill-check switches are stored as separate keys next to account values such as
	/// the login password and invite ID.
	/// </summary>
	public const string PLAYER_BGM_ON = "PlayerBgmOn";
	public const string PLAYER_SE_ON = "PlayerSeOn";
	public const string PLAYER_SKILL_CHECK_ON = "PlayerSkillCheckOn";
	public const string PLAYER_LOGIN_PASSWORD = "PlayerLoginPassword";
	/// <summary>
	/// The key text is "PlayerLastBonusTime", without the word Login that appears in the constant
	/// name.
	/// </summary>
	public const string PLAYER_LAST_LOGIN_BONUS = "PlayerLastBonusTime";
	public const string PLAYER_INVITE_ID = "PlayerInviteId";
	public const string PLAYER_RECIEVE_BOX_NUM = "PlayerRecieveBoxNum";
	public const string PLAYER_FRIEND_APPLY_NUM = "PlayerFriendApplyNum";
	public const string PLAYER_IS_ABLE_LOGIN_GACHA = "PlayerIsAbleLoginGacha";
	public const string PLAYER_IS_INVITE_OPEN = "PlayerIsInviteOpen";
	/// <summary>
	/// Stores how many numbered reward entries exist. DeletePlayerReward reads this value, with a
	/// default of 0, to decide how many numbered keys to remove.
	/// </summary>
	public const string PLAYER_REWARD_COUNT = "PlayerRewardCount";
	/// <summary>
	/// In this class, these five reward base keys are only used as prefixes through
	/// GetPlayerRewardKey, so the entries actually touched look like "PlayerRewardAppID_1", never
	/// the bare base text.
	/// </summary>
	public const string PLAYER_REWARD_BASE_APP_ID = "PlayerRewardAppID";
	public const string PLAYER_REWARD_BASE_APP_NAME = "PlayerRewardAppName";
	public const string PLAYER_REWARD_BASE_SCENARIO = "PlayerRewardScenario";
	public const string PLAYER_REWARD_BASE_METAPS_POINT = "PlayerRewardMetapsPoint";
	public const string PLAYER_REWARD_BASE_MY_APP_POINT = "PlayerRewardMyAppPoint";
	// pusher
	public const string PLAYER_SLOT_NUM = "PlayerSlotNum";
	public const string PLAYER_IS_FEVER = "PlayerIsFever";
	public const string PLAYER_FEVER_REST_NUM = "PlayerFeverRestNum";
	public const string PLAYER_WALL_TIME = "PlayerWallTime";
	public const string PLAYER_PUSHER_FRAME = "PlayerPusherFrame";
	public const string PLAYER_LONG_PUSHER_WAIT = "PlayerLongPusherWait";
	public const string PLAYER_LONG_PUSHER_USE = "PlayerLongPusherUse";
	public const string PLAYER_LONG_PUSHER_NUM = "PlayerLongPusherNum";
	public const string PLAYER_HALF_PUSHER_NUM = "PlayerHalfPusherNum";
	public const string PLAYER_HALF_PUSHER_USE = "PlayerHalfPusherUse";
	public const string PLAYER_PUSHER_SPEED = "PlayerPusherSpeed";
	public const string PlAYER_PUSHER_SPEED_TIME = "PlayerPusherSpeedTime";
	public const string PLAYER_PUSHER_DIST_SCALE = "PlayerPusherDistScale";
	public const string PLAYER_PUSHER_DIST_TIME_SCALE = "PlayerPusherDistTimeScale";
	public const string PLAYER_FINAL_DEAD_PLAYER = "PlayerFinalDeadPlayer";
	public const string PLAYER_ATTACK_TARGET_NUM = "PlayerAttackTargetNum";
	public const string PLAYER_FRICTION_DOWN_TIME = "PlayerFrictionDownTime";
	public const string PLAYER_SLIP_STOCK = "PlayerSlipStock";

	// quest
	public const string PLAYER_ATTACK_ANIM_NO = "PlayerAttackAnimNo";
	public const string PLAYER_ATTACK_COMBO = "PlayerAttackCombo";
	public const string PLAYER_ATTACK_STUN = "PlayerAttackStun";
	public const string PLAYER_ATTACK_HIT_NUM = "PlayerAttackHitNum";
	public const string PLAYER_ATTACK_SCALE = "PlayerAttackScale";
	public const string PLAYER_CHARGE_ATTACK = "PlayerChargeAttack";
	public const string PLAYER_CHARGE_NUM = "PlayerChargeNum";
	public const string PLAYER_CHARGE_ATTACK_TARGET = "PlayerChargeAttackTarget";
	public const string PLAYER_ATTACK_UP_LIST = "PlayerAttackUpList";
	public const string PLAYER_HP = "PlayerHp";
	public const string PLAYER_ACTIVE_CARD_TYPE = "PlayerActiveCardType";
	public const string PLAYER_ACTIVE_CARD_POSITION = "PlayerActiveCardPosition";
	/// <summary>
	/// The key text is "BonusCoinNum", without the Player prefix the constant name suggests.
	/// Looking up stored data under "PlayerBonusCoinNum" would not find this entry.
	/// </summary>
	public const string PLAYER_BONUS_COIN_NUM = "BonusCoinNum";
	public const string PLAYER_SLOT_HIT_TYPE = "PlayerSlotHitType";
	public const string PLAYER_ROULETTE_BALL_TYPE = "PlayerRouletteBallType";
	public const string PLAYER_ROULETTE_REQ_COUNT = "PlayerRouletteReqCount";
	public const string PLAYER_ROULETTE_REQ_BALL_TYPE = "PlayerRouletteReqBallType";
	public const string PLAYER_JACKPOT_LAMP = "PlayerJackpotLamp";
	public const string PLAYER_ACTIVE_SKILL_USE_NUM = "PlayerActiveSkillUseNum";
	public const string PLAYER_TREASURE_TYPE = "PlayerTreasureType";
	public const string PLAYER_TREASURE_NUM = "PlayerTreasureNum";
	public const string PLAYER_QUEST_COMBO_MAX = "PlayerQuestComboMax";
	public const string PLAYER_QUEST_DAMAGE_MAX = "PlayerQuestDamageMax";
	public const string PLAYER_QUEST_DAMAGE_COMBO = "PlayerQuestDamageCombo";
	public const string PLAYER_QUEST_BATTLE = "PlayerQuestBattle";
	public const string PLAYER_QUEST_BATTLE_WL_EVENT = "PlayerQuestBattleWinLEvent";
	public const string PLAYER_QUEST_TIPS = "PlayerQuestTips";
	// skill
	public const string PLAYER_ATTACK_NO = "PlayerAttackNo";
	public const string PLAYER_ATTACK_STOCK_NUM = "PlayerAttackStockNum";
	public const string PLAYER_COMBO_TIME = "PlayerComboTime";
	public const string PLAYER_COMBO_NUM = "PlayerComboNum";
	public const string PLAYER_COMBO_DECIDE_NUM = "PlayerComboDecideNum";
	public const string PLAYER_CHAIN_NUM = "PlayerChainNum";
	public const string PLAYER_SWORD_NUM = "PlayerSwordNum";
	public const string PLAYER_SHIELD_NUM = "PlayerShieldNum";
	public const string PLAYER_USE_SKILL_LIST = "PlayerUseSkillList";
	public const string PLAYER_SKILL_POISON_USE = "PlayerSkillPoisonUse";
	public const string PLAYER_SKILL_POISON_ACT_ID = "PlayerSkillPoisonActID";
	/// <summary>
	/// The identifiers use abbreviations, but the key text is spelled out. RST_TRN is stored as
	/// "RestTurn" and CIN_CNT as "CoinCount", in both the POISON and JIWA sets.
	/// </summary>
	public const string PLAYER_SKILL_POISON_RST_TRN = "PlayerSkillPoisonRestTurn";
	public const string PLAYER_SKILL_POISON_CIN_CNT = "PlayerSkillPoisonCoinCount";
	public const string PLAYER_SKILL_POISON_ATTR = "PlayerSkillPoisonAttribute";
	public const string PLAYER_SKILL_FIRE_COIN = "PlayerSkillFireCoin";
	public const string PLAYER_SKILL_WATER_COIN = "PlayerSkillWaterCoin";
	public const string PLAYER_SKILL_TREE_COIN = "PlayerSkillTreeCoin";
	public const string PLAYER_SKILL_STAR_COIN = "PlayerSkillStarCoin";
	public const string PLAYER_SKILL_DARD_COIN = "PlayerSkillDarkCoin";
	public const string PLAYER_SKILL_ACCELE_RELOAD_TIME = "PlayerSkillAcceleReloadTime";
	public const string PLAYER_SKILL_MULTI_SHOT = "PlayerSkillMultiShot";
	public const string PLAYER_SKILL_JIWA_USE = "PlayerSkillJiwaUse";
	public const string PLAYER_SKILL_JIWA_ACT_ID = "PlayerSkillJiwaActID";
	public const string PLAYER_SKILL_JIWA_RST_TRN = "PlayerSkillJiwaRestTurn";
	public const string PLAYER_SKILL_JIWA_CIN_CNT = "PlayerSkillJiwaCoinCount";
	/// <summary>
	/// These three keys together record the previously used skill: its type, character number and
	/// ID.
	/// </summary>
	public const string PLAYER_SKILL_USE_OLD_TYPE = "PlayerSkillUseOldType";
	public const string PLAYER_SKILL_USE_OLD_CHARA_NO = "PlayerSkillUseOldCharaNo";
	public const string PLAYER_SKILL_USE_OLD_ID = "PlayerSkillUseOldId";														   // boss skil

	/// <summary>
	/// Boss-skill effect keys, covering the short pusher, slow pusher, friction and sealed skill.
	/// </summary>
	public const string BOSS_SKILL_SHORT_PUSHER_STATE = "BossSkillShortPuaherState";
	public const string BOSS_SKILL_SLOW_PUSHER_STATE = "BossSkillSlowPusherState";
	public const string BOSS_SKILL_FRICTION_STATE = "BossSkillFrictionState";
	public const string BOSS_SKILL_SEAL_SKILL_ID = "BossSkillSealSkillID";
	/// <summary>
	/// The RESULT keys hold the outcome of a finished quest: green and red rewards, first-clear
	/// flags, skill level-up and friend motion. Further blocks below cover completion and bonus
	/// cards, the next stage, panels, gacha cost, stones and ranking.
	/// </summary>
	public const string RESULT_NETWORK_FINISH = "ResultNetworkFinish";
	public const string RESULT_GREEN_CARD_ID = "ResultGreenCardId";
	public const string RESULT_GREEN_STAR = "ResultGreenStar";
	public const string RESULT_GREEN_COIN = "ResultGreenCoin";
	public const string RESULT_GREEN_ITEM = "ResultGreenItem";
	public const string RESULT_RED_CARD_ID = "ResultRedCardId";
	public const string RESULT_RED_STAR = "ResultRedStar";
	public const string RESULT_RED_COIN = "ResultRedCoin";
	public const string RESULT_RED_ITEM = "ResultRedItem";
	public const string RESULT_FIRST_CLEAR = "ResultFirstClear";
	public const string RESULT_NEXT_FIRST_AREA = "ResultNextFirstArea";
	public const string RESULT_SKILL_LEVEL_UP = "ResultSkillLevelUp";
	public const string RESULT_FRIEDN_MOTION = "ResultFriendMotion";

	public const string RESULT_COMPLETE_CARD_ID = "ResultCompleteCardId";
	public const string RESULT_COMPLETE_CARD_LEVEL = "ResultCompleteCardLevel";
	public const string RESULT_BONUS_CARD_ID = "ResultBonusCardId";
	public const string RESULT_BONUS_CARD_LEVEL = "ResultBonusCardLevel";
	public const string RESULT_BONUS_ITEM_ID = "ResultBonusItemId";
	public const string RESULT_BONUS_ITEM_NUM = "ResultBonusItemNum";
	public const string RESULT_OVER_CARD_NUM = "ResultOverCardNum";

	/// <summary>
	/// The next-stage values are split into ID, start, progress, clear, new and crown flags. Each
	/// one has its own key instead of one combined record.
	/// </summary>
	public const string RESULT_NEXT_STAGE_ID = "ResultNextStageID";
	public const string RESULT_NEXT_STAGE_START = "ResultNextStageStart";
	public const string RESULT_NEXT_STAGE_PROGRESS = "ResultNextStageProgress";
	public const string RESULT_NEXT_STAGE_CLEAR = "ResultNextStageClear";
	public const string RESULT_NEXT_STAGE_NEW = "ResultNextStageNew";
	public const string RESULT_NEXT_STAGE_CROWN = "ResultNextStageCrown";

	public const string RESULT_PANEL_SHEET_ID = "ResultPanelSheetID";
	public const string RESULT_PANEL_CLEAR_TYPE = "ResultPanelClearType";

	public const string RESULT_EVENT_GACHA_COST = "ResultEventGachaCost";

	public const string RESULT_REVIEW_STONE_STATE = "ResultReviewStoneState";
	public const string RESULT_GET_STONE_NUM = "ResultGetStoneNum";

	/// <summary>
	/// Ranking results are kept as daily and total pairs, for both rank number and rank points,
	/// plus a separate point-increase key.
	/// </summary>
	public const string RESULT_RANK_NUM_DAILY = "ResultRankNumDaily";
	public const string RESULT_RANK_NUM_TOTAL = "ResultRankNumTotal";
	public const string RESULT_RANK_POINT_DAILY = "ResultRankPointDaily";
	public const string RESULT_RANK_POINT_TOTAL = "ResultRankPointTotal";
	public const string RESULT_RANK_POINT_UP = "ResultRankPointUp";
	// card
	public const string PLAYER_CARD_ID = "PlayerCardId";
	public const string PLAYER_CARD_UNIQUE_ID = "PlayerCardUniqueId";
	public const string PLAYER_CARD_LEVEL = "PlayerCardLevel";
	public const string PLAYER_CARD_EXP = "PlayerCardExp";
	/// <summary>
	/// The key text is "PlayerSkillLevel", without Card, even though the constant sits among the
	/// PLAYER_CARD keys.
	/// </summary>
	public const string PLAYER_CARD_SKILL_LEVEL = "PlayerSkillLevel";
	public const string PLAYER_CARD_SKILL_CHARGE = "PlayerCardSkillCharge";
	public const string PLAYER_CARD_SKILL_EXP = "PlayerCardSkillExp";
	public const string PLAYER_CARD_NEW = "PlayerCardNew";
	public const string PLAYER_QUIT_TIME = "PlayerQuitTime";
	public const string CARD_LIST_SORT_ATTRIBUTE = "CardListSortAttribute";
	public const string CARD_LIST_SORT_OPTION = "CardListSortOption";
	public const string DECK_SELECTED_INDEX = "DeckSelectedIndex";
	public const string DECK_CARD_UNIQUE_ID = "DeckCardUniqueId";
	public const string DECK_CARD_TYPE_ID = "DeckCardTypeId";

	//---------------------------------------------------------------
	// クエスト
	//---------------------------------------------------------------

	public const string QUEST_COOP_ID = "QuestCoopId";
	public const string QUEST_COOP_CARD_ID = "QuestCoopCardId";
	public const string QUEST_COOP_CARD_LEVEL = "QuestCoopCardLevel";
	public const string QUEST_COOP_LEVEL = "QuestCoopLevel";
	public const string QUEST_COOP_NAME = "QuestCoopName";
	public const string QUEST_COOP_FRIEND_POINT = "QuestCoopFriendPoint";
	public const string QUEST_COOP_REST_TIME = "QuestCoopRestTime";
	public const string QUEST_COOP_SKILL_LEVEL = "QuestCoopSkillLevel";
	public const string QUEST_COOP_SKILL_CHARGE = "QuestCoopSkillCharge";
	public const string QUEST_COOP_FRIEND = "QuestCoopFriend";
	public const string QUEST_MONSTER_PATTERN_ID = "QuestMonsterPatternId";
	public const string QUEST_FIND_CARD_ID = "QuestFindCardId";
	public const string QUEST_ENEMY_BONUS_COIN_NUM = "QuestEnemyBonusCoinNum";
	/// <summary>
	/// Bonus coins and bonus objects each keep their own count or ID plus a position. Objects also
	/// have odds.
	/// </summary>
	public const string QUEST_ENEMY_BONUS_COIN_POS = "QuestEnemyBonusCoinPos";
	public const string QUEST_ENEMY_BONUS = "QuestEnemyBonus";
	public const string QUEST_ENEMY_BONUS_OBJECT_ID = "QuestEnemyBonusObjectId";
	public const string QUEST_ENEMY_BONUS_OBJECT_POS = "QuestEnemyBonusObjectPos";
	public const string QUEST_ENEMY_BONUS_OBJECT_ODDS = "QuestEnemyBonusObjectOdds";
	public const string QUEST_CLEAR_STATE = "QuestClearState";
	public const string QUEST_EVENT_NAME = "QuestEventName";
	public const string QUEST_EVENT_STATE = "QuestEventState";
	public const string QUEST_EVENT_INDEX = "QuestEventIndex";
	public const string QUEST_MISSION_ID = "QuestMissionId";
	public const string QUEST_MISSION_TEXT_ID = "QuestMissionTextId";
	public const string QUEST_MISSION_MISSION_TYPE = "QuestMissionMissionType";
	/// <summary>
	/// The three mission parameters are numbered generically. This class gives them no fixed
	/// meaning.
	/// </summary>
	public const string QUEST_MISSION_PARAM1 = "QuestMissionParam1";
	public const string QUEST_MISSION_PARAM2 = "QuestMissionParam2";
	public const string QUEST_MISSION_PARAM3 = "QuestMissionParam3";
	public const string QUEST_MISSION_LEVEL = "QuestMissionLevel";
	public const string QUEST_MISSION_BONUS_ID = "QuestMissionBonusId";
	public const string QUEST_MISSION_BONUS_ITEM_ID = "QuestMissionBonusItemId";
	public const string QUEST_MISSION_BONUS_ITEM_TYPE = "QuestMissionBonusItemType";
	public const string QUEST_MISSION_BONUS_ITEM_NUM = "QuestMissionBonusItemNum";

	//---------------------------------------------------------------
	// エネミー
	//---------------------------------------------------------------

	public const string ENEMY_NUM = "EnemyNum";
	public const string ENEMY_PATTERN_ID = "EnemyPatternID";
	public const string ENEMY_PATTERN_INDEX = "EnemyPatternIndex";
	public const string ENEMY_TEAM_TYPE = "EnemyTeamType";
	public const string ENEMY_INDEX_LIST = "EnemyIndexList";
	public const string ENEMY_ID_LIST = "EnemyIDList";
	public const string ENEMY_FINAL_DEAD_NO = "EnemyFinalDeadNo";
	public const string ENEMY_SKILL_EVENT_ENEMY_NO = "EnemySkillEventEnemyNo";
	public const string ENEMY_SKILL_EVENT_SKILL_ID = "EnemySkillEventSkillID";
	public const string ENEMY_ALREADY_BONUS = "EnemyAlreadyBonus";
	public const string ENEMY_TARGET_NO = "EnemyTargetNo";
	public const string ENEMY_TARGET = "EnemyTarget";

	//---------------------------------------------------------------
	// ボス
	//---------------------------------------------------------------

	public const string BOSS_ID = "BossId";
	public const string BOSS_NO = "BossNo";
	public const string BOSS_POS_TYPE = "BossPositionType";
	public const string BOSS_HP = "BossHp";
	public const string BOSS_SKULL_DROP_COUNT = "BossSkullDropCount";
	public const string BOSS_BOMB_DROP_TIME = "BossBombDropCount";
	public const string BOSS_SKULL_BLAST_ID = "BossSkullBlastId";
	public const string BOSS_SKULL_BLAST_COUNT = "BossSkullBlastCount";
	public const string BOSS_BOMB_BLAST_ID = "BossBombBlastId";
	public const string BOSS_BOMB_BLAST_COUNT = "BossBombBlastCount";
	public const string BOSS_ATTACK_DOWN = "BossAttackDown";
	public const string BOSS_DEFENSE_DOWN = "BossDefenseDown";
	public const string BOSS_SPEED_DOWN = "BossSpeedDown";
	public const string BOSS_REST_ATTACK_NUN = "BossRestAttackNum";
	public const string BOSS_REST_DECK_ATTACK_NUM = "BossRestDeckAttackNum";
	public const string BOSS_STUN_POINT = "BossStunPoint";
	public const string BOSS_STUN_TIME = "BossStunTime";
	public const string BOSS_STUN_NUM = "BossStunNum";
	public const string BOSS_BOMB_LOOP_COUNT = "BossBombLoopCount";
	/// <summary>
	/// The boss skill keys record the active attribute, the last used skill, the waiting skill and
	/// the turns a skill still needs.
	/// </summary>
	public const string BOSS_ACTIVE_ATTRIBUTE = "BossActiveAttribute";
	public const string BOSS_USED_SKILL_ID = "BossUsedSkillID";
	public const string BOSS_WAIT_SKILL = "BossWaitSkill";
	public const string BOSS_DAMAGE_COUNT = "BossDamageCount";
	public const string BOSS_STATUS_SHIELD_NUM = "BossStatusShieldNum";
	public const string BOSS_SKILL_NEED_TURN = "BossSkillNeedTurn";
	/// <summary>
	/// Keys for generic text entries and item counts, each stored as count, ID and string under
	/// separate keys.
	/// </summary>
	public const string TEXT_NUM = "TextNum";
	public const string TEXT_ID = "TextID";
	public const string TEXT_STRING = "TextString";
	public const string ITEM_NUM = "ItemNum";
	public const string HEADER_MESSAGE = "HeaderMessage";
	public const string FRIEND_INFO_TITLE = "FriendInfoTitle";
	/// <summary>
	/// A friend-info timestamp is split into six keys, year, month, day, hour, minute and second.
	/// Reading a full time means combining all six.
	/// </summary>
	public const string FRIEND_INFO_YEAR = "FriendInfoYear";
	public const string FRIEND_INFO_MONTH = "FriendInfoMonth";
	public const string FRIEND_INFO_DAY = "FriendInfoDay";
	public const string FRIEND_INFO_HOUR = "FriendInfoHour";
	public const string FRIEND_INFO_MINUTE = "FriendInfoMinute";
	public const string FRIEND_INFO_SECOND = "FriendInfoSecond";
	public const string FRIEND_INFO_PRIORITY = "FriendInfoPriority";
	public const string FRIEND_INFO_LINK_TYPE = "FriendInfoLinkType";
	public const string FRIEND_INFO_UNIQUE_ID = "FriendInfoUniqueId";
	public const string FRIEND_INFO_CATEGORY_TYPE = "FriendInfoCategoryType";
	public const string FRIEND_INFO_CARD_ID = "FriendInfoCardId";
	public const string FRIEND_INFO_CARD_LEVEL = "FriendInfoCardLevel";
	public const string FRIEND_INFO_SKILL_LEVEL = "FriendInfoSkillLevel";
	public const string FRIEND_INFO_SKILL_EXP = "FriendInfoSkillExp";
	/// <summary>
	/// Keys for banner addresses used by the notice and management info views. Only the key names
	/// are defined here.
	/// </summary>
	public const string NOTICE_BANNER_URL = "NoticeBannerUrl";
	public const string MANAGE_INFO_BANNER_URL = "ManageInfoBannerUrl";
	public const string JACKPOT_COIN_NUM = "JackpotCoinNum";
	public const string SOCIAL_JACKPOT_COIN_NUM = "SocialJackpotCoinNum";
	public const string GET_JACKPOT_TYPE_ID = "GetJackpotTypeId";
	public const string GET_COIN_NUM = "GetCoinNum";
	/// <summary>
	/// The PGC keys record a state ID, a hole name, progress time, flags and a full ball pose with
	/// velocity and angular velocity. They also store the board rotation and speed, each under its
	/// own key.
	/// </summary>
	public const string PGC_STATE_ID = "PgcStateId";
	public const string PGC_DROPPED_HOLE_NAME = "PgcDroppedHoleName";
	public const string PGC_PROGRESS_TIME = "PgcProgressTime";
	public const string PGC_IS_HOLE_IN = "PgcIsHoleIn";
	public const string PGC_IS_GO_JACKPOT = "PgcIsGoJackpot";
	public const string PGC_BALL_POSITION = "PgcBallPosition";
	public const string PGC_BALL_ROTATION = "PgcBallRotation";
	public const string PGC_BALL_VELOCITY = "PgcBallVelocity";
	public const string PGC_BALL_ANGLE_VELOCITY = "PgcBallAngleVelocity";
	public const string PGC_BOARD_ROTATION = "PgcBoardRotation";
	public const string PGC_BOARD_SPEED = "PgcBoardSpeed";
	/// <summary>
	/// The JACKPOT keys follow the same pattern as PGC, with state, hole, progress time and ball
	/// pose and motion. They also add camera position and rotation, a first SJPC flag, and roll
	/// rotation and speed in place of the board keys.
	/// </summary>
	public const string JACKPOT_STATE_ID = "JackpotStateId";
	public const string JACKPOT_DROPPED_HOLE_NAME = "JackpotDroppedHoleName";
	public const string JACKPOT_PROGRESS_TIME = "JackpotProgressTime";
	public const string JACKPOT_CAMERA_POSITION = "JackpotCameraPosition";
	public const string JACKPOT_CAMERA_ROTATION = "JackpotCameraRotation";
	public const string JACKPOT_FIRST_SJPC = "JackpotFirstSjpc";
	public const string JACKPOT_BALL_POSITION = "JackpotBallPosition";
	public const string JACKPOT_BALL_ROTATION = "JackpotBallRotation";
	public const string JACKPOT_BALL_VELOCITY = "JackpotBallVelocity";
	public const string JACKPOT_BALL_ANGLE_VELOCITY = "JackpotBallAngleVelocity";
	public const string JACKPOT_ROLL_ROTATION = "JackpotRollRotation";
	public const string JACKPOT_ROLL_SPEED = "JackpotRollSpeed";
	/// <summary>
	/// The SJP reel keys hold a stop-side count, speed, attenuation, Euler X angle and rotation.
	/// </summary>
	public const string SJP_STOP_SIDE_NUM = "SjpStopSideNum";
	public const string SJP_REEL_SPEED = "SjpReelSpeed";
	public const string SJP_REEL_ATTENUATION = "SjpReelAtenuation";
	public const string SJP_REEL_EULER_X = "SjpReelEulerX";
	public const string SJP_REEL_ROTATION = "SjpReelRotation";
	/// <summary>
	/// The event quest keys hold the latest stage, a count of events, and per-event ID, effect ID
	/// and play type. They also record which play type and scene were set.
	/// </summary>
	public const string EVENT_QUEST_LATEST_STAGE_ID = "EventQuestLatestStageId";
	public const string EVENT_QUEST_EVENT_NUM = "EventQuestEventNum";
	public const string EVENT_QUEST_EVENT_ID = "EventQuestEventID";
	public const string EVENT_QUEST_EVENT_EFFECT_ID = "EventQuestEventEffectID";
	public const string EVENT_QUEST_EVENT_PLAY_TYPE = "EventQuestEventPlayType";
	public const string EVENT_QUEST_SET_PLAY_TYPE = "EventQuestSetPlayType";
	public const string EVENT_QUEST_SET_SCENE_NAME = "EventQuestSetSceneName";
	public const string BOOK_CARD_GET_TYPE = "BookCardGetType";
	public const string BOOK_CARD_NEW = "BookCardNew";
	/// <summary>
	/// The key texts are "SaveIV" and "SaveNetIV", so they do not contain the word Crypt from the
	/// constant names.
	/// </summary>
	public const string CRYPT_IV = "SaveIV";
	public const string CRYPT_NET_IV = "SaveNetIV";
	/// <summary>
	/// The RECEIPT keys are stored under texts beginning with "Money": count, object name, info and
	/// JSON.
	/// </summary>
	public const string RECEIPT_NUM = "MoneyNum";
	public const string RECEIPT_OBJ_NAME = "MoneyObjName";
	public const string RECEIPT_INFO = "MoneyInfo";
	public const string RECEIPT_JSON = "MoneyJson";
	/// <summary>
	/// These two keys hold dates for stopping payment and closing the application. This class fixes
	/// no date format for them.
	/// </summary>
	public const string PAYMENT_STOP_DATE = "PaymentStopDate";
	public const string APPLICATION_CLOSE_DATE = "ApplicationCloseDate";

	/// <summary>
	/// Builds a numbered key from a zero-based index and a one-based suffix. For example,
	/// (PLAYER_REWARD_BASE_APP_ID, 0) gives "PlayerRewardAppID_1" and index 2 gives
	/// "PlayerRewardAppID_3". A negative index yields "_0" or a negative suffix, and in the default
	/// unchecked context, int.MaxValue wraps to "_-2147483648".
	/// </summary>
	public static string GetPlayerRewardKey(string baseKey, int index) {
		return baseKey + "_" + (index + 1);
	}

	/// <summary>
	/// Removes every numbered reward entry for the five base keys, then the count key. The count
	/// read here bounds the loop, so entries beyond it are left in place.
	/// </summary>
	public static void DeletePlayerReward() {
		// The count defaults to 0 when McPrefs.GetInt has no stored value under
		// PLAYER_REWARD_COUNT, which makes the method do nothing.
		int playerRewardCount = McPrefs.GetInt(PLAYER_REWARD_COUNT, 0);
		// If the count is 0 or negative, nothing is deleted, not even the count key itself. The
		// count key is only removed after at least one round of numbered deletions.
		if (0 < playerRewardCount) {
			// The loop indexes 0 to count-1, which GetPlayerRewardKey maps to suffixes _1 to
			// _count. For example, a count of 3 removes _1, _2 and _3 for each of the five bases,
			// which is 15 keys.
			for (int i = 0; i < playerRewardCount; i++) {
				McPrefs.DeleteKey(GetPlayerRewardKey(PLAYER_REWARD_BASE_APP_ID, i));
				McPrefs.DeleteKey(GetPlayerRewardKey(PLAYER_REWARD_BASE_APP_NAME, i));
				McPrefs.DeleteKey(GetPlayerRewardKey(PLAYER_REWARD_BASE_SCENARIO, i));
				McPrefs.DeleteKey(GetPlayerRewardKey(PLAYER_REWARD_BASE_METAPS_POINT, i));
				McPrefs.DeleteKey(GetPlayerRewardKey(PLAYER_REWARD_BASE_MY_APP_POINT, i));
			}
			// The count key is removed last, after the numbered entries it describes. The loop
			// bound was already copied into playerRewardCount, so removing the key here does not
			// shorten the loop.
			McPrefs.DeleteKey(PLAYER_REWARD_COUNT);
		}
	}
}
