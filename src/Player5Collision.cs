/*
 * Four collision handlers, Player2Collision through Player5Collision, run the same pickup steps
 * for character slots 1 to 4, differing only in the slot number. When a drop object enters the
 * trigger, it is counted once through PointRemover's _RemoveObject under that slot, flagged so
 * that repeat trigger events are ignored, animated, and destroyed. A big-coin pickup animates
 * every filled slot out of six, each one large only with its own attack-up in battle. Otherwise
 * only the handler's own slot animates, and it is large only for coin types. Awake, Start and
 * Update only forward to PointRemover.
 */
using UnityEngine;

public class Player2Collision : PointRemover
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

            // Slot 1 is the one credited by _RemoveObject, checked for attack-up and animated on
            // ordinary pickups.
            int character_no = 1;	// キャラクター番号.

            // Objects without DropObject, and drops already counted by any player collider, pass
            // through untouched.
            if (dt != null && dt.isPlayerCollisionHit == false)
            {
                    _RemoveObject(other, character_no);
                    // The flag is set after _RemoveObject and before Destroy, whose effect waits
                    // until the end of the frame, so a second trigger in between is refused.
                    dt.isPlayerCollisionHit = true;

                    if (_IsEnableGetBigCoinAnimation(other))
                    {
                        // 全キャラ（スロット）のアニメーションを再生.
                        for (int slot = 0; slot < 6; ++slot)
                        {
                            if (Player.Instance().character[slot] != null)
                            {
                                // Each filled slot's large flag depends on its own attack-up: in
                                // battle, slot 3 with attack-up plays large while slot 1 without
                                // it plays normal.
                                bool attack_up = DataManager.Instance().playerData.IsAttackUp(slot) && DataManager.Instance().questManager.isBattle;
                                Player.Instance().character[slot].PlayGetDropObjectAnim(attack_up);
                            }
                        }
                    }
                    else if (_IsEnableGetObjectAnimation(other) && Player.Instance().character[character_no] != null)
                    {
                        // If slot 1 is empty nothing plays, but the drop has still been counted
                        // and is still destroyed.
                        bool is_large = _IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(character_no) && DataManager.Instance().questManager.isBattle;
                        Player.Instance().character[character_no].PlayGetDropObjectAnim(is_large);
                    }

                    // Every counted drop is destroyed here, whether or not an animation played.
                    Object.Destroy(other.gameObject);
            }
    }
}

public class Player3Collision : PointRemover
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

                // Slot 2 is credited by _RemoveObject and animated for ordinary pickups.
                int character_no = 2;	// キャラクター番号.

                // A drop is handled at most once; a second entry of the same object finds
                // isPlayerCollisionHit already true.
                if (dt != null && dt.isPlayerCollisionHit == false)
                {
                        _RemoveObject(other, character_no);
                        dt.isPlayerCollisionHit = true;

                        if (_IsEnableGetBigCoinAnimation(other))
                        {
		                    // エフェクトは、各キャラ（スロット）のエフェクトを呼び出す
		                    int character_index;
                            // Loops over a fixed six entries of Player.Instance().character,
                            // skipping null slots.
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
                                // Outside battle, is_large stays false even with attack-up active.
                                if (_IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(character_no) && DataManager.Instance().questManager.isBattle)
                                {
                                    is_large = true;
                                }
				                Player.Instance().character[character_no].PlayGetDropObjectAnim(is_large);
                            }
                        }
                
                        // Destroyed last so that the checks above can still query the collider's
                        // object.
                        Object.Destroy(other.gameObject);
                }
        }
}

public class Player4Collision : PointRemover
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

                // Slot 3 is used for crediting and for the ordinary pickup animation.
                int character_no = 3;	// キャラクター番号.

                if (dt != null && dt.isPlayerCollisionHit == false)
                {
                        _RemoveObject(other, character_no);
                        // Marking the drop here keeps a later trigger this frame from calling
                        // _RemoveObject for it again.
                        dt.isPlayerCollisionHit = true;

                        if (_IsEnableGetBigCoinAnimation(other))
                        {
		                    // エフェクトは、各キャラ（スロット）のエフェクトを呼び出す
		                    int character_index;
                            // Big coins animate all filled slots, not only slot 3.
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
                                // Three conditions must all hold for the large animation: a coin
                                // type, attack-up on slot 3 and an active battle.
                                if (_IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(character_no) && DataManager.Instance().questManager.isBattle)
                                {
                                    is_large = true;
                                }
				                Player.Instance().character[character_no].PlayGetDropObjectAnim(is_large);
                            }
                        }
                
                        // The drop leaves the table after crediting, animated or not.
                        Object.Destroy(other.gameObject);
                }
        }
}

public class Player5Collision : PointRemover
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

		// Slot 4 is credited and animated on ordinary pickups.
		int character_no = 4;	// キャラクター番号.

		if (dt != null && dt.isPlayerCollisionHit == false)
		{
                        // _RemoveObject receives the collider and slot before any flag or
                        // animation work.
                        _RemoveObject(other, character_no);
          
                        dt.isPlayerCollisionHit = true;

			if (_IsEnableGetBigCoinAnimation(other))
			{
				// エフェクトは、各キャラ（スロット）のエフェクトを呼び出す
				int character_index;
				// The big-coin branch ignores character_no and uses each slot's own attack-up
				// state.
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
				// When _IsEnableGetObjectAnimation is true but slot 4 is empty, no animation
				// plays.
				if (Player.Instance().character[character_no] != null)
				{
					bool is_large = false;
					if (_IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(character_no) && DataManager.Instance().questManager.isBattle)
					{
						is_large = true;
					}
					Player.Instance().character[character_no].PlayGetDropObjectAnim(is_large);
				}
			}

			// Destruction is deferred to the end of the frame, which is why the flag above is
			// still needed.
			Object.Destroy(other.gameObject);
		}
	}
}
