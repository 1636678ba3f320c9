/*
 * Holds the game's tuning values as constants and static readonly arrays, with no methods or
 * instance state. The array references cannot be replaced, but nothing here stops their elements
 * from being changed at run time.
 */
using UnityEngine;

public class GameParam {

	public const float PLAYER_COMBO_TIME		= 1.25f;			// プレイヤーのコンボ持続時間
	/// <summary>
	/// The large combo threshold, 22, is exactly twice the middle one, 11.
	/// </summary>
	public const int COMBO_MIDDLE_NUM			= 11;
	public const int COMBO_LARGE_NUM			= 22;

	/// <summary>
	/// Channels are written as 0-255 values divided by 255 to fit Color's 0-1 range, so 55 becomes
	/// about 0.216. All five entries are opaque and are picked by index 0 to 4.
	/// </summary>
	public static readonly Color[] DAMAGE_COLOR = new Color[]{
		new Color(255.0f / 255.0f, 55.0f / 255.0f, 0.0f, 1.0f),
		new Color(0.0f / 255.0f, 223.0f / 255.0f, 255.0f / 255.0f, 1.0f),
		new Color(46.0f / 255.0f, 253.0f / 255.0f, 2.0f / 255.0f, 1.0f),
		new Color(255.0f / 255.0f, 255.0f / 255.0f, 50.0f / 255.0f, 1.0f),
		new Color(220.0f / 255.0f, 0.0f, 255.0f / 255.0f, 1.0f)
	};	// ダメージカラー

	public const int CHARGE_MAX					= 30;				// ガードゲージの上限

	public const float CHARGE_ATTACK_WAIT_TIME	= 0.1f;				// チャージ攻撃の待ち時間

	/// <summary>
	/// The charge attack cap, 99999, is one digit shorter than the normal attack cap below it.
	/// </summary>
	public const int CHARGE_ATTACK_MAX			= 99999;			// チャージ攻撃の上限

	public const int DAMAGE_MAX					= 999999;			// 通常攻撃の上限

	public const float BOSS_STUN_POINT_INIT		= 0.8f;				// ボススタン値の初期値
	public const float BOSS_STUN_POINT_INC_SCALE= 0.3f;				// ボススタン値に対するコンボの増加倍率

	public const float BOSS_STUN_DEC_SPEED_INIT	= 1.0f;				// スタンが減るスピード
	public const float BOSS_STUN_DEC_SPEED_SCALE= 0.05f;			// スタン値に対する減るスピードの倍率

	public const float BOSS_STUN_TIME_INIT		= 0.9f;				// 初期スタン時間
	public const float BOSS_STUN_TIME_DEC_SCALE	= 0.1f;				// スタン時間のスタミナに対する比例倍率

	public const float BOSS_SHADOW_TIME			= 0.25f;			// ボスの空間歪む

	public const int QUEST_TREASURE_MAX			= 10;				// お宝の上限量

	public const int QUEST_FINGER_VISIBLE_STAGE	= 15;				// フリックの説明をゲームスタート時のみ

	public const int FRIEND_POINT_HOLD_MAX		= 10000;			// 友情ポイントを保持する上限値

	/// <summary>
	/// This value and COIN_HOLD_MAX, both 9999999, fit well inside int's range of about 2.1
	/// billion.
	/// </summary>
	public const int STAR_HOLD_MAX				= 9999999;			// スター保持上限

	public const int STONE_HOLD_MAX				= 9999;				// 魔石保持上限

