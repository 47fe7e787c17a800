using UnityEngine;
using System.Collections;
using System.IO;
using System;

/// <summary>
/// Downloads two share images at start, posts a tweet with one of them, and awards tokens for
/// sharing.
/// </summary>
public class Twitter : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public string key;
		public string secret;
	}
	
	public Twitter.Config twitterConfig;
	
	private byte[] iconImg;
	private WWW iconImgWWW;
	private byte[] puzzleImg;
	private WWW puzzleImgWWW;
	private byte[] tweetImage;
	private Coroutine tweetWaiting;

	
	/// <summary>
	/// Holds the most recently awakened instance; it is not cleared when the component is
	/// destroyed.
	/// </summary>
	private static Twitter m_component = null;
	public static Twitter comp {get{ return m_component;}}
	
	/// <summary>
	/// Handlers are added on enable and removed on disable, so a disabled component receives no
	/// Twitter events.
	/// </summary>
	private void OnEnable()
	{
		Prime31.TwitterManager.loginSucceededEvent += loginDidSucceedEvent;
		Prime31.TwitterManager.loginFailedEvent += loginDidFailEvent;
		Prime31.TwitterManager.requestDidFinishEvent += requestSucceededEvent;
		Prime31.TwitterManager.requestDidFailEvent += requestFailedEvent;
	}
	
	
	private void OnDisable()
	{
		// Remove all event handlers
		Prime31.TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
		Prime31.TwitterManager.loginFailedEvent -= loginDidFailEvent;
		Prime31.TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
		Prime31.TwitterManager.requestDidFailEvent -= requestFailedEvent;
	}
	
	
	
	void Awake()
	{
		m_component = this;
	}
	
	void Start ()
	{
		// Twitter key and secret need to be set in the inspector for the TwitterManager


		Prime31.TwitterAndroid.init(twitterConfig.key, twitterConfig.secret, "twitterplugin");

		string currLanguage = Example.systemLanguage;
			
		// Nothing sets this to true, so the default images are always requested.
		bool okLang = false;

		// default is english
		if(!okLang)
		{
			// LOAD IMAGE FOR TWITTER, IF THE ICON CHANGES THIS IMAGE WILL NEED TO BE REPLACED!
			StartCoroutine(getIconBytes("https://images.example/socialimages/QuestCompleted.png"));

			StartCoroutine(getPuzzleImageBytes("https://images.example/socialimages/PuzzleCompleted.png"));
		}
	}
	
	public IEnumerator getIconBytes(string path)
	{	
		iconImgWWW = new WWW(path);
		yield return iconImgWWW;
		iconImg = iconImgWWW.bytes;
		
		//Store Image locally
		Debug.Log("AW OUT getIconBytes" + iconImgWWW.error + "  " + Application.persistentDataPath);

		// The bytes are kept in memory either way; the file is written only when the download
		// reported no error.
		if(String.IsNullOrEmpty(iconImgWWW.error))
		{
			File.WriteAllBytes(Application.persistentDataPath + "/iconImage.png", iconImg);
		}
	}
	
	public IEnumerator getPuzzleImageBytes(string path)
	{	
		puzzleImgWWW = new WWW(path);
		yield return puzzleImgWWW;
		puzzleImg = puzzleImgWWW.bytes;
		
		//Store Image locally
		if(String.IsNullOrEmpty(puzzleImgWWW.error))
		{
			File.WriteAllBytes(Application.persistentDataPath + "/puzzleImage.png", puzzleImg);
		}
	}

	
	public void PostTweet(string tweet)
	{
		// Tokens and the counter update happen before login or posting, whatever the outcome of
		// either.
		doTweetSuccessStuff();

		string tweetImageFile;
		// Type 0 uses the puzzle image; any other value uses the quest icon.
		if(Popup.comp.facebookposttype == 0) // completed whole puzzle
		{
			tweetImage = puzzleImg;
			tweetImageFile = Application.persistentDataPath + "/puzzleImage.png";
		}
		else // completed quest item
		{
			tweetImage = iconImg;
			tweetImageFile = Application.persistentDataPath + "/iconImage.png";
		}

		if(Prime31.TwitterAndroid.isLoggedIn())
		{
			Prime31.TwitterAndroid.postStatusUpdate(tweet, tweetImage);
		}
		else // TWEETS WILL BE IGNORED IF NOT LOGGED IN
		{
			Prime31.TwitterAndroid.showLoginDialog(false); //PUT USER INTO LOGIN PROCESS
			// Polls once per frame until logged in, then posts the image captured at this call. A
			// share made while an earlier one still waits replaces it, so one tweet is posted.
			if(tweetWaiting != null) StopCoroutine(tweetWaiting);
			tweetWaiting = StartCoroutine(tweetWhenLoggedIn(tweet, tweetImage));
		}
	}
	IEnumerator tweetWhenLoggedIn(string tweet, byte[] tweetImg)
	{
		while(!Prime31.TwitterAndroid.isLoggedIn())
			yield return null;
		
		Prime31.TwitterAndroid.postStatusUpdate(tweet, tweetImg); //IF THEY HAD A PICTURE PLEASE POST IT
		yield return null;
	}
	
	void loginDidSucceedEvent( string username )
	{
	}
	
	void loginDidSucceedEvent()
	{
	}
	
	
	void loginDidFailEvent( string error )
	{
	}
	
	
	void twitterInitializedEvent()
	{
	}
	
	
	void requestSucceededEvent( object response )
	{
	}

	void requestSucceededEvent()
	{
	}
	
	
	
	private void doTweetSuccessStuff(){ 

		// Award the Gems only on the first day to the first quest!
		if(Popup.comp.facebookposttype == 0) // Overview of Puzzle
		{
			// With NumTweetsForFreeToken = 3 the count runs 0 (award) → 1, 2, 3, then 4 > 3 resets
			// it to 0, so awards fall on tweets 1, 5, 9.
			if(PlayerProgress.GetNumTwitterTweets() == 0) // first time a user has shared!
			{
				PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForTweet"));
				PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets()+1);
			}
			else // they have tweeted before, up their tally but do not give more tokens
			{
				PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets()+1);
				
				//Every X times user shares puzzle success, reset counter so they get another set of free tokens
				int numPForTake = PlayerProgress.GetNumTwitterTweets();
				int c = Dravevia.ConfigHandler.GetInt("NumTweetsForFreeToken");
				if(numPForTake > c)
				{
					PlayerProgress.SetNumTwitterTweets(0);
				}
			}
		}
		// Quest shares award tokens every time, with no counter.
		if(Popup.comp.facebookposttype == 1) // QUEST item
		{
			PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForQuestTweet"));
		}

		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWEETED_TO_TWITTER);	
	}
	

	
	public void requestFailedEvent( string error )
	{
	}
}
