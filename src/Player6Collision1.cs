/*
 * Handles the trigger for character slot 5: the first time a drop object enters, it goes to the
 * inherited _RemoveObject, gets flagged so later contacts are ignored, plays a pickup animation,
 * and is destroyed. Objects that lack a DropObject component, or are already flagged, are left
 * alone and not destroyed here.
 */
using UnityEngine;

public class Player6Collision1 : PointRemover
{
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

    void OnTriggerEnter(Collider other)
    {
        // ドロップアイテムは再取得判定
        GameObject dropObjectBase = other.gameObject;
        DropObject dropObject = dropObjectBase.GetComponent<DropObject>();
        // This fixed slot is used both for _RemoveObject and for the single-character animation.
        // It is the last of the six slots the loop below visits.
        int characterIndex = 5;
        if (dropObject != null)
        {
            if (!dropObject.isPlayerCollisionHit)
            {
                // ポイント処理
                _RemoveObject(other, characterIndex);
                // The flag is set before Destroy because Unity removes the object only at the end
                // of the frame. Another trigger entry in the same frame therefore still sees the
                // flag and skips the object.
                dropObject.isPlayerCollisionHit = true;
                // 全員に光のアニメーション追加
                if (_IsEnableGetBigCoinAnimation(other))
                {
                    // Big-coin pickups animate every non-null slot from 0 to 5. Each slot gets the
                    // attack-up variant only if it has attack up while a battle is running.
                    for (int i = 0; i < 6; ++i)
                    {
                        if (Player.Instance().character[i] != null)
                        {
                            if (DataManager.Instance().playerData.IsAttackUp(i) && DataManager.Instance().questManager.isBattle)
                            {
                                Player.Instance().character[i].PlayGetDropObjectAnim(true);
                            }
                            else
                            {
                                Player.Instance().character[i].PlayGetDropObjectAnim(false);
                            }
                        }
                    }
                }
                else if (_IsEnableGetObjectAnimation(other))
                {
                    // 当たったアイテムごとにコインを出して消す
                    if (Player.Instance().character[characterIndex] != null)
                    {
                        bool isEnableAttackUp = false;
                        // The attack-up variant needs all three conditions: a coin-type item,
                        // attack up on slot 5, and an active battle.
                        if (_IsGetCoinType(other) && DataManager.Instance().playerData.IsAttackUp(characterIndex) && DataManager.Instance().questManager.isBattle)
                        {
                            isEnableAttackUp = true;
                        }
                        Player.Instance().character[characterIndex].PlayGetDropObjectAnim(isEnableAttackUp);
                    }
                }
                Destroy(other.gameObject);
            }
        }
    }
}
