/*
 * Models the player's card decks and saves them in McPrefs. DeckData holds one deck as two
 * parallel ten-slot arrays, with a card and a role in each slot. Slots 0–5 form the active row and
 * slots 6–9 the passive row. Its queries walk both arrays to pick out the leader, active, passive
 * and cost-counted cards, and to sum cost, attack and HP with passive-skill bonuses.
 * DeckDataManager owns five DeckData objects and a selected index. It loads and saves them
 * together, builds the starting decks, and copies the selected deck into PlayerData through
 * SetSelectedDeck after it changes them.
 */
using UnityEngine;


/// <summary>
/// One deck. Index i of m_DeckCardData and index i of m_CardType describe the same slot, so any
/// code that moves a card must move its role as well.
/// </summary>
public class DeckData
{
    /// <summary>
    /// Slot indices. The enum values double as array indices, so eTYPE_NUM (10) is the length of
    /// both per-slot arrays.
    /// </summary>
    public enum EPositionType
    {
        eTYPE_NONE = -1,

        eTYPE_ACTIVE_0,
        eTYPE_ACTIVE_1,
        eTYPE_ACTIVE_2,
        eTYPE_ACTIVE_3,
        eTYPE_ACTIVE_4,
        eTYPE_ACTIVE_5,
        eTYPE_ACTIVE_NUM,

        /// <summary>
        /// Pinned to 6 so the passive row begins where the active count ends: eTYPE_ACTIVE_NUM and
        /// eTYPE_PASSIVE_0 are both 6, and eTYPE_PASSIVE_3 is 9.
        /// </summary>
        eTYPE_PASSIVE_0 = 6,
        eTYPE_PASSIVE_1,
        eTYPE_PASSIVE_2,
        eTYPE_PASSIVE_3,

        eTYPE_NUM
    }
    /// <summary>
    /// Role of a slot. Slots marked eTYPE_COOP are left out of cost, attack, HP, completeness and
    /// GetCardByIndex counting.
    /// </summary>
    public enum ECardType
    {
        eTYPE_NONE = -1,

        eTYPE_LEADER = 0,
        eTYPE_NORMAL,
        eTYPE_COOP,

        eTYPE_NUM
    }
    /// <summary>
    /// Output length of GetPassiveCards, equal to the four passive slots 6–9.
    /// </summary>
    private const int SKILL_FRAME_NUM = 4;

    // -------------------------------------
    //  変数
    // -------------------------------------
    private CardData[] m_DeckCardData;
    /// <summary>
    /// The setter replaces the array reference without checking its length. Every method here
    /// indexes up to eTYPE_NUM - 1, so an assigned array needs at least ten elements.
    /// </summary>
    public CardData[] deckCardData
    {
        set { m_DeckCardData = value; }
        get { return m_DeckCardData; }
    }

    private ECardType[] m_CardType;
    public ECardType[] cardType
    {
        set { m_CardType = value; }
        get { return m_CardType; }
    }


    // -------------------------------------
    //  Public関数
    // -------------------------------------
    public DeckData()
    {
        // Fills both arrays so that every slot holds a CardData object and eTYPE_NONE before any
        // query runs.
        Reset();
    }

