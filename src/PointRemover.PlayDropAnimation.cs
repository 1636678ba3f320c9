/*
 * Spawns the UI pickup effects shown when a drop is collected, and applies skill-gauge charges.
 * Each effect method loads a prefab under m_UiVfx through GameLoader and calls SetOwnDestroy on
 * its ObnerenAnimation. It then sets the effect's x either from the drop's projected screen
 * position (a negative player number, or the plain flash) or from the fixed slot x in
 * EFFECT_PLAY_POS_X. Finally it swaps sprites or hides child branches. The skull and bomb effects
 * reuse the item prefab and hide the parts that do not apply. The cameras and panel used here are
 * cached in Start, so these methods rely on it having run.
 */
using UnityEngine;

/**
 * 得点取得クラス
 * ドロップ取得したときのアニメーションを再生する処理
 */
public partial class PointRemover
{
	/**
	 * アイテム取得演出
	 */
	protected void _PlayDropEffect(Collider dropObject, string spriteName = "vfx_item")
	{
		// Loads DROP_EFFECT under m_UiVfx and calls SetOwnDestroy before any positioning; the
		// instance is not kept in a field.
		GameObject tmp_obj = GameLoader.Instance().AssetLoadObject(DROP_EFFECT, m_UiVfx);
		ObnerenAnimation anm = tmp_obj.GetComponent<ObnerenAnimation>();
		anm.SetOwnDestroy();

		//座標取得
		Vector3 objectPos = dropObject.transform.position;
		//スクリーン座標に変換
		Vector3 screenPos = m_MainCamera.WorldToScreenPoint(objectPos);
		//座標を補正
		screenPos.x -= (float)Screen.width / 2;
		// With the line above, this shifts x so the screen centre becomes 0 and scales it by the
		// 2D camera's orthographic size. For example, with a 1080-pixel-wide screen, an object at
		// screen x 800 and size 1 gives 800 - 540 = 260. Only x is copied to the effect below, so
		// the scaled y and z are discarded.
		screenPos *= m_2dCamera.orthographicSize;
		//座標をセット
		Vector3 animPos = anm.transform.localPosition;
		// Only x changes; the prefab's own local y and z are kept.
		animPos.x = screenPos.x;
		anm.transform.localPosition = animPos;
		//スプライトを変更
		for (int i = 0; i < anm.transform.childCount; i++)
		{
			// Every direct child of the effect needs a grandchild at index 0 with a UISprite. Each
			// one gets the same spriteName, which is vfx_item unless the caller passes another.
			UISprite sp = anm.transform.GetChild(i).GetChild(0).GetComponent<UISprite>();
			sp.spriteName = spriteName;
		}
	}