	public const int COIN_INIT_NUM				= 50;				// コインの初期保持量
	public const int COIN_THROW_MAX				= 5;				// コインの1フレームの投げ数の上限値
	public const int COIN_HOLD_MAX				= 9999999;			// コインの所持上限数
	/// <summary>
	/// The first interval, 0.3, is longer than the 0.2 used for each following one.
	/// </summary>
	public const float COIN_RECOVER_INTARVAL_FIRST	= 0.3f;			// コイン攻撃の1回目のインターバル
	public const float COIN_RECOVER_INTARVAL	= 0.2f;				// コイン攻撃のインターバル時間
	public const float COIN_DROP_INTERVAL		= 0.05f;			// コイン群を発射するインターバル
	public const float COIN_REST_RECOVER_INTERVAL	= 60.0f;		// コインの回復インターバル（引数差し替え用）
	public const float COIN_KEEP_TOUCH_INTERVAL	= 0.3f;				// コイン攻撃同時押しのインターバル
	/// <summary>
	/// This start height and the velocity constants below set up a thrown coin. Its Z speed, -17,
	/// is negative and much larger than its Y speed, 3.
	/// </summary>
	public const float COIN_DROP_POSITION_Y		= 3.5f;				// 投げたコインの位置
	public const float COIN_DROP_VELOCITY_Y		= 3.0f;				// コインの速度Y
	public const float COIN_DROP_VELOCITY_Z		= -17.0f;			// コインの速度Z
	public const float COIN_DROP_VELOCITY_RAND_X= 1.25f;			// コインの速度Xランダム
	/// <summary>
	/// The front floor sits 5 units further along Z than the rear one, at 7 against 2.
	/// </summary>
	public const float FLOOR_REAR_POS_Z			= 2.0f;				// 最後の回転床の位置
	public const float FLOOR_FRONT_POS_Z		= 7.0f;				// 一回目の回転床の位置
	public const int COIN_FALL_SE_MAX			= 6;				// SE集中管理のためにSE最大値設置
	/// <summary>
	/// Both tutorial starts exceed the normal starting coins of 50: 200 for the dragon tutorial and
	/// 250 for the quest one.
	/// </summary>
	public const int TUTORIAL_DRAGON_INIT_COIN	= 200;				// コインの初期保持量（ドラゴン）
	public const int TUTORIAL_QUEST_INIT_COIN	= 250;				// コインの初期保持量（クエスト）

	public const float STAMINA_RECOVER_INTERVAL	= 600.0f;			// スタミナ回復インターバル

	public const int COIN_BIG_NUM				= 30;				// 1コンボでもらうコインの数
	public const int COIN_BIG_ATTACK_COMBO		= 5;				// コインコンボ・BIGになるコンボ数

	public const int COLOR_JEM_DROP_HURDLE		= 25;				// 宝石ドロップのハードル
	public const int COLOR_COIN_DROP_HURDLE		= 999999;			// コインドロップのハードル（1属性なら0）
	public const int COLOR_COIN_ATTACK_COMBO	= 10;				// コインコンボ・カラーになるコンボ数

	/// <summary>
	/// Recovery rates are fractions: 0.1 is 10 percent, 0.25 is 25, 0.05 is 5, and 1.0 is a full
	/// recovery.
	/// </summary>
	public const float PORTION_RECOVER			= 0.1f;				// 回復アイテムの回復率（ポーション）
	public const float PORTIONL_RECOVER			= 0.25f;			// 回復アイテムの回復率（ポーションL）
	public const float APPLE_RECOVER			= 0.05f;			// 回復アイテムの回復率（果実）
	public const float AMBULANCE_RECOVER		= 1.0f;				// 回復アイテムの回復率（帰還の翼）

	public const float PUSHER_MOVE_NUM			= 1.25f;			// 移動距離（単位）
	public const float PUSHER_MOVE_NUM_LONG		= 6.0f;				// 通常プッシャーの移動距離（単位）
	public const float PUSHER_MOVE_NUM_LONG_HALF= 2.0f;				// 通常プッシュャーの半の移動距離（単位）
	public const float PUSHER_SPEED				= 1.7f;				// 移動速度
	/// <summary>
	/// 0.33333334f is the float nearest to one third.
	/// </summary>
	public const float PUSHER_SPEED_RARIO_LONG	= 0.33333334f;		// 通常プルシャの速度比
	public const float PUSHER_SPEED_RARIO_LONG_HALF	= 0.5f;			// 半
	public const float PUSHER_SPEED_UP_SCALE	= 2.0f;				// 速度上がる倍率
	public const float PUSHER_SPEED_UP_TIME		= 15.0f;			// 速度上がる時間
	public const float PUSHER_MOVE_SHORT		= 0.2f;				// 短距離(単位)
	public const float PUSHER_MOVE_RATIO_SHORT	= 1.5f;				// 短距離速度比
	public const float PUSHER_SPEED_SCALE_SHORT	= 1.0f;				// 短距離速度上がる倍率
	public const float PUSHER_SPEED_TIME_SHORT	= 0.0f;				// 短距離速度上がる時間
	public const float PUHSER_FRICTION_SCALE	= 0.5f;				// 短距離摩擦力倍率
	public const float PUSHER_SPEED_DOWN_SCALE	= 0.5f;				// 速度下がる倍率
	public const float PUSHER_SPEED_DOWN_TIME	= 0.0f;				// 速度下がる時間
	public const float PUSHER_FRICTION_UP		= 12.0f;			// 摩擦力
	public const float PUSHER_FRICTION_UP_TIME	= 5.0f;				// 摩擦力上がる時間

