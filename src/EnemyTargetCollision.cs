/*
 * Reacts to a click on one of the boss gauge objects. The object's name picks a boss position to
 * report to BossManager. During the tutorial, any click also releases the tutorial's target-tap
 * wait.
 */
using UnityEngine;

public class EnemyTargetCollision : MonoBehaviour
{
	////////////////////////////////////////////////
	// 定数.
	////////////////////////////////////////////////

	// 判定対象リソース名.
	static private readonly string[] JUDGE_COLLISION_RESOURCE_NAME =
	{
		"pusher_bsgauge1",
		"pusher_bsgauge2l",
		"pusher_bsgauge2r",
		"pusher_bsgauge3l",
		"pusher_bsgauge3r",
	};

	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}

	private void OnClick()
	{
		// 登録してある対象ボスゲージかを判定する.
		for(int i = 0; i < JUDGE_COLLISION_RESOURCE_NAME.Length; ++i)
		{
			int compare = name.CompareTo(JUDGE_COLLISION_RESOURCE_NAME[i]);
			if( compare == 0 )
			{
				// ボスのマネージャに通知.
				BossManager.Instance().TouchTargetEnemy( (BossData.EEnemyPosition)i );
				break;
			}
		}

		// チュートリアル中はタッチを通知する.
		if(DataManager.Instance().tutorialManager != null)
		{
			// This tutorial check runs whether or not the name matched a gauge.
			if(PusherManager.Instance().questTutorial != null)
			{
				if(PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TARGET_TAP_WAIT)
				{
					 PusherManager.Instance().questTutorial.isGoNextState = true;
				}
			}
		}
	}
}
