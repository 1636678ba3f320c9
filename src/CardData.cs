/*
 * Represents one owned card and drives its display. Each CardData pairs a master DatabaseCard row
 * with the card's own progress: unique id, level, cumulative exp, skill level, skill charge, skill
 * exp and a new flag. HP, attack and defense are never stored or loaded; CalcParam derives them
 * from level, rarity and growth type, so any change to level or to the database row should be
 * followed by CalcParam (SetCardData, Load, CalcLevel and CopyCardData already do this). AddExp
 * clamps cumulative exp, CalcLevel turns it into a level through the GetTotalExpNextLevel
 * thresholds, and the exp getters read the same thresholds back for bars and percentages. The
 * static helpers take a DatabaseCard directly, so UI code can fill a card's child sprites and
 * textures without a CardData instance. Load and Save keep one card per integer slot index in
 * McPrefs.
 */
using UnityEngine;
using System.Collections;

public partial class CardData
{
	// 成長タイプ
	public enum EGrowthType
	{
		/// <summary>
		/// The NONE value matches no case in CalcParam, GetTotalExpMaxLevel or
		/// GetTotalExpNextLevel, so a card with it keeps its previous stats and gets an exp
		/// coefficient and exponent of 0.
		/// </summary>
		eGROWTH_TYPE_NONE = 0
		,eGROWTH_TYPE_EARLY									// 序盤でパラメータの上昇がなだらかになる
		,eGROWTH_TYPE_NORMAL								// 直線的にパラメータが上昇する
		,eGROWTH_TYPE_LATE									// 終盤でパラメータの上昇がなだらかになる

		,eGROWTH_TYPE_NUM
	}

	// HP、攻撃力、防御力が補てん式に上昇するのに使う指数
	private const float EXPONENT_EARLY = 0.75f;
	/// <summary>
	/// CalcParam is the only user of these two exponents; growth exp curves instead read their
	/// exponents from DatabaseConstParam through the *_KEY strings below.
	/// </summary>
	private const float EXPONENT_LATE = 1.75f;

	// 経験値計算用の定数
	private const string COEF_COST_KEY				 = "COEF_COST";
	/// <summary>
	/// These keys are looked up in DatabaseConstParam each time an exp total is computed, and the
	/// spelling must match the table's keys exactly as written here.
	/// </summary>
	private const string EXPONENT_EXP_EARTY_KEY		 = "EXPONENT_EXP_EARTY";
	private const string EXPONENT_EXP_NORMAL_KEY	 = "EXPONENT_EXP_NORMAL";
	private const string EXPONENT_EXP_LATE_KEY		 = "EXPONENT_EXP_LATE";
	private const string COEF_EXP_EARTY_KEY			 = "COEF_EXP_EARTY";
	private const string COEF_EXP_NORMAL_KEY		 = "COEF_EXP_NORMAL";
	private const string COEF_EXP_LATE_KEY			 = "COEF_EXP_LATE";
	
	// カードのレベルの最大値
	public static readonly int[] CARD_LEVEL_MAX = { 0, 20, 30, 40, 50, 60, 70, 80, 90 };

	// 属性の名称の文字列のテキストID
	private const int ATTRIBUTE_TEXT_FIRE = 130085;
	private const int ATTRIBUTE_TEXT_WATER = 130086;
	private const int ATTRIBUTE_TEXT_TREE = 130087;
	private const int ATTRIBUTE_TEXT_STAR = 130088;
	private const int ATTRIBUTE_TEXT_DARK = 130089;

	// タイプの名称の文字列のテキストID
	private const int TYPE_TEXT_FIGHTER = 130040;
	private const int TYPE_TEXT_HEALER = 130041;
	private const int TYPE_TEXT_TRICKSTER = 130042;
	private const int TYPE_TEXT_MAGICIAN = 130043;
	private const int TYPE_TEXT_DRAGON = 130044;
	private const int TYPE_TEXT_MACHINE = 130045;
	private const int TYPE_TEXT_MONSTER = 130046;
	private const int TYPE_TEXT_GOD = 130047;
	
	// プロパティ
	private DatabaseCard m_DatabaseCard;
	public DatabaseCard databaseCard{
		get{ return m_DatabaseCard; }
		set{ m_DatabaseCard = value; }
	}
	
	private int m_UniqueId;
	public int uniqueId {
		get { return m_UniqueId; }
		set {
			m_UniqueId = value;
		}
	}
	
	private int m_Level;
	public int level {
		get { return m_Level; }
		set {
			m_Level = value;
		}
	}
	
	private int m_Exp;
	public int exp {
		get { return m_Exp; }
		set {
			m_Exp = value;
		}
	}
	
	private int m_SkillLevel;
	public int skillLevel{
		get{ return m_SkillLevel; }
		set{ m_SkillLevel = value; }
	}
	
	private int m_SkillCharge;
	public int skillCharge{
		get{ return m_SkillCharge; }
		set{ m_SkillCharge = value; }
	}
		
	private int m_SkillExp;
	public int skillExp{
		get{ return m_SkillExp; }
		set{ m_SkillExp = value; }
	}
	
	private int m_Hp;
	public int hp
	{
		get { return m_Hp; }
		set
		{
			m_Hp = value;
		}
	}

	private int m_Attack;
	public int attack
	{
		get { return m_Attack; }
		set
		{
			m_Attack = value;
		}
	}
	
	private int m_Defense;
	public int defense
	{
		get { return m_Defense; }
		set
		{
			m_Defense = value;
		}
	}

	private int m_IsNew;
	public int isNew
	{
		get { return m_IsNew; }
		set
		{
			m_IsNew = value;
		}
	}
	
