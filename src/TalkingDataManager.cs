/*
 * Gives the game one component for TalkingData analytics calls, reached through Get. Start
 * initializes game analytics with the GA app ID and a channel name, then activates campaign
 * tracking with the CPA key. OnLogin must run before OnLevelUp has any effect, because OnLogin
 * creates the account that level changes are applied to. The remaining methods forward mission,
 * charge and item events, converting integer amounts to double.
 */
#define debug
using UnityEngine;
using System;



public class TalkingDataManager : MonoBehaviour {

	private const string coinSagaTalkingDataGAAppId = "YOUR_TALKINGDATA_GA_APP_ID";
	private const string coinSagaTalkingDataCPAAppId = "YOUR_TALKINGDATA_CPA_APP_ID";

	public TalkingDataManager(){
	}
	
	private static TalkingDataManager _tdmgr = null;
	
	public static TalkingDataManager Get
	{
		get 
		{
			// Builds a new object only when no instance is cached and no object named
			// TalkingDataManager exists. If such an object does exist, the value cached by its
			// Awake is returned. The scene must contain a resident_object to parent it under.
			if ( !_tdmgr && !GameObject.Find("TalkingDataManager") )
			{
				GameObject obj = new GameObject();
				obj.name = "TalkingDataManager";
				obj.AddComponent<TalkingDataManager>();
				
				GameObject parent = GameObject.Find("resident_object");
				
				obj.transform.parent = parent.transform;
				_tdmgr = obj.GetComponent<TalkingDataManager>();
			}
			return _tdmgr;
		}
	}
	
	void Awake(){
		_tdmgr = this;
	}

	// Use this for initialization
	void Start () { 
		TalkingDataGA.OnStart(coinSagaTalkingDataGAAppId, "DownJoy");
		TalkingDataCampaign.TDCPAActiviatedWithAppKey(coinSagaTalkingDataCPAAppId);
	}

	public void EndTalkingDataGA(){
		TalkingDataGA.OnEnd();
	}

	private TDGAAccount account;
	private TDGAAccount tdac;
	public void OnLevelUp(int level){
		if(tdac != null){
			tdac.SetLevel(level);
		}
	}


	public void OnLogin (string id) {
		tdac = TDGAAccount.SetAccount(id);
		// The account starts at the level currently stored in the player data.
		int level=DataManager.Instance ().playerData.level;
		tdac.SetLevel(level);
	}

	public void OnBeginTDGAMission(string mission)
	{
		TDGAMission.OnBegin(mission);
	}
	
	public void OnCompleteTDGAMission(string mission)
	{
		TDGAMission.OnCompleted(mission);
	}

	public void OnFailTDGAMission(string mission, string reason)
	{

		TDGAMission.OnFailed(mission, reason);
	}

	public void OnBuyMstone(string orderId, string goodsId, int RMBCost, int goodsCost){
		// The goods ID gets an MStone_ prefix, and the currency and payment channel are fixed.
		TDGAVirtualCurrency.OnChargeRequest(orderId, "MStone_"+goodsId, Convert.ToDouble(RMBCost), "CNY", Convert.ToDouble(goodsCost), "AppStore");
	}

	public void OnBuySuccessMstone(string orderId){
		TDGAVirtualCurrency.OnChargeSuccess(orderId);
	}

	public void OnBuyItem(int item, int num, int cost){
		TDGAItem.OnPurchase(item.ToString(), num, Convert.ToDouble(cost));
	}
	
	public void OnUseItem(string item, int num){
		TDGAItem.OnUse(item, num);
	}
	
}