    /// <summary>
    /// ロード
    /// </summary>
    public void Load(int index)
    {
        // Clears first, so a slot with no saved keys ends as an empty card with role -1
        // (eTYPE_NONE).
        Reset();

        PlayerData playerData = DataManager.Instance().playerData;

        int maxCard = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < maxCard; i++)
        {
            // Builds a per-deck, per-slot key suffix. For deck 2, slot 7 this gives "2_07", which
            // is read as "DeckCardUniqueId2_07" and "DeckCardTypeId2_07".
            string id = index + "_" + i.ToString("D2");
            // A missing key yields -1, which is passed to PlayerData's lookup as the unique ID.
            int uniqueId = McPrefs.GetInt("DeckCardUniqueId" + id, -1);
            m_DeckCardData[i] = playerData.GetCardDataById(uniqueId);
            m_CardType[i] = (ECardType)McPrefs.GetInt("DeckCardTypeId" + id, -1);
        }
    }

    /// <summary>
    /// セーブ
    /// </summary>
    /// <param name="index">デッキ番号</param>
    public void Save(int index)
    {
        int maxCard = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < maxCard; i++)
        {
            string id = index + "_" + i.ToString("D2");
            // Reads uniqueId from each of the ten slots, so every slot must hold a CardData object
            // when Save runs.
            McPrefs.SetInt("DeckCardUniqueId" + id, m_DeckCardData[i].uniqueId);
            McPrefs.SetInt("DeckCardTypeId" + id, (int)m_CardType[i]);
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        int num = (int)EPositionType.eTYPE_NUM;

        m_DeckCardData = new CardData[num];
        m_CardType = new ECardType[num];

        for (int i = 0; i < num; i++)
        {
            m_DeckCardData[i] = new CardData();
            m_CardType[i] = ECardType.eTYPE_NONE;
        }
    }

    /// <summary>
    /// カード取得（リーダー）
    /// </summary>
    /// <returns>カードデータ</returns>
    public CardData GetLeaderCard()
    {
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Returns the first slot with the leader role, scanning both rows. SetLeader keeps at
            // most one such slot.
            if (m_CardType[i] == ECardType.eTYPE_LEADER)
            {
                return m_DeckCardData[i];
            }
        }

        // Null when no slot holds the leader role, for example right after Reset.
        return null;
    }

    /// <summary>
    /// カード取得（インデックス）
    /// </summary>
    /// <param name="index">0～MAX_ACTIVE_CARDS-1</param>
    /// <returns>カードデータ</returns>
    public CardData GetCardByIndex(int index)
    {
        int cnt = 0;

        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Counts every slot that is not co-op, including empty and passive slots. If only slot
            // 5 is co-op, index 5 returns slot 6.
            if (m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                if (index == cnt)
                    return m_DeckCardData[i];
                else
                    cnt++;
            }
        }

        // Null once index reaches the count of non-co-op slots.
        return null;
    }

    /// <summary>
    /// アクティブカード取得
    /// </summary>
    /// <returns>カードデータ</returns>
    public CardData[] GetActiveCards()
    {
        // Four outputs (6 - 2): the six active slots minus one leader slot and one co-op slot.
        CardData[] cards = new CardData[(int)EPositionType.eTYPE_ACTIVE_NUM - 2];
        int index = (int)EPositionType.eTYPE_ACTIVE_0;
        int num = (int)EPositionType.eTYPE_ACTIVE_NUM;
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = new CardData();
            // Resumes scanning after the last slot used. With the leader at 0 and co-op at 5, the
            // output is slots 1, 2, 3 and 4. Outputs with no matching slot keep the fresh empty
            // CardData.
            for (int j = index; j < num; j++)
            {
                if (m_CardType[j] != DeckData.ECardType.eTYPE_LEADER && m_CardType[j] != DeckData.ECardType.eTYPE_COOP)
                {
                    cards[i] = m_DeckCardData[j];
                    // Advancing index keeps one slot from filling two outputs.
                    index = j + 1;
                    break;
                }
            }
        }

        return cards;
    }

    /// <summary>
    /// パッシブカード取得
    /// </summary>
    /// <returns>カードデータ</returns>
    public CardData[] GetPassiveCards()
    {
        CardData[] cards = new CardData[SKILL_FRAME_NUM];
        int index = (int)EPositionType.eTYPE_PASSIVE_0;
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = new CardData();
            for (int j = index; j < num; j++)
            {
                // Only the leader role is skipped here. If the leader sits in slots 6–9, the
                // fourth output stays an empty CardData.
                if (m_CardType[j] != DeckData.ECardType.eTYPE_LEADER)
                {
                    cards[i] = m_DeckCardData[j];
                    index = j + 1;
                    break;
                }
            }
        }

        return cards;
    }

    /// <summary>
    /// カード入れ替え
    /// </summary>
    /// <param name="posA">交換先１</param>
    /// <param name="posB">交換先２</param>
    public void ExchangeCards(EPositionType posA, EPositionType posB)
    {
        // カードデータ
        CardData card = m_DeckCardData[(int)posA];
        m_DeckCardData[(int)posA] = m_DeckCardData[(int)posB];
        m_DeckCardData[(int)posB] = card;

        // カードタイプ
        ECardType type = m_CardType[(int)posA];
        // The role travels with the card, so a leader or co-op marker follows the card to its new
        // slot.
        m_CardType[(int)posA] = m_CardType[(int)posB];
        m_CardType[(int)posB] = type;
    }

    /// <summary>
    /// カード入れ替え
    /// </summary>
    /// <param name="posType">場所ID</param>
    /// <param name="changeCard">カードデータ</param>
    public void SetCard(EPositionType posType, CardData changeCard)
    {
        // Replaces only the card. The slot's role stays as it was.
        m_DeckCardData[(int)posType] = changeCard;
    }

    /// <summary>
    /// リーダーを設定
    /// </summary>
    /// <param name="posType">場所ID</param>
    public void SetLeader(EPositionType posType)
    {
        // リーダー削除
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Demotes every non-co-op slot, including eTYPE_NONE slots, to normal. This keeps only
            // one leader once the next line runs.
            if (m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                m_CardType[i] = ECardType.eTYPE_NORMAL;
            }
        }

        // The chosen slot becomes leader even if it was co-op.
        m_CardType[(int)posType] = ECardType.eTYPE_LEADER;
    }

    /// <summary>
    /// カード存在チェック
    /// </summary>
    /// <param name="cardData">カードデータ</param>
    /// <returns>なし：true, あり：false</returns>
    public bool IsNotInclude(CardData cardData)
    {
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Compares unique IDs across all ten slots, co-op and passive included.
            if (m_DeckCardData[i].uniqueId == cardData.uniqueId)
                return false;
        }

        return true;
    }

    /// <summary>
    /// カードがすべて入ったらtrue
    /// </summary>
    /// <returns>すべて入っている：true、足りない：false</returns>
    public bool IsComplete()
    {
        int num = 0;
        int index = (int)EPositionType.eTYPE_ACTIVE_NUM;
        for (int i = 0; i < index; i++)
        {
            // Counts filled, non-co-op slots among active slots 0–5.
            if (!m_DeckCardData[i].IsEmpty() && m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                num++;
            }
        }
        // Needs at least 5 (6 - 1). With the leader and slots 1–4 filled and slot 5 co-op, num is
        // 5 and the result is true.
        if (num < index - 1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 総コストが、上限を超えたらfalseを返す
    /// </summary>
    /// <param name="posType">場所ID</param>
    /// <param name="changeCard">カードデータ</param>
    /// <returns>最大コスト以下：true、超える：false</returns>
    public bool IsEnoughCost(EPositionType posType, CardData changeCard)
    {
        // 合計コスト
        int totalCost = GetTotalCost();

        // 削除するカードが入っていたら、コストを引く
        if (!m_DeckCardData[(int)posType].IsEmpty())
        {
            // Predicts the total after replacing posType. For example, a total of 40 with a
            // cost-10 card leaving gives 30.
            totalCost -= m_DeckCardData[(int)posType].databaseCard.cost;
        }
        // 入れ替えるカードに、コストを足す
        if (!changeCard.IsEmpty())
        {
            // Continuing the example, a cost-15 incoming card makes 45, which is then compared
            // with PlayerData.costMax.
            totalCost += changeCard.databaseCard.cost;
        }

        // コストチェック
        if (totalCost > DataManager.Instance().playerData.costMax)
        {
            // False only when the total is strictly above costMax, so reaching it exactly still
            // passes.
            return false;
        }

        return true;
    }


    /// <summary>
    /// 総コスト取得
    /// </summary>
    /// <returns>総コスト</returns>
    public int GetTotalCost()
    {
        int ret = 0;
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Sums cost over both rows, skipping empty and co-op slots.
            if (m_DeckCardData[i].IsEmpty() == false && m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                ret += m_DeckCardData[i].databaseCard.cost;
            }
        }

        return ret;
    }

    /// <summary>
    /// 総アタック取得
    /// </summary>
    /// <returns>総アタック</returns>
    public int GetTotalAttack()
    {
        int ret = 0;
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            if (m_DeckCardData[i].IsEmpty() == false && m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                ret += m_DeckCardData[i].attack;
                // Rebuilds the five-entry passive skill array for each counted card and adds the
                // skill bonus to that card's base attack.
                ret += _GetPassiveAttack(m_DeckCardData[i], _GetPassiveSkill());
            }
        }

        return ret;
    }

    /// <summary>
    /// 総HP取得
    /// </summary>
    /// <returns>総HP</returns>
    public int GetTotalHp()
    {
        int ret = 0;
        int num = (int)EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            if (m_DeckCardData[i].IsEmpty() == false && m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                ret += m_DeckCardData[i].hp;
                // Same pattern as GetTotalAttack, with HP and the HP-up skills.
                ret += _GetPassiveHp(m_DeckCardData[i], _GetPassiveSkill());
            }
        }

        return ret;
    }
    #region private

    /// <summary>
    /// パッシブ考慮したアタック取得
    /// </summary>
    /// <param name="cardData">カードデータ</param>
    /// <param name="passiveSkill">パッシブスキルデータ</param>
    /// <returns>アタック</returns>
    private int _GetPassiveAttack(CardData cardData, DatabasePassiveSkill[] passiveSkill)
    {
        int ret = 0;

        int passiveSkillArrayMax = passiveSkill.Length;
        for(int i=0; i<passiveSkillArrayMax; i++)
        {
            // Null entries, from a card with no passive skill, add nothing.
            if (passiveSkill[i] == null)
            {
                continue;
            }
            // Only attack-up skill types count. HP-up types are handled by _GetPassiveHp.
            if (PassiveSkillManager.IsAttackUpType(passiveSkill[i].skillType) == false)
            {
                continue;
            }

            // 属性による場合
            if (cardData.databaseCard.attribute == passiveSkill[i].attribute)
            {
                // Integer percent with truncation. Attack 1234 with param1 10 adds 123.
                ret += cardData.attack * passiveSkill[i].param1 / 100;
            }

            // タイプによる場合
            if (PassiveSkillManager.IsSkillTypeMatch(cardData.databaseCard.type, passiveSkill[i].skillType))
            {
                // Checked separately from the attribute match, so a card matching both adds the
                // bonus twice (246 in the example above).
                ret += cardData.attack * passiveSkill[i].param1 / 100;
            }
            
        }

        return ret;
    }

    /// <summary>
    /// パッシブ考慮したHP取得
    /// </summary>
    /// <param name="cardData">カードデータ</param>
    /// <param name="passiveSkill">パッシブスキルデータ</param>
    /// <returns>HP</returns>
    private int _GetPassiveHp(CardData cardData, DatabasePassiveSkill[] passiveSkill)
    {
        int ret = 0;

        int passiveSkillArrayMax = passiveSkill.Length;
        for (int i = 0; i < passiveSkillArrayMax; i++)
        {
            if (passiveSkill[i] == null)
            {
                continue;
            }
            if (PassiveSkillManager.IsHpUpType(passiveSkill[i].skillType) == false)
            {
                continue;
            }

            // 属性による場合
            if (cardData.databaseCard.attribute == passiveSkill[i].attribute)
            {
                // Same truncating percent as the attack bonus. HP 999 with param1 15 adds 149.
                ret += cardData.hp * passiveSkill[i].param1 / 100;
            }

            // タイプによる場合
            if (PassiveSkillManager.IsSkillTypeMatch(cardData.databaseCard.type, passiveSkill[i].skillType))
            {
                ret += cardData.hp * passiveSkill[i].param1 / 100;
            }

        }

        return ret;
    }

    /// <summary>
    /// パッシブスキルデータ取得
    /// </summary>
    /// <returns>パッシブスキルデータ</returns>
    private DatabasePassiveSkill[] _GetPassiveSkill()
    {
        // リーダーのスキル + パッシブスキル4つ
        DatabasePassiveSkill[] passiveSkill = new DatabasePassiveSkill[(int)EPositionType.eTYPE_PASSIVE_3 - (int)EPositionType.eTYPE_PASSIVE_0 + 1 + 1];
        // Entry 0 is the leader's skill, so the array has 4 + 1 entries.
        passiveSkill[0] = GetLeaderCard().GetPassiveSkill();
        int index = (int)EPositionType.eTYPE_PASSIVE_0;
        for (int i = 0; i < 4; i++)
        {
            // Entries 1–4 come from passive slots 6–9, whatever their role.
            passiveSkill[i + 1] = m_DeckCardData[i + index].GetPassiveSkill();
        }

        return passiveSkill;
    }

    /// <summary>
    /// 編成したカードのデータのみ取得する
    /// </summary>
    /// <returns>編成したカードデータ</returns>
    public CardData[] GetSetCardData()
    {
        System.Collections.Generic.List<CardData> retCardDatas = new System.Collections.Generic.List<CardData>();

        int num = (int)DeckData.EPositionType.eTYPE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Keeps slot order and leaves out empty and co-op slots, so the result can be shorter
            // than ten.
            if (!m_DeckCardData[i].IsEmpty() && m_CardType[i] != DeckData.ECardType.eTYPE_COOP)
            {
                retCardDatas.Add(m_DeckCardData[i]);
            }
        }


        return retCardDatas.ToArray();
    }
    #endregion
}