	// static
	public static void SetLargeCardImageStatic( GameObject obj,DatabaseCard databaseCard )
	{
		// 属性の文字列
		string attributeString = null;
		// The attribute suffix chooses the colour variant of the N and R backgrounds and of the
		// card_item sprite; unmatched attributes get the suffix none.
		switch( databaseCard.attribute )
		{
			case CommonDefine.EAttribute.eATTR_FIRE:
				attributeString = "red";
				break;
			case CommonDefine.EAttribute.eATTR_WATER:
				attributeString = "blue";
				break;
			case CommonDefine.EAttribute.eATTR_TREE:
				attributeString = "green";
				break;
			case CommonDefine.EAttribute.eATTR_STAR:
				attributeString = "yellow";
				break;
			case CommonDefine.EAttribute.eATTR_DARK:
				attributeString = "purple";
				break;
			default:
				attributeString = "none";
				break;
		}
		
		// レア度の文字列
		string rarityString2 = null; //Nなのかとか
		string rarityString = null; //Nなのかとか
		// rarityString2 keeps the plus tier and names the rarity bar sprite and the effect
		// material, while rarityString drops the plus and chooses the background, so N and N+
		// share a background but not a bar.
		switch( databaseCard.rarity )
		{
		case CommonDefine.ECardRarity.eRARITY_NORMAL:
			rarityString2 = "N";
			rarityString = "N";
			break;
		case CommonDefine.ECardRarity.eRARITY_NORMAL_PLUS:	
			rarityString2 = "N+";
			rarityString = "N";
			break;
		case CommonDefine.ECardRarity.eRARITY_RARE:
			rarityString2 = "R";
			rarityString = "R";
			break;
		case CommonDefine.ECardRarity.eRARITY_RARE_PLUS:	
			rarityString2 = "R+";
			rarityString = "R";
			break;
		case CommonDefine.ECardRarity.eRARITY_S_RARE:
			rarityString2 = "SR";
			rarityString = "SR";
			break;
		case CommonDefine.ECardRarity.eRARITY_S_RARE_PLUS:	
			rarityString2 = "SR+";
			rarityString = "SR";
			break;
		case CommonDefine.ECardRarity.eRARITY_SS_RARE:
			rarityString2 = "SSR";
			rarityString = "SSR";
			break;
		case CommonDefine.ECardRarity.eRARITY_SS_RARE_PLUS:	
			rarityString2 = "SSR+";
			rarityString = "SSR";
			break;
		default:
			rarityString2 = "none";
			rarityString = "none";
			break;
		}

		// カードの背景
		Material bgMaterial = null;
		// Only N and R backgrounds vary by attribute: a fire R+ card loads card_bg_R_red, while an
		// SR+ card of any attribute loads card_bg_SR.
		if(rarityString == "N" || rarityString == "R")
		{
			bgMaterial = LoadAssetBundle.Load("UI/material/card/bg/card_bg_" + rarityString+ "_" + attributeString) as Material;
		}
		else
		{	
			bgMaterial = LoadAssetBundle.Load("UI/material/card/bg/card_bg_" + rarityString) as Material;
		}

		// 図柄
		Material imageMaterial = null;
		// A card id of 0 or less loads no image, and the null material is still assigned to
		// card_image further down, which clears any earlier image.
		if( databaseCard.cardId > 0 )
		{
			imageMaterial = LoadAssetBundle.Load("UI/material/card/image/card_m_" + databaseCard.cardId.ToString("000000")) as Material;
		}
		
		// ループ
		Material effectMaterial = null;
		// The comparison uses the enum's integer order, so every rarity ranked above plain N gets
		// an effect material and plain N gets null.
		if( (int)databaseCard.rarity > (int)CommonDefine.ECardRarity.eRARITY_NORMAL )
		{
			effectMaterial = LoadAssetBundle.Load("UI/material/card/effect/card_ef_" + rarityString2) as Material;  
		}

		
		// レアリティバー
		Transform rarityBarTransform = obj.transform.Find("card_font");
		// Each child is looked up by name and skipped when absent, so the same method serves
		// prefabs that have only some of these parts.
		if( rarityBarTransform )
		{
			UISprite rarityBarSprite = rarityBarTransform.GetComponent<UISprite>();
			rarityBarSprite.spriteName = "card_font_"+rarityString2;
		}
		
		
		// 属性アイテム
		Transform itemTransform = obj.transform.Find("card_item");
		if (itemTransform)
		{
			UISprite itemSprite = itemTransform.GetComponent<UISprite>();
			itemSprite.spriteName = "card_item_"+attributeString;
		}
		
		// カードの背景
		Transform bgTransform = obj.transform.Find("card_bg");
		if( bgTransform )
		{
			UITexture bgTexture = bgTransform.GetComponent<UITexture>();
			bgTexture.material = bgMaterial;
		}
		
		// 図柄
		Transform imageTransform = obj.transform.Find("card_image");
		if( imageTransform )
		{
			UITexture imageTexture = imageTransform.GetComponent<UITexture>();
			imageTexture.material = imageMaterial;
		}

		// ループ
		Transform loopTransform = obj.transform.Find("card_effect");
		if( loopTransform )
		{
			UITexture loopTexture = loopTransform.GetComponent<UITexture>();
			loopTexture.material = effectMaterial;
		}

		Transform prismTransform = obj.transform.Find ("card_prism");
		if( prismTransform )
		{
			// rarityString is SSR for both SSR and SSR+, so the prism shows for those two tiers
			// and is hidden for all others.
			if( rarityString == "SSR" )
			{
				prismTransform.gameObject.SetActive(true);
			}
			else
			{
				prismTransform.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Fills a small card icon. An id of -1 or less means an empty slot: the image is cleared and
	/// level and rarity are hidden. At the end all five overlay markers are hidden whatever the id,
	/// so callers turn them on again afterwards if needed.
	/// </summary>
	public static void SetSmallCardImageStatic( GameObject obj ,DatabaseCard databaseCard ,int level = 1 ,bool disableLevel = false )
	{
		Transform levelTransform = obj.transform.Find("card_level");
		Transform rareTransform = obj.transform.Find("card_rare");

		Texture imageTexture = null; 
		if(databaseCard.cardId>-1){
			// 図柄
			imageTexture = LoadAssetBundle.Load("UI/texture/card_s/pc_" + databaseCard.cardId.ToString("000000") + "s") as Texture;

			// レベル
			if( levelTransform != null )
			{
				levelTransform.gameObject.SetActive(true);
				// The child names under card_level are required here; if card_level exists but one
				// of these is missing, Find returns null and GetComponent is called on it.
				UISprite numStatus100 = levelTransform.Find("num_100").GetComponent<UISprite>();
				UISprite numStatus010 = levelTransform.Find("num_010").GetComponent<UISprite>();
				UISprite numStatus001 = levelTransform.Find("num_001").GetComponent<UISprite>();
				
				// Each of the three sprites gets num_l_ plus the value GetDigitValue returns for
				// index 2, 1 and 0 of the level.
				int statusNum100 = Utility.GetDigitValue( level, 2 );
				int statusNum010 = Utility.GetDigitValue( level, 1 );
				int statusNum001 = Utility.GetDigitValue( level, 0 );
				
				numStatus100.spriteName = "num_l_" + statusNum100.ToString("D");
				numStatus010.spriteName = "num_l_" + statusNum010.ToString("D");
				numStatus001.spriteName = "num_l_" + statusNum001.ToString("D");
			}

			// レベル表示を非表示
			if( disableLevel && levelTransform != null )
			{
				levelTransform.gameObject.SetActive(false);
			}

			// レアリティ
			if( rareTransform != null )
			{
				rareTransform.gameObject.SetActive(true);
				UISprite rareSprite = rareTransform.Find("rarity_icon").GetComponent<UISprite>();
				string rarityString = GetRarityStringStatic( databaseCard );
				rareSprite.spriteName = "icon_"+rarityString;
			}
		}
		else{
			imageTexture = null;
			if(levelTransform!=null){
				levelTransform.gameObject.SetActive(false);
			}
			if(rareTransform!=null){
				rareTransform.gameObject.SetActive(false);
			}

		}
		
		
		// 図柄
		Transform imageTransform = obj.transform.Find("card_image");
		if( imageTransform != null )
		{
			if( imageTexture != null )
			{
				UITexture imageTextureScript = imageTransform.GetComponent<UITexture>();
				// A new Material is created on every call with this shader and the loaded texture,
				// rather than reusing one from the asset bundle.
				Shader shader = Shader.Find("Custom/Obneren Transparent Colored");
				Material material = new Material( shader );
				material.mainTexture = imageTexture;
				
				// 図柄
				imageTextureScript.material = material;
			}
			else
			{
				UITexture imageTextureScript = imageTransform.GetComponent<UITexture>();
				imageTextureScript.material = null;
			}
		}
		
		// NEW
		Transform icon_new = obj.transform.Find("icon_new");
		if( icon_new != null )
		{
			icon_new.gameObject.SetActive(false);
		}
		
		// ボス
		Transform icon_crown = obj.transform.Find("icon_crown");
		if( icon_crown != null )
		{
			icon_crown.gameObject.SetActive(false);
		}
		
		// 選択
		Transform icon_check = obj.transform.Find("icon_check");
		if( icon_check != null )
		{
			icon_check.gameObject.SetActive(false);
		}
		
		// グレーのスプライト
		Transform graySpriteTransform = obj.transform.Find("gray_sprite");
		if( graySpriteTransform != null )
		{
			graySpriteTransform.gameObject.SetActive(false);
		}
		
		// デッキ編成中
		Transform icon_in_use = obj.transform.Find("icon_in_use");
		if( icon_in_use != null )
		{
			icon_in_use.gameObject.SetActive(false);
		}
	}
	
	// ゲームの中では「N+」を「N+級」と表示することがある。その時に使用する文字列。
	public static string GetRarityStringStatic( DatabaseCard dbCard )
	{
		// Returns null both for a null card and for a rarity outside the eight listed cases, so
		// callers that concatenate the result (such as the icon_ sprite name) get no suffix in
		// that case.
		string rarityString = null;
		
		if( dbCard == null )
		{
			return rarityString;
		}
		switch( dbCard.rarity )
		{
		case CommonDefine.ECardRarity.eRARITY_NORMAL:		rarityString = "N级";		break;
		case CommonDefine.ECardRarity.eRARITY_NORMAL_PLUS:	rarityString = "N+级";	break;
		case CommonDefine.ECardRarity.eRARITY_RARE:			rarityString = "R级";		break;
		case CommonDefine.ECardRarity.eRARITY_RARE_PLUS:	rarityString = "R+级";	break;
		case CommonDefine.ECardRarity.eRARITY_S_RARE:		rarityString = "SR级";	break;
		case CommonDefine.ECardRarity.eRARITY_S_RARE_PLUS:	rarityString = "SR+级";	break;
		case CommonDefine.ECardRarity.eRARITY_SS_RARE:		rarityString = "SSR级";	break;
		case CommonDefine.ECardRarity.eRARITY_SS_RARE_PLUS:	rarityString = "SSR+级";	break;
		}
		
		return rarityString;
	}
	/// <summary>
	/// Linear scan of the whole master table; the first row with a matching id wins and null comes
	/// back when none matches.
	/// </summary>
	public static DatabaseCard GetDatabaseCardStatic( int cardId ){
		
		DatabaseCard card = null;
		DatabaseCard[] databaseCardAll = DataManager.Instance().playerData.databaseCardAll;
		for(int i=0;i<databaseCardAll.Length;i++){
			if(cardId == databaseCardAll[i].cardId){
				card = databaseCardAll[i];
				break;
			}
		}
		return card;
	}


	/// <summary>
	/// Starts with a blank DatabaseCard so later members can read m_DatabaseCard without null
	/// checks; a unique id of -1 makes IsEmpty report true until real data is set.
	/// </summary>
	public CardData() 
	{
		// データベースカードは何かしら入れておく
		m_DatabaseCard = new DatabaseCard();
		
		m_UniqueId = -1;
		m_Level = 0;
		m_Exp = 0;
		m_Hp = 0;
		m_Attack = 0;
		m_Defense = 0;
		m_SkillLevel = 0;
		m_SkillCharge = 0;
		m_SkillExp = 0;
		m_IsNew = 1;
	}

	~CardData()
	{
	}
	
	// save
	public void Load(int index)
	{
		// Every key is the fixed prefix plus the slot index, for example PlayerCardLevel3 for slot
		// 3, and must stay identical to the keys Save writes.
		DatabaseCard[] databaseCardAll = DataManager.Instance().playerData.databaseCardAll;
		int cardId = McPrefs.GetInt("PlayerCardId" + index.ToString(), -1 );
		// A missing or non-positive id returns at once and leaves every field of this instance
		// untouched, including stats.
		if( cardId <= 0 ) return;
		// If the saved id is not in the table, m_DatabaseCard keeps its previous row while the
		// remaining fields are still loaded from the slot.
		for( int j=0; j<databaseCardAll.Length; j++ )
		{
			if( databaseCardAll[j] != null && databaseCardAll[j].cardId == cardId )
			{
				m_DatabaseCard = databaseCardAll[j];
				break;
			}
		}
		
		m_UniqueId = McPrefs.GetInt("PlayerCardUniqueId" + index.ToString(), -1 );
		m_Level = McPrefs.GetInt("PlayerCardLevel" + index.ToString(), 0 );
		m_Exp = McPrefs.GetInt("PlayerCardExp" + index.ToString(), 0 );
		
		m_SkillLevel = McPrefs.GetInt("PlayerSkillLevel" + index.ToString(), 0 );
		m_SkillCharge = McPrefs.GetInt("PlayerCardSkillCharge" + index.ToString(), 0 );
		m_SkillExp = McPrefs.GetInt("PlayerCardSkillExp" + index.ToString(), 0 );

		// The default here is 0, unlike the constructor's 1, so a slot lacking this key loads as
		// not new.
		m_IsNew = McPrefs.GetInt("PlayerCardNew" + index.ToString(), 0 );
		
		// Stats are not saved, so they are rebuilt from the loaded level and database row.
		CalcParam();
	}
	/// <summary>
	/// Writes the same nine-key layout Load reads; hp, attack and defense are left out because
	/// CalcParam can rebuild them.
	/// </summary>
	public void Save(int index)
	{
		McPrefs.SetInt("PlayerCardId" + index.ToString(), m_DatabaseCard.cardId);
		
		McPrefs.SetInt("PlayerCardUniqueId" + index.ToString(), m_UniqueId);
		McPrefs.SetInt("PlayerCardLevel" + index.ToString(), m_Level);
		McPrefs.SetInt("PlayerCardExp" + index.ToString(), m_Exp);
		
		McPrefs.SetInt("PlayerSkillLevel" + index.ToString(), m_SkillLevel);
		McPrefs.SetInt("PlayerCardSkillCharge" + index.ToString(), m_SkillCharge);
		McPrefs.SetInt("PlayerCardSkillExp" + index.ToString(), m_SkillExp);
		
		McPrefs.SetInt("PlayerCardNew" + index.ToString(), m_IsNew);
	}
	
	/// <summary>
	/// Interpolates each stat between its min at level 1 and its max at the rarity's level cap;
	/// CARD_LEVEL_MAX is indexed by the rarity's integer value, so index 1 gives a cap of 20 and
	/// index 0 gives 0.
	/// </summary>
	public void CalcParam()
	{
		// カードのレベルの最大値
		int levelMax = CARD_LEVEL_MAX[(int)m_DatabaseCard.rarity];
		
		// レベルの最小値
		int levelMin = 1;

		// 最大値と最小値の差
		int diffHp = m_DatabaseCard.hpMax - m_DatabaseCard.hpMin;
		int diffAttack = m_DatabaseCard.attackMax - m_DatabaseCard.attackMin;
		int diffDefense = m_DatabaseCard.defenseMax - m_DatabaseCard.defenseMin;

		float newLevel = 0;
		float maxLevel = 0;
		// NORMAL is linear with integer division: hpMin 100, hpMax 500, cap 20, level 10 gives 100
		// + 400*9/19 = 100 + 189 = 289.
		switch (m_DatabaseCard.growthType){
		case CardData.EGrowthType.eGROWTH_TYPE_EARLY:	// 序盤でパラメータの上昇がなだらかになる
			
			// 序盤でパラメータの上昇がなだらかになるのに使用する値の計算
			newLevel = Mathf.Pow((float)(m_Level - levelMin), EXPONENT_EARLY);		
			maxLevel = Mathf.Pow((float)(levelMax - levelMin), EXPONENT_EARLY);
			
			// ステータスの計算
			m_Hp =  m_DatabaseCard.hpMin + (int)(diffHp * newLevel / maxLevel);
			m_Attack = m_DatabaseCard.attackMin + (int)(diffAttack * newLevel / maxLevel);
			m_Defense = m_DatabaseCard.defenseMin + (int)(diffDefense * newLevel / maxLevel);
			break;
			
		case CardData.EGrowthType.eGROWTH_TYPE_NORMAL:	// 直線的にパラメータが上昇する
			m_Hp = m_DatabaseCard.hpMin + diffHp * (m_Level - levelMin) / (levelMax - levelMin);
			m_Attack = m_DatabaseCard.attackMin + diffAttack * (m_Level - levelMin) / (levelMax - levelMin);
			m_Defense = m_DatabaseCard.defenseMin + diffDefense * (m_Level - levelMin) / (levelMax - levelMin);
			break;
			
		case CardData.EGrowthType.eGROWTH_TYPE_LATE:	// 終盤でパラメータの上昇がなだらかになる
			// 終盤でパラメータの上昇がなだらかになるのに使用する値の計算
			newLevel = Mathf.Pow((float)(m_Level - levelMin), EXPONENT_LATE);		
			maxLevel = Mathf.Pow((float)(levelMax - levelMin), EXPONENT_LATE);
			
			// ステータスの計算
			m_Hp =  m_DatabaseCard.hpMin + (m_Level - 1) + (int)((diffHp - (levelMax-levelMin)) * newLevel / maxLevel);
			m_Attack = m_DatabaseCard.attackMin + (m_Level - 1) + (int)((diffAttack - (levelMax-levelMin)) * newLevel / maxLevel);
			m_Defense = m_DatabaseCard.defenseMin + (m_Level - 1) + (int)((diffDefense - (levelMax-levelMin)) * newLevel / maxLevel);
			break;
		}
	}
	
	public bool IsLevelMax()
	{
		// Element cards count as maxed at any level, which also pins GetExpPercent at 100 for
		// them.
		if( IsElementCard() )
		{
			return true;
		}
		
		int levelMax = CARD_LEVEL_MAX[(int)m_DatabaseCard.rarity];	// カードのレベルの最大値
		if( m_Level >= levelMax )
		{
			return true;
		}
		
		return false;
	}

	// カード編成で使用するソートに必要な値
	public int GetTotalParam()
	{
		// Defense is not part of this sort value; only HP and attack are added.
		int totalParam = m_Hp + m_Attack;
		
		return totalParam;
	}

	/**
	* スキルチャージを0にする
	*/
	public void ResetSkillCharge()
	{
		// Nothing here clamps the charge; AddSkillCharge adds without limit and callers compare it
		// against GetSkillChargeMax.
		m_SkillCharge = 0;
	}

	/**
	* スキルチャージを加算する
	*/
	public void AddSkillCharge( int charge )
	{
		m_SkillCharge += charge;
	}

	/// <summary>
	/// Each skill level lowers the charge needed by one: charge 10 at skill level 3 gives 7. With
	/// no skill found, 999 is returned so the charge is not reached in practice.
	/// </summary>
	public int GetSkillChargeMax( DatabaseActiveSkill activeSkill = null )
	{
		if( activeSkill == null )
		{
			activeSkill = GetActiveSkill();
		}
		
		if( activeSkill == null )
		{
			return 999; //チャージ不可能にします。
		}
		
		return activeSkill.charge - m_SkillLevel;
	}

	/**
	* スキルの次のレベルまでに必要な経験値
	*/
	public int GetSkillNextExp()
	{
		// 必要経験値
		int nextExp = 0;

		// Cost to advance from the current skill level grows linearly: initExp 10 and addExp 5
		// need 10 at level 0, 15 at level 1 and 20 at level 2.
		DatabaseActiveSkill activeSkill = GetActiveSkill();
		if( activeSkill == null )
		{
			return 0;
		}
		
		nextExp = activeSkill.initExp + activeSkill.addExp * m_SkillLevel;

		return nextExp;
	}
	
	/**
	* スキルの経験値を増やす
	*/
	public int AddSkillExp( int exp )
	{		
		// Returns how many levels were gained. With initExp 10, addExp 5, level 0 and 30 exp
		// added: 10 is spent for level 1 (20 left), 15 for level 2 (5 left), then 5 < 20 stops the
		// loop with a result of 2.
		DatabaseActiveSkill activeSkill = GetActiveSkill();
		if( activeSkill == null )
		{
			return 0;
		}
		
		// A skill already at its level cap ignores the gain entirely and keeps its stored exp.
		if( m_SkillLevel >= activeSkill.levelMax )
		{
			return 0;
		}

		m_SkillExp += exp;

		int levelUpCount = 0;
		
		// The cost is read again on every pass because it depends on m_SkillLevel, which the loop
		// raises.
		while( m_SkillExp >= GetSkillNextExp() )
		{
			int nextExp = GetSkillNextExp();
			
			if( m_SkillLevel < activeSkill.levelMax )
			{
				m_SkillLevel++;
				++levelUpCount;
				m_SkillExp -= nextExp;
			}
			else
			{
				// Reaching the cap with enough exp left for another level discards the remainder.
				m_SkillExp = 0;
				break;
			}
		}

		return levelUpCount;
	}

	/**
	* アクティブスキルを得る
	*/
	public DatabaseActiveSkill GetActiveSkill()
	{
		// A non-positive skill id is overwritten with 1 on the DatabaseCard row itself, so every
		// CardData sharing that row sees the change.
		if( m_DatabaseCard.activeSkillId <= 0 )
		{
			m_DatabaseCard.activeSkillId = 1;
		}
		
		DatabaseActiveSkill databaseActiveSkill = null;
		DatabaseActiveSkill[] databaseActiveSkillAll = DataManager.Instance().playerData.databaseActiveSkill;
		// The loop has no break, so with duplicate skill ids the last matching entry is returned;
		// null comes back when nothing matches.
		for( int j = 0; j < databaseActiveSkillAll.Length; j++ )
		{
			if( databaseActiveSkillAll[j].skillId == m_DatabaseCard.activeSkillId )
			{
				databaseActiveSkill = databaseActiveSkillAll[j];
			}
		}
		return databaseActiveSkill;
	}
	
	/**
	* パッシブスキルを得る
	*/
	public DatabasePassiveSkill GetPassiveSkill()
	{
		// Same search as GetActiveSkill, last match wins, but a non-positive passive id is
		// searched as is without being replaced.
		DatabasePassiveSkill databasePassiveSkill = null;
		DatabasePassiveSkill[] databasePassiveSkillAll = DataManager.Instance().playerData.databasePassiveSkill;
		for( int j = 0; j < databasePassiveSkillAll.Length; j++ )
		{
			if( databasePassiveSkillAll[j].skillId == m_DatabaseCard.passiveSkillId )
			{
				databasePassiveSkill = databasePassiveSkillAll[j];
			}
		}
		
		return databasePassiveSkill;
	}

	// カードの表示を行う
	public void SetLargeCardImage( GameObject obj )
	{
		// The static call draws everything derived from the database row; only the level digits,
		// which need this instance's m_Level, are drawn here afterwards.
		SetLargeCardImageStatic( obj, this.m_DatabaseCard );

		// カードレベル
		Transform levelTransform = obj.transform.Find("card_level");
		if( levelTransform )
		{
			levelTransform.gameObject.SetActive(true);
			UISprite numStatus100 = levelTransform.Find("num_100").GetComponent<UISprite>();
			UISprite numStatus010 = levelTransform.Find("num_010").GetComponent<UISprite>();
			UISprite numStatus001 = levelTransform.Find("num_001").GetComponent<UISprite>();
			
			int statusNum100 = Utility.GetDigitValue( m_Level, 2 );
			int statusNum010 = Utility.GetDigitValue( m_Level, 1 );
			int statusNum001 = Utility.GetDigitValue( m_Level, 0 );
			
			numStatus100.spriteName = "num_l_" + statusNum100.ToString("D");
			numStatus010.spriteName = "num_l_" + statusNum010.ToString("D");
			numStatus001.spriteName = "num_l_" + statusNum001.ToString("D");
		}	
	}

	// カードの表示を行う
	public void SetSmallCardImage( GameObject obj, bool disableLevel = false )
	{
		// Passes the instance level so the icon shows m_Level rather than the static default of 1.
		SetSmallCardImageStatic( obj, this.m_DatabaseCard ,m_Level ,disableLevel );
	}
	
	public string GetRarityString()
	{
	    return GetRarityStringStatic( this.m_DatabaseCard );
		
	}
	
	/// <summary>
	/// Returns localized text looked up by ID, or null for an attribute outside the five cases;
	/// unlike the image helpers, no none fallback is used.
	/// </summary>
	public string GetAttributeString()
	{
		// 属性の文字列
		string attributeString = null;
		switch( m_DatabaseCard.attribute )
		{
		case CommonDefine.EAttribute.eATTR_FIRE:	attributeString = TextData.GetTextByID( ATTRIBUTE_TEXT_FIRE );		break;
		case CommonDefine.EAttribute.eATTR_WATER:	attributeString = TextData.GetTextByID( ATTRIBUTE_TEXT_WATER );		break;
		case CommonDefine.EAttribute.eATTR_TREE:	attributeString = TextData.GetTextByID( ATTRIBUTE_TEXT_TREE );		break;
		case CommonDefine.EAttribute.eATTR_STAR:	attributeString = TextData.GetTextByID( ATTRIBUTE_TEXT_STAR );		break;
		case CommonDefine.EAttribute.eATTR_DARK:	attributeString = TextData.GetTextByID( ATTRIBUTE_TEXT_DARK );		break;
		}

		return attributeString;
	}
	
	/// <summary>
	/// Same pattern as GetAttributeString: localized text by ID, or null for unlisted types.
	/// </summary>
	public string GetTypeString()
	{
		// タイプの文字列
		string typeString = null;
		switch( m_DatabaseCard.type )
		{
		case CommonDefine.EType.eTYPE_FIGHTER:		typeString = TextData.GetTextByID( TYPE_TEXT_FIGHTER );		break;
		case CommonDefine.EType.eTYPE_HEALER:		typeString = TextData.GetTextByID( TYPE_TEXT_HEALER );		break;
		case CommonDefine.EType.eTYPE_TRICKSTER:	typeString = TextData.GetTextByID( TYPE_TEXT_TRICKSTER );	break;
		case CommonDefine.EType.eTYPE_MAGICIAN:		typeString = TextData.GetTextByID( TYPE_TEXT_MAGICIAN );	break;
		case CommonDefine.EType.eTYPE_DRAGON:		typeString = TextData.GetTextByID( TYPE_TEXT_DRAGON );		break;
		case CommonDefine.EType.eTYPE_MACHINE:		typeString = TextData.GetTextByID( TYPE_TEXT_MACHINE );		break;
		case CommonDefine.EType.eTYPE_MONSTER:		typeString = TextData.GetTextByID( TYPE_TEXT_MONSTER );		break;
		case CommonDefine.EType.eTYPE_GOD:			typeString = TextData.GetTextByID( TYPE_TEXT_GOD );			break;
		}

		return typeString;
	}

	// 現在の経験値を参考に、カードのレベルを計算をして、カードデータの「m_Level」に設定する
	public void CalcLevel()
	{
		// Picks the first level i from 1 to the cap whose leave threshold GetTotalExpNextLevel(i)
		// is still above exp. With the example figures of GetTotalExpNextLevel, exp 1144 fails at
		// level 3 (1144 is not < 1144) and stops at level 4 (1691). If exp reaches every
		// threshold, the level is left at 0.
		int nowLevel = 0;
		
		int levelMax = CARD_LEVEL_MAX[(int)m_DatabaseCard.rarity];
		
		for( int i=1; i<levelMax+1; i++ )
		{
			if( exp < GetTotalExpNextLevel(i) )
			{
				nowLevel = i;
				break;
			}
		}
		
		// The level changes stats, so CalcParam must run right after it.
		m_Level = nowLevel;
		CalcParam();
	}

	// 素材となるカードのIDの配列
	public int[] GetMaterialCardIds()
	{
		// Collects every material row whose groupId matches, in table order with duplicates kept;
		// no match yields an empty array, not null.
		ArrayList cardIdList = new ArrayList();
		
		DatabaseMaterialGroup[] databaseMaterialGroup = DataManager.Instance().playerData.databaseMaterialGroup;

		for( int i=0; i<databaseMaterialGroup.Length; i++ )
		{
			if( m_DatabaseCard.materialCardGroupId == databaseMaterialGroup[i].groupId )
			{
				cardIdList.Add( databaseMaterialGroup[i].cardId );
			}
		}
		
		int[] array = new int[cardIdList.Count];

		for( int i=0; i<cardIdList.Count; i++ )
		{
			array[i] = (int)cardIdList[i];
		}
		
		return array;
	}
	
	// 経験値を増やす
	public void AddExp( int exp )
	{
		// The clamp equals GetTotalExpNextLevel(cap-1), which CalcLevel is strictly below only at
		// the cap's own threshold, so a clamped card lands exactly on the level cap.
		m_Exp += exp;
		
		// レベル最大時の経験値を超えたら、レベル最大時の経験値に設定する
		if( m_Exp > GetTotalExpMaxLevel() )
		{
			m_Exp = GetTotalExpMaxLevel();
		}
		
		CalcLevel();
	}
	
	// レベル最大時の累計経験値を得る
	public int GetTotalExpMaxLevel()
	{
		// Closed form of GetTotalExpNextLevel(cap-1): cost*coefCost*(cap-1) +
		// (coefExp*cost*(cap-2) - cost*coefCost) simplifies to (coefExp+coefCost)*cost*(cap-2).
		// With cost 5, coefCost 10, coefExp 100 and cap 20 that is 110*5*18 = 9900.
		int totalExpMaxLevel = 0;
		
		// カードの最大レベル
		int levelMax = CARD_LEVEL_MAX[(int)m_DatabaseCard.rarity];

		// レベルの最小値
		int levelMin = 1;

		// 1から最大レベルまでのレベルアップで使用する経験値
		int diffLevelUpExp = levelMax - levelMin - 1;
		
		// 必要経験値のコスト係数
		int coefCost = DatabaseConstParam.GetParamIntByKey( COEF_COST_KEY );
		
		// 経験値の増減の係数
		int coefExp = 0;

		switch( m_DatabaseCard.growthType )
		{
		case CardData.EGrowthType.eGROWTH_TYPE_EARLY:
			coefExp = DatabaseConstParam.GetParamIntByKey( COEF_EXP_EARTY_KEY );
			break;
		case CardData.EGrowthType.eGROWTH_TYPE_NORMAL:
			coefExp = DatabaseConstParam.GetParamIntByKey( COEF_EXP_NORMAL_KEY );
			break;
		case CardData.EGrowthType.eGROWTH_TYPE_LATE:
			coefExp = DatabaseConstParam.GetParamIntByKey( COEF_EXP_LATE_KEY );
			break;
		}
		
		totalExpMaxLevel = ( coefExp + coefCost ) * m_DatabaseCard.cost * diffLevelUpExp;
		
		return totalExpMaxLevel;
	}
	
	// 指定したレベルに到達するまで必要な累計経験値を得る
	public int GetTotalExpNextLevel( int level )
	{
		// 指定したレベルに到達するまで必要な累計経験値が計算で0以下になるようなら、計算しない
		if( level < 1 )
		{
			return 0;
		}
		
		// カードの最大レベル
		int levelMax = CARD_LEVEL_MAX[(int)m_DatabaseCard.rarity];
		
		// レベルの最小値
		int levelMin = 1;

		// 最大レベルまでのレベルアップで使用する経験値
		int totalExpMaxLevel = 0;
		
		// 普通のレベルアップで使用する経験値
		int diffLevelUpExp = 0;

		// 到達したレベルに到達するまで必要な累計経験値
		int totalExpNextLevel = 0;
		
		// Pow関数で使用する、計算結果なるのに使う
		float newLevel = 0;
		// Cumulative exp needed to leave the given level: a linear part cost*coefCost*level plus a
		// curved part scaled by ((level-1)/(cap-2))^exponent. Level 0 and below return 0, which is
		// what GetExp and GetNextExp read for level 1.
		float maxLevel = 0;

		
		// 必要経験値のコスト係数
		int coefCost = DatabaseConstParam.GetParamIntByKey( COEF_COST_KEY );
		
		// 経験値の増減の係数
		int coefExp = 0;
		
		// 指数
		float exponentExp = 0;
		
		switch( m_DatabaseCard.growthType )
		{
		case CardData.EGrowthType.eGROWTH_TYPE_EARLY:
			coefExp = DatabaseConstParam.GetParamIntByKey( COEF_EXP_EARTY_KEY );
			exponentExp = DatabaseConstParam.GetParamFloatByKey( EXPONENT_EXP_EARTY_KEY );
			break;
		case CardData.EGrowthType.eGROWTH_TYPE_NORMAL:
			coefExp = DatabaseConstParam.GetParamIntByKey( COEF_EXP_NORMAL_KEY );
			exponentExp = DatabaseConstParam.GetParamFloatByKey( EXPONENT_EXP_NORMAL_KEY );
			break;
		case CardData.EGrowthType.eGROWTH_TYPE_LATE:
			coefExp = DatabaseConstParam.GetParamIntByKey( COEF_EXP_LATE_KEY );
			exponentExp = DatabaseConstParam.GetParamFloatByKey( EXPONENT_EXP_LATE_KEY );
			break;
		}
		
		// Example with cost 5, coefCost 10, coefExp 100, cap 20 and exponent 1: totalExpMaxLevel =
		// 9000 and diffLevelUpExp = 9000 - 50 = 8950.
		totalExpMaxLevel = coefExp * m_DatabaseCard.cost * ( levelMax - levelMin - 1 );
		diffLevelUpExp = totalExpMaxLevel      - m_DatabaseCard.cost * coefCost;
		
		newLevel = Mathf.Pow( (float)( level - levelMin ), exponentExp );
		maxLevel = Mathf.Pow( (float)( levelMax - levelMin - 1 ), exponentExp );
		
		// Continuing the example, level 3 gives 150 + (int)(8950*2/18) = 150 + 994 = 1144, and
		// level 19 gives 950 + 8950 = 9900, which equals GetTotalExpMaxLevel.
		totalExpNextLevel = m_DatabaseCard.cost * coefCost * level + (int)( diffLevelUpExp * newLevel / maxLevel);
		if( totalExpNextLevel < 0 )
		{
			totalExpNextLevel = 0;
		}
		
		return totalExpNextLevel;
	}
	
	// カードの経験値を得る
	public int GetExp()
	{
		// Exp earned inside the current level, measured from the threshold that was crossed to
		// enter it; at level 1 that threshold is 0.
		int nowLevelTotalExp = GetTotalExpNextLevel( m_Level-1 );
		int exp = m_Exp - nowLevelTotalExp;
		
		return exp;
	}
	
	// カードの次のレベルまで必要な経験値を得る
	public int GetNextExp()
	{
		// Width of the current level band: in the example, level 4 spans 1691 - 1144 = 547.
		int nextLevelExp = GetTotalExpNextLevel( m_Level );
		int nowLevelTotalExp = GetTotalExpNextLevel( m_Level-1 );
		int nextExp = nextLevelExp - nowLevelTotalExp;
		
		return nextExp;
	}
	
	// カードの現在のレベルの経験値を次のレベルまでに必要な経験値を使って、比率を計算する
	public int GetExpPercent()
	{
		//最大の場合は経験値100
		if(IsLevelMax()){
			return 100;
		}
	
		// Integer percentage through the band, truncated and floored at 0: exp 1200 at level 4
		// gives 56*100/547 = 10.
		int exp = GetExp();
		int nextExp = GetNextExp();
		int percent =  exp * 100 / nextExp;
		
		if( percent < 0 )
		{
			return 0;
		}
		
		return percent;
	}


	public CardData CopyCardData()
	{
		CardData cardData = new CardData();

		// The copy takes the same DatabaseCard reference and the stored progress fields, then
		// rebuilds stats with CalcParam instead of copying them.
		cardData.databaseCard = this.m_DatabaseCard;
		cardData.uniqueId = this.m_UniqueId;
		cardData.level = this.m_Level;
		cardData.exp = this.m_Exp;
		cardData.skillLevel = this.m_SkillLevel;
		cardData.skillCharge = this.m_SkillCharge;
		cardData.skillExp = this.m_SkillExp;
		
		cardData.isNew = this.m_IsNew;

		cardData.CalcParam();

		//デッキから見てるならデッキのアクティブキャッシュを作りなおします。
		DeckData selectDeck = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		selectDeck.GetActiveCards();
		selectDeck.GetLeaderCard();

		return cardData;
	}

	// データベースカードのIDでカードの各種情報を設定する
	public void SetCardData( int cardId, int uniqueId = -1, int level = 1 )
	{
		// The loop has no break, so the last matching row wins; with no match the previous
		// database row stays. Exp, skill fields and the new flag are left unchanged, and only the
		// unique id and level are overwritten.
		PlayerData playerData = DataManager.Instance().playerData;
		
		for( int i=0; i<playerData.databaseCardAll.Length; i++ )
		{
			if( cardId == playerData.databaseCardAll[i].cardId )
			{
				this.m_DatabaseCard = playerData.databaseCardAll[i];
			}
		}
		
		this.m_UniqueId = uniqueId;
		this.m_Level = level;
		
		CalcParam();
	}
	
	// カードごとのレベルの最大値を得る
	public int GetCardMaxLevel()
	{
		// カードのレベルの最大値
		int levelMax = CARD_LEVEL_MAX[(int)m_DatabaseCard.rarity];
		
		// Zero when the rarity's integer value is 0, since CARD_LEVEL_MAX starts with 0.
		return levelMax;
	}


	/**
	* 経験値バーの設定を行う
	*/
	public static void SetExpBar( int percent, bool isLevelMax, GameObject parent = null )
	{		
		// With a parent the bar is searched only under that object; without one, GameObject.Find
		// searches the whole scene for the first match of each path.
		Transform barImgTransform = null;
		Transform barBgTransform = null;
		if(parent != null){
			barImgTransform = parent.transform.FindChild( "exp_bar/bar_image" );
			barBgTransform = parent.transform.FindChild( "exp_bar/bar_bg" );
		}
		else{
			GameObject barImg = GameObject.Find("exp_bar/bar_image");
			if(barImg != null)
			{
				barImgTransform = barImg.transform;
			}
			GameObject barBg = GameObject.Find("exp_bar/bar_bg");
			if(barBg != null)
			{
				barBgTransform = barBg.transform;
			}
		}
		
		// Both bar parts must be found, or the scale is left as it is. The fill width is 95% of
		// the background's x scale times the percent: a background scale of 200 at 50 percent
		// gives 200*0.95*0.5 = 95.
		if( barImgTransform != null && barBgTransform != null )
		{
			// バーの長さ、背景がオレンジの部分が100%になる時は、背景がグレーの部分の95%が最大
			float barBgScaleX = barBgTransform.localScale.x * 0.95f;
			
			float percentNum = percent / 100.0f;

			Vector3 barImgScale = barImgTransform.localScale;
			barImgScale.x = barBgScaleX * percentNum;
			barImgTransform.localScale = barImgScale;
		}
		
		// レベルが最大の時は、「MAX」を表示する
		GameObject fontMax = null;
		if(parent != null){
			Transform fontTransform = parent.transform.FindChild( "exp_bar/font_max" );
			if(fontTransform != null)
			{
				fontMax = fontTransform.gameObject;
			}
		}
		else{
			fontMax =  GameObject.Find( "exp_bar/font_max" );
		}
		// The MAX label is toggled independently of the bar, so it still updates when the bar
		// parts are missing.
		if( fontMax != null )
		{
			if( isLevelMax == false )
			{
				fontMax.SetActive(false);
			}
			else
			{
				fontMax.SetActive(true);
			}
		}
	}
	
	// 設定したパーセントから、呼び出すスプライトを設定して、表示を行う
	public static void SetExpNum( int percent )
	{
		// These are scene-wide lookups with no null check, so all three objects must exist when
		// this is called.
		UISprite num100 = GameObject.Find( "exp_rate/num_100" ).GetComponent<UISprite>();
		UISprite num010 = GameObject.Find( "exp_rate/num_010" ).GetComponent<UISprite>();
		UISprite num001 = GameObject.Find( "exp_rate/num_001" ).GetComponent<UISprite>();
		
		int num100Num = Utility.GetDigitValue( percent, 2 );
		int num010Num = Utility.GetDigitValue( percent, 1 );
		int num001Num = Utility.GetDigitValue( percent, 0 );
		
		// A zero hundreds value hides that sprite, so 45 shows only two digits while 100 shows
		// three; nothing in this method sets that sprite active again.
		if( num100Num > 0 )
		{
			num100.spriteName = "num_w" + num100Num.ToString("D");
		}
        	else
		{
			num100.gameObject.SetActive(false);
		}
        	
		num010.spriteName = "num_w" + num010Num.ToString("D");
        	num001.spriteName = "num_w" + num001Num.ToString("D");
	}

	/**
	* 属性魂カードか判定する
	*/
	public bool IsElementCard()
	{
		// The element card list is loaded from database/element_card_list on every call, so
		// IsLevelMax and GetExpPercent repeat that load each time.
		DatabaseElementCardList[] elementCardList = DatabaseElementCardList.Load("database/element_card_list");
		
		for( int i = 0; i < elementCardList.Length; i++ )
		{
			if( m_DatabaseCard.cardId == elementCardList[i].cardId )
			{
				return true;
			}
		}
		
		return false;
	}

	/**
	* カードデータが空かどうかを判定する
	*/	
	public bool IsEmpty()
	{  
    		// A card counts as filled only when both ids are non-negative, so a freshly
    		// constructed instance with unique id -1 is empty.
    		if( m_UniqueId > -1 && m_DatabaseCard.cardId > -1 )
    		{
      		return false;
    		}

    		return true;
  	}

	/// <summary>
	/// Same reset as the empty branch of SetSmallCardImageStatic, except that it loads the
	/// pc_000000s texture as a placeholder image and, when that load succeeds, draws it instead of
	/// clearing card_image.
	/// </summary>
	public static void SetDefaultSmallImage( GameObject obj)
	{ 
		Transform levelTransform = obj.transform.Find("card_level");
		Transform rareTransform = obj.transform.Find("card_rare");
		
		Texture imageTexture = LoadAssetBundle.Load("UI/texture/card_s/pc_000000s") as Texture;

		if(levelTransform!=null){
			levelTransform.gameObject.SetActive(false);
		}
		if(rareTransform!=null){
			rareTransform.gameObject.SetActive(false);
		}

		Transform imageTransform = obj.transform.Find("card_image");
		if( imageTransform != null )
		{
			if( imageTexture != null )
			{
				UITexture imageTextureScript = imageTransform.GetComponent<UITexture>();
				Shader shader = Shader.Find("Custom/Obneren Transparent Colored");
				Material material = new Material( shader );
				material.mainTexture = imageTexture;
				
				imageTextureScript.material = material;
			}
			else
			{
				UITexture imageTextureScript = imageTransform.GetComponent<UITexture>();
				imageTextureScript.material = null;
			}
		}
		
		Transform icon_new = obj.transform.Find("icon_new");
		if( icon_new != null )
		{
			icon_new.gameObject.SetActive(false);
		}
		
		
		Transform icon_crown = obj.transform.Find("icon_crown");
		if( icon_crown != null )
		{
			icon_crown.gameObject.SetActive(false);
		}
		
		Transform icon_check = obj.transform.Find("icon_check");
		if( icon_check != null )
		{
			icon_check.gameObject.SetActive(false);
		}
		
		Transform graySpriteTransform = obj.transform.Find("gray_sprite");
		if( graySpriteTransform != null )
		{
			graySpriteTransform.gameObject.SetActive(false);
		}
		
		Transform icon_in_use = obj.transform.Find("icon_in_use");
		if( icon_in_use != null )
		{
			icon_in_use.gameObject.SetActive(false);
		}
	}
}
