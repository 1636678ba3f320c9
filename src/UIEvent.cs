/*
 * Three components that, on start, take the current quest stage id from DataManager's quest
 * manager and work with its stage number, the id modulo 1000. The first sets the ones and tens
 * digit sprites and plays background and ship animation clips named after the number, with stage
 * 100 handled separately. The second only plays the clips, and the third only sets the digit
 * sprites. Each does nothing when DataManager or its quest manager is missing.
 */
using UnityEngine;

public class UIEventMultiplesOf25 : MonoBehaviour
{
	/*!
		@brief	スタート
		@param	なし
		@retval なし
	*/
    private void Start()
    {
        if( DataManager.Instance() == null )
        {
            return;
        }

        QuestManager questManager = DataManager.Instance().questManager;

        if( questManager == null )
        {
            return;
        }

        int stageId     = questManager.questData.databaseStage.stageId;         // ステージID
        // Only the last three decimal digits count: stage id 2025 gives stage number 25.
        int stageNum    = stageId % 1000;

		Animation animTop		= GameObject.Find( "anim_top" ).animation;
        Animation animShip      = GameObject.Find( "ship_a" ).animation;
		
        // Digit sprites are found by hierarchy path. Their sprite names are "num" followed by the
        // value from Utility.GetDigitValue, with position 0 for the ones digit and 1 for the tens.
        UISprite sprite1        = GameObject.Find( "num_001a/fontl_image" ).GetComponent<UISprite>();   // 一の位
        UISprite sprite2        = GameObject.Find( "num_010a/fontl_image" ).GetComponent<UISprite>();   // 十の位
    
        string stageAnimTopString                   = null;
        string stageAnimShipString                  = null;
    
        // 100じゃない場合
        if( stageNum != 100 )
        {
            // 一の位取得
            sprite1.spriteName  = "num" + Utility.GetDigitValue( stageNum, 0 ).ToString();
            // 十の位取得
            if( 10 <= stageNum )
            {
                sprite2.spriteName  = "num" + Utility.GetDigitValue( stageNum, 1 ).ToString();
            }
            else
            {
                // Below 10, the tens sprite is re-enabled and set from a value of 0 instead of
                // stageNum, giving a leading digit for one-digit stages.
                sprite2.gameObject.SetActive( true );
                sprite2.spriteName  = "num" + Utility.GetDigitValue( 0, 0 ).ToString();
            }

            // 100の位を消しています
            GameObject sprite3  = GameObject.Find( "num_100a" );
            // The hundreds digit is hidden in this branch; for stage 100 it is left as placed in
            // the scene.
            sprite3.SetActive( false );

            // D2 pads to two digits: stage 7 plays "ea_limit_bg_to07" and stage 25 plays
            // "ea_limit_bg_to25".
            stageAnimTopString = "ea_limit_bg_to" + stageNum.ToString( "D2" );

            stageAnimShipString = "ea_limit_ship_to" + stageNum.ToString( "D2" );
        }
        else
        {
            // 100の場合は画像を消しています
            sprite1.gameObject.SetActive( false );
            // Stage 100 hides the ones and tens sprites and plays fixed clip names.
            sprite2.gameObject.SetActive( false );

            stageAnimTopString = "ea_limit_bg_to100";

            stageAnimShipString = "ea_limit_ship_to100";
        }

        animTop.Play( stageAnimTopString );

        animShip.Play( stageAnimShipString );
	}   // Start()
}   // class UIEventMultiplesOf25

public class UIEventMultiplesOf5 : MonoBehaviour
{
	/*!
		@brief	スタート
		@param	なし
		@retval なし
	*/
    private void Start()
    {
        if( DataManager.Instance() == null )
        {
            return;
        }

        QuestManager questManager = DataManager.Instance().questManager;

        if( questManager == null )
        {
            return;
        }

        int stageId     = questManager.questData.databaseStage.stageId;         // ステージID
        int stageNum    = stageId % 1000;

		Animation animTop		= GameObject.Find( "anim_top" ).animation;
        Animation animShip      = GameObject.Find( "ship_a" ).animation;
    
        string stageAnimTopString                   = null;
        string stageAnimShipString                  = null;
    
            // Uses the same naming as UIEventMultiplesOf25 but without the stage 100 case: stage 5
            // plays "ea_limit_bg_to05" and "ea_limit_ship_to05".
            stageAnimTopString = "ea_limit_bg_to" + stageNum.ToString( "D2" );

		stageAnimShipString = "ea_limit_ship_to" + stageNum.ToString( "D2" );
        
		animTop.Play( stageAnimTopString );

        animShip.Play( stageAnimShipString );
	}   // Start()
}   // class UIEventMultiplesOf5

public class UIEventTitle : MonoBehaviour
{
    /// <summary>
    /// 桁
    /// 1:1桁
    /// 2:2桁
    /// </summary>
    public int num = 1;

	/*!
		@brief	スタート
		@param	なし
		@retval なし
	*/
    private void Start()
    {
        if( DataManager.Instance() == null )
        {
            return;
        }

        QuestManager questManager = DataManager.Instance().questManager;

        if( questManager == null )
        {
            return;
        }

        int stageId     = questManager.questData.databaseStage.stageId;         // ステージID
        // Same modulo as the other components: stage id 1003 gives 3, shown with the tens sprite
        // set from 0.
        int stageNum    = stageId % 1000;

        UISprite sprite1        = GameObject.Find( "num_001a/fontl_image" ).GetComponent<UISprite>();   // 一の位
        UISprite sprite2        = GameObject.Find( "num_010a/fontl_image" ).GetComponent<UISprite>();   // 十の位

        // 一の位取得
        sprite1.spriteName  = "num" + Utility.GetDigitValue( stageNum, 0 ).ToString();
        // 十の位取得
        if( 10 <= stageNum )
        {
            sprite2.spriteName  = "num" + Utility.GetDigitValue( stageNum, 1 ).ToString();
        }
        else
        {
            sprite2.gameObject.SetActive( true );
            sprite2.spriteName  = "num" + Utility.GetDigitValue( 0, 0 ).ToString();
        }
	}   // Start()
}   // class UIEventTitle