/// <summary>
/// Owns all five decks and the selection, and pushes the selected deck into PlayerData.
/// </summary>
public class DeckDataManager
{
   
    // -------------------------------------
    // 変数
    // -------------------------------------
    public const int DECK_NUM = 5;
    
    /// <summary>
    /// Card ID of the starter card that CreateDefaultDeckData places and RemoveCatCard removes.
    /// </summary>
    private const int CAT_CARD_ID = 102201;
    /// <summary>
    /// Card IDs accepted as the starting leader. When the player owns several, the last one found
    /// wins.
    /// </summary>
    private static readonly int[] PARTNER_CARD_ID = {
                                                        100101,     // 駆け出しサング
                                                        100201,     // 幼ディアール
                                                        100301      // 駆け出しバーバル
                                                    };

    // デッキデータ
    private DeckData[] m_DeckData;
    /// <summary>
    /// The setter swaps the whole array. Load, Save and the loops here expect DECK_NUM entries.
    /// </summary>
    public DeckData[] deckData { set { m_DeckData = value; } get { return m_DeckData; } }

    // 選択中デッキ
    private int m_SelectedDeckIndex;
    /// <summary>
    /// One-based view of the zero-based index. Setting 3 stores 2. The setter does not clamp, so
    /// GoNextPage and GoPrevPage bound it afterwards.
    /// </summary>
    public int selectedDeckNum { get { return (m_SelectedDeckIndex + 1); } set { m_SelectedDeckIndex = (value - 1); } }


