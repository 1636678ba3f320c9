/*
 * Handles drop objects entering the trigger tied to character slot 0. Each drop is counted once
 * through PointRemover's _RemoveObject, a pickup animation is played, and the drop is destroyed.
 * Player1Collision1 and Player1Collision2 do the same steps in the same order; the second only
 * uses an early return and combined conditions. A big-coin pickup animates every filled slot,
 * while an ordinary pickup animates only slot 0.
 */
using UnityEngine;

public class Player1Collision1 : PointRemover
{
		// Use this for initialization
		protected override void Awake()
		{
                base.Awake();
		}
	
		// Use this for initialization
		protected override void Start()
		{
                base.Start();
		}
	
		// Update is called once per frame
		protected override void Update()
		{
            base.Update();
		}

		private void OnTriggerEnter(Collider other)
		{
				GameObject obj = other.gameObject;
				DropObject dt = obj.GetComponent <DropObject>();

				int character_no = 0;	// キャラクター番号.

				// isPlayerCollisionHit guards against a second trigger event for the same drop,
				// which can arrive before the deferred Destroy below takes effect; an object with
				// no DropObject component is ignored.
				if (dt != null && dt.isPlayerCollisionHit == false)
				{
                        _RemoveObject(other, character_no);
                        // Set right after removal so any later trigger with this drop, on this or
                        // another player collider, fails the check above.
                        dt.isPlayerCollisionHit = true;

                        if (_IsEnableGetBigCoinAnimation(other))
                        {
		                    // エフェクトは、各キャラ（スロット）のエフェクトを呼び出す
		                    int character_index;
                            // Six slots are scanned and empty ones skipped; a slot plays the large
                            // animation only if its attack-up is active and a battle is in
                            // progress.
                            for (character_index = 0; character_index < 6; ++character_index)
                            {	
                                if (Player.Instance().character[character_index] != null)
                                {
                                    if (DataManager.Instance().playerData.IsAttackUp(character_index) && DataManager.Instance().questManager.isBattle)
                                    {
				                        Player.Instance().character[character_index].PlayGetDropObjectAnim(true);
                                    }
                                    else
                                    {
				                        Player.Instance().character[character_index].PlayGetDropObjectAnim(false);
                                    }
                                }
		                    }
                        }
                        else if (_IsEnableGetObjectAnimation(other))
                        {
                            if (Player.Instance().character[character_no] != null)
                            {
                                bool is_large = false;
                                // Only coin-type drops can give slot 0 the large animation, and
                                // only while its attack-up is active in battle; a coin picked up
                                // outside battle plays the normal one.
                                if (_IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(character_no) && DataManager.Instance().questManager.isBattle)
                                {
                                    is_large = true;
                                }
				                Player.Instance().character[character_no].PlayGetDropObjectAnim(is_large);
                            }
                        }
                
                        // Destroy comes last because the checks above still read the collider's
                        // object; it runs for every counted drop, animated or not.
                        Object.Destroy(other.gameObject);
				}
		}
}

public class Player1Collision2 : PointRemover
{
		// Use this for initialization
		protected override void Awake()
		{
                base.Awake();
		}
	
		// Use this for initialization
		protected override void Start()
		{
                base.Start();
		}
	
		// Update is called once per frame
		protected override void Update()
		{
            base.Update();
		}

		private void OnTriggerEnter(Collider other)
		{
				DropObject drop = other.gameObject.GetComponent <DropObject>();

				int character_no = 0;	// キャラクター番号.

				// A missing component or an already counted drop ends the handler before anything
				// is credited.
				if (drop == null || drop.isPlayerCollisionHit)
				{
						return;
				}

                _RemoveObject(other, character_no);
                drop.isPlayerCollisionHit = true;

                if (_IsEnableGetBigCoinAnimation(other))
                {
                    // 全キャラ（スロット）のアニメーションを再生.
                    for (int index = 0; index < 6; ++index)
                    {
                        if (Player.Instance().character[index] == null)
                        {
                            continue;
                        }

                        bool attack_up = DataManager.Instance().playerData.IsAttackUp(index) && DataManager.Instance().questManager.isBattle;
                        Player.Instance().character[index].PlayGetDropObjectAnim(attack_up);
                    }
                }
                else if (_IsEnableGetObjectAnimation(other) && Player.Instance().character[character_no] != null)
                {
                    // Unlike the big-coin case, the coin-type check is part of is_large here, so
                    // non-coin drops always play the normal animation.
                    bool is_large = _IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(character_no) && DataManager.Instance().questManager.isBattle;
                    Player.Instance().character[character_no].PlayGetDropObjectAnim(is_large);
                }

                // Every drop that got past the guard is destroyed, even when slot 0 is empty and
                // nothing animated.
                Object.Destroy(other.gameObject);
		}
}