	public const float WALL_MOVE_TIME			= 1.5f;				// 壁の移動時間

	public const float WALL_HOLD_TIME			= 30.0f;			// 壁が残る時間

	public const float UI_TUTORIAL_DISP_TIME	= 0.6f;				// チュートリアルが汎用ポップアップに入る時間

	public const float UI_RECOVER_DISP_TIME		= 2.5f;				// 回復表示時間

	public const float UI_DAMAGE_DISP_TIME		= 2.75f;			// ダメージ表示時間
	public const float UI_DAMAGE_ONE_DISP_TIME	= 2.0f;				// 1つ毎のダメージの残る時間
	public const float UI_DAMAGE_ONE_CHANGE_TIME= 0.5f;				// 1つ毎のダメージの切り替え時間
	public const float UI_DAMAGE_ONE_CHANGE_END	= 0.833f;			// 1つ毎のダメージが切り替えの正直

	public const float UI_SKILL_POPUP_DISP_TIME	= 0.1f;				// スキルのポップアップの出る時間

	public const float UI_MISSION_BATTLE_TIME	= 3.0f;				// ミッションバトルの表示時間

	public const float EFFECT_GET_OFFSET_Y		= 2.0f;				// 取得エフェクトの座標(Y)
	public const int EFFECT_DROP_COIN_MAX		= 20;				// 金を落とす数の最大値

	public const float SLOT_ANGLE_VELOCITY		= 10.0f;			// スロットの回転速度
	/// <summary>
	/// The lower bound, 3, is 30 percent of the normal rotation speed of 10.
	/// </summary>
	public const float SLOT_ANGLE_VECLOCITY_MIN	= 3.0f;				// スロットの回転速度の下限値
	public const float SLOT_ROLL_TIME			= 1.5f;				// スロットの回転してから、上限値までの時間
	public const float SLOT_BRAKE_RATIO			= 0.1f;				// スロットが止まる時に減速する比率
	public const float SLOT_HIT_TIME			= 2.0f;				// スロットが当たる時の表示時間
	public const float SLOT_POP_TIME			= 1.0f;				// スロットの外す時の表示時間
	public const float SLOT_MISS_WAIT_TIME		= 0.5f;				// スロットが外す時の待ち時間

	public const int FEVER_HIT_NUM				= 10;				// フィーバー到達に必要なクリア攻撃数

	/// <summary>
	/// A jewel charges the skill ten times as much as a coin or a color coin, 10 against 1.
	/// </summary>
	public const int SKILL_CHARGE_COIN			= 1;				// スキルチャージ量：コイン
	public const int SKILL_CHARGE_COLOR_COIN	= 1;				//								カラーコイン
	public const int SKILL_CHARGE_JEM			= 10;				//								宝石
	public const int SKILL_POISON_COIN_NUM		= 5;				// スキル：ホワイトホール：猛毒コインの数
	public const float SKILL_ACCELE_RELOAD		= 2.5f;				// スキル：ブラックホール：加速リロード
	public const float SKILL_MULTI_SHOT_LENGTH	= 0.9f;				// スキル：マルチショット　散弾の広さ
	public const int SKILL_JIWA_COIN_NUM		= 5;				// スキル：次元斬：回転コマの数
	public const int SKILL_JIWA_NUM				= 10;				// スキル：次元斬：配置数
	public const float SKILL_PC_POISON_INTERVAL = 10f;				// スキル：次元斬：PCモード毒の発生間隔

	public const float SCROLL_SPEED				= 0.01f;			// スクロール速度
	public const float SPEED_UP_TIME			= 0.5f;				// 速度が上がる時間

	/// <summary>
	/// This array and the next each hold three entries.
	/// </summary>
	public static readonly float[] SPEED_MAX_TIME		= new float[]{1.4f, 2.2f, 3.3f};							// 速度が上がる時間
	public static readonly float[] SCROLL_SPEED_UP_RATE	= new float[]{5.0f, 10.0f, 20.0f};						// スクロール速度上げる比率

	public const float TITLE_CALL_WAIT_TIME		= 4.1f;				// タイトルからタイトル呼ぶ再開間の待ち時間

	public const float ARROW_CHACKER_LIGHTING_TIME	= 7.0f;								// 矢印スキル点灯継続時間
	public const float ARROW_CHACKER_STOPING_TIME 	= 3.0f;								// 矢印スキルディレイ通知時間