    #region public methods

    public DeckDataManager()
    {
        Reset();
    }

    /// <summary>
    /// ロード
    /// </summary>
    public void Load()
    {
        // Rebuilds five fresh decks before reading, so decks with no saved keys come back empty.
        Reset();

        // 選択中デッキ
        m_SelectedDeckIndex = McPrefs.GetInt("DeckSelectedIndex", 0);

        // デッキデータ
        int deckNum = DECK_NUM;
        for (int i = 0; i < deckNum; i++)
        {
            // Decks are keyed by zero-based index, so the first deck uses keys like
            // "DeckCardUniqueId0_00".
            m_DeckData[i].Load(i);
        }
    }

    /// <summary>
    /// セーブ
    /// </summary>
    public void Save()
    {

        // 選択中デッキ
        McPrefs.SetInt("DeckSelectedIndex", m_SelectedDeckIndex);

        // デッキデータ
        int deckNum = DECK_NUM;
        for (int i = 0; i < deckNum; i++)
        {
            // Mirrors Load: each deck writes its twenty keys under its zero-based index.
            m_DeckData[i].Save(i);
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {

        m_SelectedDeckIndex = 0;
        
        int deckNum = DECK_NUM;
        // New DeckData objects; references previously taken from deckData no longer reach this
        // array.
        m_DeckData = new DeckData[deckNum];

        for (int i = 0; i < deckNum; i++)
        {
            m_DeckData[i] = new DeckData();
        }
    }

    /// <summary>
    /// 選択デッキ取得
    /// </summary>
    /// <returns>選択デッキ</returns>
    public DeckData GetSelectedDeckData()
    {
        // The stored index is not checked here, so an out-of-range value from prefs or the setter
        // fails at this index.
        return m_DeckData[m_SelectedDeckIndex];
    }

    /// <summary>
    /// 全デッキに含まれていないか
    /// </summary>
    public bool IsNotIncludeAllDeck(CardData cardData)
    {
        int deckNum = DECK_NUM;
        for(int i=0; i<deckNum; i++)
        {
            // Stops at the first deck holding a card with the same unique ID.
            if(m_DeckData[i].IsNotInclude(cardData) == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// デッキデータのセット. 
    /// 外部から特定のデッキデータをセットする.
    /// </summary>
    /// <param name="deckNum">デッキの番号</param>
    /// <param name="uniqueCardID">ユニークカードID</param>
    /// <param name="posID">カードの場所番号</param>
    /// <param name="roleID">どのロールとして使用するか</param>
    /// <param name="groupID">どのグループに属しているか</param>
    public void SetDeckData(int deckNum, int uniqueCardID, int posID, int roleID, int groupID)
    {
        // deckNum and posID are one-based. Deck 1, position 1 maps to m_DeckData[0], slot 0.
        int index = deckNum - 1;
        int deckPositionIndex = posID - 1;
        // roleID is one-based against ECardType: 1 is leader, 2 normal, 3 co-op, and 0 gives
        // eTYPE_NONE.
        int role = roleID-1;

        // An ID of 0 or less leaves the slot's card unchanged, but the role below is still
        // written.
        if (uniqueCardID > 0)
        {
            m_DeckData[index].deckCardData[deckPositionIndex] = DataManager.Instance().playerData.GetCardDataById(uniqueCardID);
        }
        m_DeckData[index].cardType[deckPositionIndex] = (DeckData.ECardType)role;
    }

    /// <summary>
    /// デッキデータがセットされた時に, 現在選択しているデッキをセットする.
    /// </summary>
    /// <param name="coopCard">CardData.入っていなければNullOrEmpty</param>
    public void SetSelectedDeck(CardData coopCard = null)
    {
        // Copies the selected deck into PlayerData's active and passive arrays. Call it after any
        // deck edit that gameplay should see.
        PlayerData playerData = DataManager.Instance().playerData;
        DeckData deckData = GetSelectedDeckData();

        // アクティブ
        int num = (int)DeckData.EPositionType.eTYPE_ACTIVE_NUM;
        for (int i = 0; i < num; i++)
        {
            // Active slots 0–5 go to cardDataActive and activeCardType at the same indices.
            playerData.cardDataActive[i] = deckData.deckCardData[i];
            playerData.activeCardType[i] = deckData.cardType[i];

            // カオVSカオ専用：カオを最大解放(IDなので取得数とはずれる、★5 LV99配置)
            if (coopCard!=null && deckData.cardType[i]== DeckData.ECardType.eTYPE_COOP)
            {
                // A supplied co-op card overrides whatever card the deck holds in co-op slots.
                // Without one, the deck's own card is copied.
                playerData.cardDataActive[i] = coopCard;
            }
        }

        // パッシブ
        int index = (int)DeckData.EPositionType.eTYPE_PASSIVE_0;
        for (int i = 0; i < 4; i++)
        {
            int num1 = index + i;
            // Passive slots 6–9 go to cardDataPassive[0..3].
            playerData.cardDataPassive[i] = deckData.deckCardData[num1];
        }
    }

    /// <summary>
    /// 新デッキセット
    /// </summary>
    /// <param name="deckData">新デッキデータ</param>
    public void SetNewDeckData(DeckData deckData)
    {
        // Replaces the selected deck only. PlayerData is not updated until SetSelectedDeck is
        // called.
        m_DeckData[m_SelectedDeckIndex]=deckData;
    }

    /// <summary>
    /// 次のデッキに移動
    /// </summary>
    /// <returns>移動OK：true、移動NG：false</returns>
    public bool GoNextPage()
    {
        // At deck 5 this stores index 5 (number 6), which the check below pulls back to 5 with a
        // false result.
        selectedDeckNum++;

        if (selectedDeckNum > DeckDataManager.DECK_NUM)
        {
            selectedDeckNum = DeckDataManager.DECK_NUM;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 前のデッキに移動
    /// </summary>
    /// <returns>移動OK：true、移動NG：false</returns>
    public bool GoPrevPage()
    {
        selectedDeckNum--;

        // At deck 1 the decrement gives 0, which is clamped back to 1 with a false result.
        if (selectedDeckNum < 1)
        {
            selectedDeckNum = 1;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 初期デッキデータ作成
    /// </summary>
    /// <param name="isNeedCat">カード付きのデッキか</param>
    public void CreateDefaultDeckData(bool isNeedCat = true)
    {
        //使用パートナーの決定
        CardData useCard = null;
        PlayerData playerData = DataManager.Instance().playerData;
        // Scans the owned cards to choose the leader. useCard stays null if no partner card is
        // found before the first empty entry.
        for (int idx = 0; idx < playerData.cardData.Length; idx++)
        {
            //空データは以降通過しない
            if (playerData.cardData[idx].IsEmpty())
            {
                // Owned cards are treated as packed at the front, so the first empty entry ends
                // the search.
                break;
            }
            //初期候補でフィルタリング
            for (int j = 0; j < PARTNER_CARD_ID.Length; j++)
            {
                if (playerData.cardData[idx].databaseCard.cardId == PARTNER_CARD_ID[j])
                {
                    // No break here, so a later matching card replaces an earlier one.
                    useCard = playerData.cardData[idx];
                }
            }
        }

        //スタート用の黒猫カード
        CardData catCardData = new CardData();
        // A single cat card object is created here and placed into every deck below.
        catCardData.SetCardData(CAT_CARD_ID, 0, 1);


        //デッキの初期化処理
        int deckNum = DeckDataManager.DECK_NUM;
        for (int i = 0; i < deckNum; i++)
        {
            // 10 matches eTYPE_NUM, covering both rows of each deck.
            int max = 10;
            for (int j = 0; j < max; j++)
            {
                if (j == 0)
                {
                    // Slot 0 of every deck gets the same leader card reference.
                    m_DeckData[i].deckCardData[j] = useCard;
                    m_DeckData[i].cardType[j] = DeckData.ECardType.eTYPE_LEADER;
                }
                else if (j == 5)
                {
                    // Slot 5 becomes co-op. Its card is left as it was.
                    m_DeckData[i].cardType[j] = DeckData.ECardType.eTYPE_COOP;
                }
                else
                {
                    m_DeckData[i].cardType[j] = DeckData.ECardType.eTYPE_NORMAL;
                }

                if (isNeedCat && j == 1)
                {
                    // Cards in slots other than 0 and 1 are not changed, only their roles.
                    m_DeckData[i].deckCardData[j] = catCardData;
                }
            }

        }
        // Pushes the new selected deck into PlayerData without a co-op card.
        SetSelectedDeck(null);
    }

    /// <summary>
    /// スタート用黒猫カードをデッキから消す
    /// </summary>
    public void RemoveCatCard()
    {
        //全デッキから黒猫カードを削除
        int deckNum = DeckDataManager.DECK_NUM;
        for (int deckIndex = 0; deckIndex < deckNum; deckIndex++)
        {
            int max = 10;
            for (int cardIndex = 0; cardIndex < max; cardIndex++)
            {
                // Checks every slot of every deck by card ID and puts a fresh empty CardData in
                // place of each match.
                if (m_DeckData[deckIndex].deckCardData[cardIndex].databaseCard.cardId == CAT_CARD_ID)
                {
                    m_DeckData[deckIndex].deckCardData[cardIndex] = new CardData();
                }
            }

        }
        // Refreshes PlayerData so it no longer holds the removed cards.
        SetSelectedDeck(null);
    }

    #endregion //public methods
}
