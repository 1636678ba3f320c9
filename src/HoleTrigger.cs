/*
 * Sits on each hole of the roulette board. When the ball enters, it reports the hole to
 * RouletteManager, plays a fall sound and counts the hit per hole for PgcLogger. It then either
 * flags a jackpot or sets the coin payout, looked up by the hole's position in HOLE_NAME.
 */
using UnityEngine;

/**
 * 穴判定スクリプト
 */

public class HoleTrigger : MonoBehaviour {
	private const string SE_BALL_FALL	= "sound_se_planet_fall02";			// 鳴らすサウンド名

	// 穴の名前
	private static readonly string[] HOLE_NAME = {
		"planet_hole01_prefab", "planet_hole02_prefab", "planet_hole03_prefab", "planet_hole04_prefab", "planet_hole05_prefab",
		"planet_hole06_prefab", "planet_hole07_prefab", "planet_hole08_prefab", "planet_hole09_prefab"
	};

	// ジャックポットの穴の名前
	private static string JACKPOT_HOLE_NAME = "planet_hole05_prefab";

	// Use this for initialization
	void Start () {
		ParticleSystem parts = transform.GetChild( 0 ).GetComponent<ParticleSystem>();
		parts.Stop();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // 穴に入った時呼ばれる
    void OnTriggerEnter( Collider other )
    {
		RouletteManager	manager	= RouletteManager.Instance();
		
		if( manager == null ){
			return;
		}

       if( other.name != "planet_ball" ) {
			return;
		}
		

		// Disabling the ball's collider keeps it from firing further triggers after it has landed
		// in this hole.
		other.enabled = false;
		manager.isHoleIn = true;
		manager.droppedHoleObject = gameObject;
		manager.droppedHoleName   = name;
		
		SoundCommon.PlaySound( SE_BALL_FALL, false );
		
		// 各穴へ入った回数をカウント
		if( PgcLogger.Instance() ){
			for( int i=0; i<HOLE_NAME.Length; ++i ){
				if( gameObject.name == HOLE_NAME[i] ){
					PgcLogger.Instance().CountUp( i );
					break;
				}
			}
		}
					
		if( gameObject.name == JACKPOT_HOLE_NAME ){ // ジャックポット確定！
			manager.isGoJackPot = true;
		}else{ // 通常のコイン獲得
			// A hole whose name is not in HOLE_NAME pays 0. For example, planet_hole03_prefab is
			// index 2 and pays ROULETTE_BONUS_COIN_NUM[2].
			int num = 0;
			for( int i=0; i<HOLE_NAME.Length; ++i ){
				if( gameObject.name == HOLE_NAME[i] ){
					num = GameParam.ROULETTE_BONUS_COIN_NUM[i];
					break;
				}
			}

			DataManager.Instance().jackpotData.SetGetCoinNum( num );
		}
    }
}
