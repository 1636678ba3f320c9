/*
 * Each of the six option buttons carries this script, and it tells from its GameObject name which
 * setting it controls and whether it is the ON or the OFF side. Start gives sprite 1 to the side
 * that matches the stored setting and sprite 2 to the other side. OnClick writes the setting to
 * player data, takes sprite 1 itself, and finds its partner button by name to give it sprite 2.
 * Both buttons of a pair must therefore be active in the scene and carry this component. The BGM
 * and SE settings are bools, while the skill setting is an int where any non-zero value counts as
 * on.
 */
using UnityEngine;

public class UIPusherMenuOptionButton : MonoBehaviour {
    private const string BGM_ON_NAME = "option_bgm_on_button";
    private const string BGM_OFF_NAME = "option_bgm_off_button";

    private const string SE_ON_NAME = "option_se_on_button";
    private const string SE_OFF_NAME = "option_se_off_button";

    private const string SKILL_ON_NAME = "option_skill_on_button";
    private const string SKILL_OFF_NAME = "option_skill_off_button";

    private const string SPRITE_ON_NAME1 = "pusher_on_button1";
    private const string SPRITE_ON_NAME2 = "pusher_on_button2";
    private const string SPRITE_OFF_NAME1 = "pusher_off_button1";
    private const string SPRITE_OFF_NAME2 = "pusher_off_button2";
    // Use this for initialization
    void Start () {
        PlayerData playerData = DataManager.Instance().playerData;

        // A GameObject whose name matches none of the six constants gets no sprite change.
        switch (name) {
        case BGM_ON_NAME:    // BGM ON
            if (playerData.isBgmOn == true) {
                ButtonSpriteChange(SPRITE_ON_NAME1);
            }else {
                ButtonSpriteChange(SPRITE_ON_NAME2);
            }
            break;

        case BGM_OFF_NAME:   // BGM OFF
            if (playerData.isBgmOn == false) {
                ButtonSpriteChange(SPRITE_OFF_NAME1);
            }else {
                ButtonSpriteChange(SPRITE_OFF_NAME2);
            }
            break;

        case SE_ON_NAME:     // SE ON
            if (playerData.isSeOn == true) {
                ButtonSpriteChange(SPRITE_ON_NAME1);
            }else {
                ButtonSpriteChange(SPRITE_ON_NAME2);
            }
            break;

        case SE_OFF_NAME:    // SE OFF
            if (playerData.isSeOn == false) {
                ButtonSpriteChange(SPRITE_OFF_NAME1);
            }else {
                ButtonSpriteChange(SPRITE_OFF_NAME2);
            }
            break;

        case SKILL_ON_NAME:     // SKILL ON
            // Any non-zero value counts as on here. OnClick only ever writes 1 or 0.
            if (playerData.isSkillCheckOn != 0) {
                ButtonSpriteChange(SPRITE_ON_NAME1);
            }else {
                ButtonSpriteChange(SPRITE_ON_NAME2);
            }
            break;

        case SKILL_OFF_NAME:    // SKILL OFF
            if (playerData.isSkillCheckOn == 0) {
                ButtonSpriteChange(SPRITE_OFF_NAME1);
            }else {
                ButtonSpriteChange(SPRITE_OFF_NAME2);
            }
            break;
        }
    }

    // Update is called once per frame
    void Update() {
    }

    /// ホバー時処理
    void OnHover(bool isOver) {
    }

    /// プレス時処理
    void OnPress(bool isPressed) {
    }

    /// クリック時処理
    void OnClick() {
        PlayerData playerData = DataManager.Instance().playerData;

        switch (name) {
        case BGM_ON_NAME:    // BGM ON
            // Pressing a side that is already selected writes the same value again and reapplies
            // the same sprites.
            playerData.isBgmOn = true;
            ButtonSpriteChange(SPRITE_ON_NAME1);
            // GameObject.Find only returns active objects, so the partner button must be active.
            // If it is not found, GetComponent is called on null and throws.
            UIPusherMenuOptionButton bgmOFF = GameObject.Find(BGM_OFF_NAME).GetComponent<UIPusherMenuOptionButton>();
            bgmOFF.ButtonSpriteChange(SPRITE_OFF_NAME2);
            break;

        case BGM_OFF_NAME:   // BGM OFF
            playerData.isBgmOn = false;
            ButtonSpriteChange(SPRITE_OFF_NAME1);
            UIPusherMenuOptionButton bgmON = GameObject.Find(BGM_ON_NAME).GetComponent<UIPusherMenuOptionButton>();
            bgmON.ButtonSpriteChange(SPRITE_ON_NAME2);
            break;

        case SE_ON_NAME:     // SE ON
            playerData.isSeOn = true;
            ButtonSpriteChange(SPRITE_ON_NAME1);
            UIPusherMenuOptionButton seOFF = GameObject.Find(SE_OFF_NAME).GetComponent<UIPusherMenuOptionButton>();
            seOFF.ButtonSpriteChange(SPRITE_OFF_NAME2);
            break;

        case SE_OFF_NAME:    // SE OFF
            playerData.isSeOn = false;
            ButtonSpriteChange(SPRITE_OFF_NAME1);
            UIPusherMenuOptionButton seON = GameObject.Find(SE_ON_NAME).GetComponent<UIPusherMenuOptionButton>();
            seON.ButtonSpriteChange(SPRITE_ON_NAME2);
            break;

        case SKILL_ON_NAME:     // SKILL ON
            playerData.isSkillCheckOn = 1;
            ButtonSpriteChange(SPRITE_ON_NAME1);
            UIPusherMenuOptionButton skillOFF = GameObject.Find(SKILL_OFF_NAME).GetComponent<UIPusherMenuOptionButton>();
            skillOFF.ButtonSpriteChange(SPRITE_OFF_NAME2);
            break;

        case SKILL_OFF_NAME:    // SKILL OFF
            playerData.isSkillCheckOn = 0;
            ButtonSpriteChange(SPRITE_OFF_NAME1);
            UIPusherMenuOptionButton skillON = GameObject.Find(SKILL_ON_NAME).GetComponent<UIPusherMenuOptionButton>();
            skillON.ButtonSpriteChange(SPRITE_ON_NAME2);
            break;
        }
    }


    /// <summary>
    /// All three button states get the same sprite, so hover and press do not change the image. The
    /// first child must have a UISlicedSprite showing that same sprite name.
    /// </summary>
    public void ButtonSpriteChange(string spriteName) {
        UIImageButton button = this.GetComponent<UIImageButton>();
        button.normalSprite = spriteName;
        button.hoverSprite = spriteName;
        button.pressedSprite = spriteName;

        transform.GetChild(0).GetComponent<UISlicedSprite>().spriteName = spriteName;
    }
}
