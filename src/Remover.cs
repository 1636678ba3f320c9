/*
 * Acts as a trigger volume that deletes every collider entering it, after working out from the
 * object's name which drop type it was. Plain coins count one side-dropped coin in the quest, and
 * skull coins and bombs first clear their pending blast count in the owning boss's data, then the
 * object is destroyed.
 */
using UnityEngine;

public class Remover : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnTriggerEnter( Collider other )
	{
		//どのドロップなのか調べる
		DropObjectData.EDropType no = DropObjectData.EDropType.eDROP_TYPE_NONE;
		// Only the first 48 names are compared; an unmatched name leaves the type at
		// eDROP_TYPE_NONE, so no case runs but the object is still destroyed.
		for( int i=0; i < 48; i++ )
		{
			if( other.name == DropObjectData.OBJECT_NAME[i] )
			{
				no = (DropObjectData.EDropType)i;
				break;
			}
		}

		//除去で敵にダメージ入れなきゃいけないのは骸コインとボムだけと判断して
		switch( no )
		{
			case DropObjectData.EDropType.eDROP_TYPE_COIN:		    DataManager.Instance().questManager.AddDropCoinSide(1); break;

			// Both skull variants go through _RemoveSkull, and both bomb variants go through
			// _RemoveBomb.
			case DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL:		//ビッグ骸コインと
			case DropObjectData.EDropType.eDROP_TYPE_SKULL:		    _RemoveSkull(other); break;	            //骸コイン

			case DropObjectData.EDropType.eDROP_TYPE_BOMB:			//ボム
			case DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB:		_RemoveBomb(other); break;	            //ビッグボム
		}

		//あとは登録を解除してこのオブジェクトも消す
		Destroy(other.gameObject);
	}

	protected void _RemoveSkull( Collider colli)   //骸コイン
	{
		SkullCoin skull = colli.GetComponent<SkullCoin>( );

		DataManager.Instance().bossDataManager.bossDataList[ skull.controllerID ].ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_COIN ,skull.dropNo );
	}

	protected void _RemoveBomb( Collider colli )    //ボム
	{
		SkullBomb bomb = colli.GetComponent<SkullBomb>( );

		DataManager.Instance().bossDataManager.bossDataList[ bomb.controllerID ].ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BOMB ,bomb.dropNo );
	}

	protected void _RemoveBigBomb( Collider colli )    //ビッグボム
	{
		SkullBomb bomb = colli.GetComponent<SkullBomb>();

		DataManager.Instance().bossDataManager.bossDataList[bomb.controllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_BIG_BOMB, bomb.dropNo);		
	}

	protected void _RemoveBigSkull(Collider colli)    //ビッグ骸コイン
	{
		SkullCoin skull = colli.GetComponent<SkullCoin>();

		DataManager.Instance().bossDataManager.bossDataList[skull.controllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_BIG_SKULL, skull.dropNo);
	}
}