	/**
	 * コイン取得演出
	 */
	protected void _PlayDropCoinPlus(Collider dropObject, string textName, int getPlayerNo)
	{
		//コインアニメーションが多すぎる場合は再生しない
		GameObject[] objs = GameObject.FindGameObjectsWithTag("drop_coin");
		// Skips the whole effect once more than 20 objects tagged drop_coin exist, for example 21
		// live ones. With exactly 20, another is still spawned.
		if (objs.Length > 20)
		{
			return;
		}
		GameObject tmp_obj = GameLoader.Instance().AssetLoadObject(DROP_COIN, m_UiVfx);
		ObnerenAnimation anm = tmp_obj.GetComponent<ObnerenAnimation>();
		anm.SetOwnDestroy();

		//画面端の中央に表示する場合
		if (getPlayerNo < 0)
		{
			//座標取得
			Vector3 objectPos = dropObject.transform.position;
			//スクリーン座標に変換
			Vector3 screenPos = m_MainCamera.WorldToScreenPoint(objectPos);
			//座標を補正
			screenPos.x -= (float)Screen.width / 2;
			screenPos *= m_2dCamera.orthographicSize;
			//座標をセット
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = screenPos.x;
			anm.transform.localPosition = animPos;
		}
		else
		{
			//指定カーソルに表示する場合
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo] + Random.Range(-EFFECT_PLAY_OFFSET_X, EFFECT_PLAY_OFFSET_X);
			// A non-negative getPlayerNo indexes EFFECT_PLAY_POS_X, which has six entries, so only
			// 0 to 5 are valid. For example, player 3 puts the effect at x 70.
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo];
			anm.transform.localPosition = animPos;
		}

		//スプライトを変更
		UISprite sp = anm.transform.FindChild("drop_obj_a").FindChild("do_font_a").GetChild(0).GetComponent<UISprite>();
		// The label sprite is reached by the path drop_obj_a/do_font_a and its first child.
		// MakePixelPerfect resizes the sprite to the newly assigned image.
		sp.spriteName = textName;
		sp.MakePixelPerfect();
	}

	/**
	 * アイテム取得演出
	 */
	protected void _PlayDropIcon(Collider dropObject, string textName, string spriteName, int getPlayerNo)
	{
		// _PlayDropIcon, _PlaySkullIcon and _PlayBombIcon all load the same DROP_ICON prefab; they
		// differ only in which branches they hide or re-skin.
		GameObject tmp_obj = GameLoader.Instance().AssetLoadObject(DROP_ICON, m_UiVfx);
		ObnerenAnimation anm = tmp_obj.GetComponent<ObnerenAnimation>();

		anm.SetOwnDestroy();

		//画面端の中央に表示する場合
		if (getPlayerNo < 0)
		{
			//座標取得
			Vector3 objectPos = dropObject.transform.position;
			//スクリーン座標に変換
			Vector3 screenPos = m_MainCamera.WorldToScreenPoint(objectPos);
			//座標を補正
			screenPos.x -= (float)Screen.width / 2;
			screenPos *= m_2dCamera.orthographicSize;
			//座標をセット
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = screenPos.x;
			anm.transform.localPosition = animPos;
		}
		else
		{
			//指定カーソルに表示する場合
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo] + Random.Range(-EFFECT_PLAY_OFFSET_X, EFFECT_PLAY_OFFSET_X);
			// Same slot lookup as in _PlayDropCoinPlus: slot n is placed at EFFECT_PLAY_POS_X[n].
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo];
			anm.transform.localPosition = animPos;
		}
		// Hides the skull/bomb branch, so only the item icon and text remain.
		anm.transform.Find("drop_skull_a").gameObject.SetActive(false);
		//テキストが存在する場合
		UISprite spFont = anm.transform.FindChild("drop_obj_a").FindChild("do_font_a").GetChild(0).GetComponent<UISprite>();
		// A null textName hides the text sprite instead of renaming it; _PlayJemIcon relies on
		// this by passing null.
		if (textName != null)
		{
			spFont.spriteName = textName;
			spFont.MakePixelPerfect();
		}
		else
		{
			spFont.gameObject.SetActive(false);
		}
		//アイコンの変更を設定
		UISprite spIcon = anm.transform.FindChild("drop_obj_a").FindChild("do_icon_a").GetChild(0).GetComponent<UISprite>();
		// The icon sprite under drop_obj_a/do_icon_a is always replaced, whatever textName is.
		spIcon.spriteName = spriteName;
		//スプライトを変更
		spIcon.MakePixelPerfect();
	}

	/**
	 * ドクロ取得演出
	 */
	protected void _PlaySkullIcon(Collider dropObject, int getPlayerNo)
	{
		GameObject tmp_obj = GameLoader.Instance().AssetLoadObject(DROP_ICON, m_UiVfx);
		ObnerenAnimation anm = tmp_obj.GetComponent<ObnerenAnimation>();

		anm.SetOwnDestroy();

		//画面端の中央に表示する場合
		if (getPlayerNo < 0)
		{
			//座標取得
			Vector3 objectPos = dropObject.transform.position;
			//スクリーン座標に変換
			Vector3 screenPos = m_MainCamera.WorldToScreenPoint(objectPos);
			//座標を補正
			screenPos.x -= (float)Screen.width / 2;
			screenPos *= m_2dCamera.orthographicSize;
			//座標をセット
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = screenPos.x;
			anm.transform.localPosition = animPos;
		}
		else
		{
			//指定カーソルに表示する場合
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo] + Random.Range(-EFFECT_PLAY_OFFSET_X, EFFECT_PLAY_OFFSET_X);
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo];
			anm.transform.localPosition = animPos;
		}

		//サウンド鳴らす
		SoundCommon.PlaySound(SE_DOKURO_IN);
		//不要なオブジェクトを非表示
		anm.transform.FindChild("drop_obj_a").gameObject.SetActive(false);
		// Hides drop_obj_a and the bomb icon, leaving the skull icon under ds_icon_top;
		// _PlayBombIcon does the mirror image.
		anm.transform.FindChild("drop_skull_a").FindChild("ds_icon_top").FindChild("bomb_icon").gameObject.SetActive(false);
	}
	/**
	 * ボム取得演出
	 */
	private void _PlayBombIcon(Collider dropObject, int getPlayerNo)
	{
		GameObject tmp_obj = GameLoader.Instance().AssetLoadObject(DROP_ICON, m_UiVfx);
		ObnerenAnimation anm = tmp_obj.GetComponent<ObnerenAnimation>();

		anm.SetOwnDestroy();

		//画面端の中央に表示する場合
		if (getPlayerNo < 0)
		{
			//座標取得
			Vector3 objectPos = dropObject.transform.position;
			//スクリーン座標に変換
			Vector3 screenPos = m_MainCamera.WorldToScreenPoint(objectPos);
			//座標を補正
			screenPos.x -= (float)Screen.width / 2;
			screenPos *= m_2dCamera.orthographicSize;
			//座標をセット
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = screenPos.x;
			anm.transform.localPosition = animPos;
		}
		else
		{
			//指定カーソルに表示する場合
			Vector3 animPos = anm.transform.localPosition;
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo] + Random.Range(-EFFECT_PLAY_OFFSET_X, EFFECT_PLAY_OFFSET_X);
			animPos.x = EFFECT_PLAY_POS_X[getPlayerNo];
			anm.transform.localPosition = animPos;
		}
		//サウンド鳴らす
		SoundCommon.PlaySound(SE_DOKURO_IN);

		//不要なオブジェクトを非表示
		anm.transform.FindChild("drop_obj_a").gameObject.SetActive(false);
		// Hides the skull icon, so the bomb icon shows under the same ds_icon_top node.
		anm.transform.FindChild("drop_skull_a").FindChild("ds_icon_top").FindChild("skull_icon").gameObject.SetActive(false);
	}

	/**
	 * 宝石取得演出
	 */
	private void _PlayJemIcon(bool[] isGetJem)
	{
		// Takes the flags returned by _RemoveJem. For each flagged slot with an active card, it
		// shows that card's attribute gem at the slot's fixed x and plays the skill-charge sign on
		// the slot's character. Passing a null collider works because i is never negative, so
		// _PlayDropIcon never takes the branch that reads the collider.
		PlayerData playerData = DataManager.Instance().playerData;
		for (int i = 0; i < CharacterManager.MAX_CHARACTER; i++)
		{
			if (isGetJem[i])
			{
				CardData cardData = playerData.GetActiveCard(i);
				if (cardData != null)
				{
					CommonDefine.EAttribute attr = cardData.databaseCard.attribute;
					// Attribute values are shifted down by one to index JEM_ICON_SPRITE_NAME, and
					// any result below 0 clamps to 0. For example, an attribute with integer value
					// 3 picks index 2. The table holds five names, so only values up to 5 map to a
					// name.
					int imgIdx = Mathf.Max(0, (int)attr - 1);
					_PlayDropIcon(null, null, JEM_ICON_SPRITE_NAME[imgIdx], i);

					Player.Instance().character[i].PlaySkillChargeSign();
				}
			}
		}
		// One sound per call, played even when no slot was flagged.
		SoundCommon.PlaySound(SE_OBJECTGET);
	}

	/**
	 * スキルチャージ[SKILL]
	 */
	protected void _SkillCharge(CommonDefine.EAttribute attribute, int charge)
	{
		PlayerData playerData = DataManager.Instance().playerData;
		// Walks six fixed card slots and adds charge only to cards with a positive cardId whose
		// attribute equals the argument.
		for (int i = 0; i < 6; i++)
		{
			if (playerData.GetActiveCard(i).databaseCard.cardId > 0 &&
				playerData.GetActiveCard(i).databaseCard.attribute == attribute)
			{
				playerData.GetActiveCard(i).AddSkillCharge(charge);
			}
		}
	}

	/**
	 * 指定したアクティブカードのスキルゲージを最大まで回復する
	 */
	protected void _SkillChargeMax(int getPlayerNo)
	{
		PlayerData playerData = DataManager.Instance().playerData;
		// The slot number selects the deck position. IsDead is keyed by that position, while
		// GetActiveCard takes the slot number itself.
		DeckData.EPositionType pos = playerData.activeCardPosition[getPlayerNo];
		if (playerData.IsDead((int) pos))
		{
			return;
		}
		int skillGageMax = playerData.GetActiveCard(getPlayerNo).GetSkillChargeMax();
		// Adds an amount equal to the gauge maximum, enough to fill it from empty; any clamping is
		// left to AddSkillCharge. Dead cards were already skipped above.
		playerData.GetActiveCard(getPlayerNo).AddSkillCharge(skillGageMax);
	}
}
