/*
 * Fetches pending rewards for this device from a web service and claims them one at a time. Steps
 * are routed through FAAListener messages sent with BroadcastMessage. Starting a retrieval
 * requests retrieveURL with the device ID, and the JSON reply fills rewardsToBeProcessed.
 * processRewards then sends the first reward to awardURL, removes it and raises onRewardGiven.
 * Each successful award broadcasts processRewards again, draining the list one entry per round
 * trip.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;
using System;
using Toolbox;

public class FAARewards : MonoBehaviour
{
    static FAARewards   m_component         = null;


    #region public Methods

    public static FAARewards comp   {   get { return m_component; }    }

    #endregion


	#region FAA
	public string retrieveURL;
	public string awardURL;
	
	public enum FAARewardsMessage : int
	{
		None = 0,
		startRewardRetrieveByMacAddress = 1,
		getRewardsForNextMacAddress = 2,
		processRewards = 3,
		GenericError = 4
	}
	/// <summary>
	/// Static and overwritten before each request, so PostToURLNoEncryption starts whichever
	/// handler was set last.
	/// </summary>
	public static rewardsRequestHandler _requestHandler;

	/// <summary>
	/// processRewards sets this just for the onRewardGiven call and resets it to 0 afterwards.
	/// </summary>
	public static int numRewards = 0;
	
	public static List<object> rewardsToBeProcessed = new List<object>();
	public static event Action onRewardGiven = delegate{};
	private void Start(){
		m_component = this;
	}
	/// <summary>
	/// Receives BroadcastMessage calls by name, including the one AndroidFAA sends after a reward
	/// ad; None and GenericError do nothing.
	/// </summary>
	private void FAAListener(FAARewardsMessage mess){
		switch(mess){
			case FAARewardsMessage.startRewardRetrieveByMacAddress:
				PostGetRewards();
				break;
			case FAARewardsMessage.getRewardsForNextMacAddress:
				PostGetRewardsByNextMacAddress();
				break;
			case FAARewardsMessage.processRewards:
				processRewards();
				break;
		}
	}
	
	public void processRewards() {
		numRewards = 0;
		if(rewardsToBeProcessed.Count > 0){
			Dictionary<string, object> rewardDictionary = new Dictionary<string, object>();
			// Expects each entry to be a dictionary with fguid and rewardquantity. The reward is
			// removed from the list before the award response arrives.
			rewardDictionary = (Dictionary<string, object>)rewardsToBeProcessed[0];

			string deviceID = DeviceID.GetID();
			PostAwardReward(deviceID, rewardDictionary["fguid"].ToString(), Convert.ToInt32(rewardDictionary["rewardquantity"]));
			rewardsToBeProcessed.RemoveAt(0);
			numRewards = Convert.ToInt32(rewardDictionary["rewardquantity"]);
			onRewardGiven();
			numRewards = 0;
		}
	}

	public void PostGetRewards() {
		string deviceID = DeviceID.GetID();
		string URL = retrieveURL+"?udid="+deviceID;
		_requestHandler = new rewardsRequestHandler(WaitForRequest_PostGetRewards);
		PostToURLNoEncryption(URL);
	}
	
	public void PostGetRewardsByFirstMacAddress(){
		string macAddress = DeviceID.GetActiveMACAddresses();
		if(DeviceID.MacAddresses.Count > 0){
			string URL = retrieveURL+"?udid="+macAddress;
			_requestHandler = new rewardsRequestHandler(WaitForRequest_PostGetRewards);
			PostToURLNoEncryption(URL);
		}
	}
	
	public void PostGetRewardsByNextMacAddress(){
		string macAddress = DeviceID.GetNextMacAddress();
		// An empty address means there is nothing more to try, so no request is made.
		if (macAddress.Length > 0)
        {
			string URL = retrieveURL+"?udid="+macAddress;
			_requestHandler = new rewardsRequestHandler(WaitForRequest_PostGetRewards);
			PostToURLNoEncryption(URL);
		}
	}
	
	/// <summary>
	/// Failed requests are ignored and leave rewardsToBeProcessed unchanged.
	/// </summary>
	private IEnumerator WaitForRequest_PostGetRewards(WWW www){
		yield return www;
		// check for errors
		if (www.error == null)
		{
			extractRewards(www.text);
		} 
	}
	
	public void PostAwardReward(string udid, string fguid, int quantity){
		string URL = awardURL+"?udid="+udid+"&fguid="+fguid+"&rewardquantity="+quantity.ToString();
		_requestHandler = new rewardsRequestHandler(WaitForRequest_PostAwardReward);
		PostToURLNoEncryption(URL);
	}

    #region Webservice Calls
	private IEnumerator WaitForRequest_PostAwardReward(WWW www){
		yield return www;
		// check for errors
		if (www.error == null)
		{
			// The next queued reward is processed only after this award succeeds; a failed award
			// stops the chain.
			BroadcastMessage("FAAListener", FAARewardsMessage.processRewards);
		} 
	}

	private void PostToURLNoEncryption(string URL){
		WWW www = new WWW(URL);
		StartCoroutine(_requestHandler(www));
	}

    #endregion

    #region Reward Processors
	/// <summary>
	/// Replaces the queue with the reply's Rewards list rather than appending to it, and starts
	/// processing only when that list is non-empty.
	/// </summary>
	private void extractRewards(string json)
	{
		Dictionary<string, object> response = new Dictionary<string, object>();
		response = JsonExtensions.dictionaryFromJson(json);
		List<object> rewards = new List<object>();
		rewards = (List<object>)response["Rewards"];
		rewardsToBeProcessed.Clear();
		foreach(var i in rewards){
			rewardsToBeProcessed.Add(i);
		}
		if(rewards.Count > 0){
			BroadcastMessage("FAAListener", FAARewardsMessage.processRewards);
		}
	}
	
	public void checkForUnclaimedRewards(){
		BroadcastMessage("FAAListener", FAARewardsMessage.startRewardRetrieveByMacAddress);
	}

	#endregion

    #endregion
}