	public const float DROP_TARGET_DISTANCE		= 0.12f;			// ドロップ済みターゲットとなるタッチ位置とドロップ位置が一致しているかの判定距離

	/// <summary>
	/// A fraction of screen width: on a 1080-pixel-wide screen, 0.5 means a 540-pixel flick.
	/// </summary>
	public const float FLICK_DISTANCE			= 0.5f;				// 画面幅の何%フリックしたら変数的にイベントを起こせるか
	public const float FLICK_TIME				= 0.2f;				// フリックと判定する時間

	public const float CHANGE_CARD_TIME			= 10.0f;			// カード交換時間

	/// <summary>
	/// At 50 per page, 120 cards fill two pages and leave 20 on a third.
	/// </summary>
	public const int CARD_NUM_PER_PAGE			= 50;				// 1ページあたりのカード枚数

	/// <summary>
	/// As a screen ratio, 0.2 of a 1080-pixel side is 216 pixels of scrolling per card.
	/// </summary>
	public const float DISTANCE_CARD_MOVE		= 0.2f;				// スクロール時にカード1枚移動する画面比率

	public const float SPECIAL_RATE_MAX			= 99.9f;			// 超レアカードの出現率の上限値

	public const float CONDITION_SCROLL_SPEED	= 0.1f;				// 出現条件文言を流す速度(1フレームあたりのオフセット移動量)

	public const float ROULETTE_ROTATION_SPEED	= 100.0f;			// ルーレットの回転初期速度
	public const float ROULETTE_ATTENUATION		= 1.0f;				// ルーレットの1フレームあたりの減衰率
	public const float ROULETTE_TIME_LIMIT		= 300.0f;			// ルーレットの回転時間の上限値

	public const float JACKPOT_ROTATION_SPEED	= 50.0f;			// ジャックポットの回転初期速度
	/// <summary>
	/// This decay rate is below 1 by only 0.001, much closer to 1 than the social jackpot's 0.87.
	/// </summary>
	public const float JACKPOT_ATTENUATION		= 0.999f;			// ジャックポットの1フレームあたりの減衰率
	public const float JACKPOT_ROTATION_SPEED_MIN	= 5.0f;			// ジャックポットの回転速度の下限値
	public const float JACKPOT_TIME_LIMIT		= 300.0f;			// ジャックポットの回転時間の上限値
	/// <summary>
	/// Eleven entries, indexed 0 to 10 by stop panel; index 8 gives no coins.
	/// </summary>
	public static readonly int[] JACKPOT_BONUS_COIN_NUM	= new int[]{75, 100, 250, 500, 75, 100, 250, 75, 0, 100, 250};		// ジャックポットの各停止パネルのボーナス獲得コイン数

	public const float SOCIAL_JACKPOT_ROTATION_SPEED= 5.0f;			// ソーシャルジャックポットの回転初期速度
	public const float SOCIAL_JACKPOT_MAX_SPEED	= 200.0f;			// ソーシャルジャックポットのアクセラレーション上限回転速度
	public const float SOCIAL_JACKPOT_ACCELERATION= 1.05f;			// ソーシャルジャックポットの1フレーム毎の加速率
	public const float SOCIAL_JACKPOT_ATTENUATION	= 0.87f;		// ソーシャルジャックポットの減衰率
	public const int  SOCIAL_JACKPOT_STOP_BEGIN_ANGLE	= 280;		// ソーシャルジャックポットの停止開始角度
	/// <summary>
	/// Twenty-one entries, indexed 0 to 20. Indices 0 and 14 give no coins, and indices 4 and 11
	/// give the most, 700.
	/// </summary>
	public static readonly int[] SOCIAL_JACKPOT_BONUS_COIN_NUM	= new int[]{0, 250, 250, 350, 700, 350, 250, 350, 500, 350, 250, 700, 250, 350, 0, 350, 250, 350, 500, 350, 250};		// ジャックポットの各停止パネルのボーナス獲得コイン数
	public const float SOCIAL_JACKPOT_TIME_LIMIT	= 180.0f;		// ジャックポットの回転時間の上限値

	/// <summary>
	/// Nine entries, indexed 0 to 8. Index 4 gives no coins, and the most any panel gives is 75.
	/// </summary>
	public static readonly int[] ROULETTE_BONUS_COIN_NUM	= new int[]{75, 50, 75, 50, 0, 50, 75, 50, 50};		// ルーレットの各停止パネルのボーナス獲得コイン数
}
