/*
 * Abstract base for a social gaming back end. Its public virtual methods return false until a
 * subclass overrides them, while the protected upper-case hooks keep the shared state. Fetches of
 * players, a player photo or scores store the caller's callback in a private field at BEGIN, and
 * call then clear it at END. As a result, a second request of the same kind is refused while one
 * is pending. ON_INITIALISED records the init result and forwards it, and ON_AUTHENTICATED
 * forwards its result, to public callbacks.
 */
using UnityEngine;
using System;
using SocialGaming;

public abstract class SocialGamingSystem : MonoBehaviour
{
	//
	// actions
	// 
	
	private Action<bool, string, ScoreList> _getScoresAction;
	/// <summary>
	/// Each of these holds its callback from BEGIN until END, which calls it and then sets it back
	/// to null.
	/// </summary>
	private Action<bool, string, PlayerList> _getPlayersAction;
	private Action<bool, string, Texture2D> _getPlayerPhotoAction;
	/// <summary>
	/// Set by outside code; ON_INITIALISED and ON_AUTHENTICATED invoke them and skip them when
	/// null.
	/// </summary>
	public Action<bool> onInitialised = null;
	public Action<bool> onAuthenticated = null;
	
	//
	//	public/exposed
	//

	protected string _authenticatedPlayerAlias = string.Empty;
	public virtual string authenticatedPlayerAlias { get { return this._authenticatedPlayerAlias; } }
	
	protected string _authenticatedPlayerId = string.Empty;
	public virtual string authenticatedPlayerId { get { return this._authenticatedPlayerId; } }
	
	private bool _isAsyncOperationInProgress = false;
	/// <summary>
	/// A single flag for all three fetch kinds: every GET_*_BEGIN sets it and every GET_*_END
	/// clears it, whichever kind finishes.
	/// </summary>
	public bool isAsyncOperationInProgress { get { return this._isAsyncOperationInProgress; } }

	public bool isDummy
	{
		get
		{
			// An exact type comparison, so a subclass of DummySocialGaming does not count.
			return this.GetType() == typeof(DummySocialGaming);
		}
	}
	
	public SocialGamingManager.Settings settings
	{
		get;
		set;
	}
	
	private bool _isInitialised;
	public bool isInitialised
	{
		get
		{
			return this._isInitialised;
		}
	}
	
	protected virtual void Awake()
	{
		
	}
	
	public void Init()
	{
		// Reads the settings property, which must be assigned beforehand; the overload it calls is
		// empty here and only does work in subclasses.
		this.Init(this.settings);
	}
	
	public virtual bool IsAvailable()
	{
		return false;
	}

	public virtual bool IsAuthenticated()
	{
		return false;
	}

	public virtual bool EnableAchievementBanner()
	{
		return false;
	}
	
	public virtual bool ShowLeaderboard(string id, LeaderboardTimeScope timeScope)
	{
		return false;
	}

	public virtual bool ShowAchievements()
	{
		return false;
	}
	
	public virtual bool GetPlayers(string[] playerIds, Action<bool, string, PlayerList> action)
	{
		return false;
	}
	
	public virtual bool GetPlayerPhoto(string playerId, Action<bool, string, Texture2D> action)
	{
		return false;
	}
	
	public virtual bool GetScores(string id, LeaderboardTimeScope timeScope, bool friendsOnly, int start, int end, Action<bool, string, ScoreList> action)
	{
		return false;
	}
	
	public virtual bool ReportScore(string id, long score, ulong context)
	{
		return false;
	}
	
	public virtual bool ReportAchievement(string id, float percent)
	{
		return false;
	}
	
	//
	//	internal/overrideable
	//
	
	protected virtual void Init(SocialGamingManager.Settings settings)
	{

	}
	
	protected void INIT(SocialGamingManager.Settings settings)
	{
	}

	protected void ON_INITIALISED(bool result)
	{
		// isInitialised follows the latest reported result, true or false.
		this._isInitialised = result;

		if (null != this.onInitialised)
			this.onInitialised(result);
	}
	
	protected void ON_AUTHENTICATED(bool isAuthenticated)
	{
		if (null != this.onAuthenticated)
			this.onAuthenticated(isAuthenticated);		
	}

	protected void ENABLE_ACHIEVEMENT_BANNER()
	{
	}
	
	protected void SHOW_LEADERBOARD(string id, LeaderboardTimeScope timeScope)
	{
	}

	protected void SHOW_ACHIEVEMENTS()
	{
	}

	protected void REPORT_SCORE(string id, long score, ulong context)
	{
	}
	
	protected void REPORT_ACHIEVEMENT(string id, float percent)
	{
	}
	
	protected bool GET_PLAYERS_BEGIN(string[] ids, Action<bool, string, PlayerList> action)
	{
		this._isAsyncOperationInProgress = true;
		
		// If a callback of this kind is still stored, the new one is dropped and false is
		// returned.
		if (null == this._getPlayersAction)
		{
			this._getPlayersAction = action;
			return true;
		}
		
		return false;
	}
	
	protected void GET_PLAYERS_END(bool success, string s, PlayerList list)
	{
		this._isAsyncOperationInProgress = false;
		
		if (null != this._getPlayersAction)
		{
			// The callback runs before the field is cleared, so a GET_PLAYERS_BEGIN started from
			// inside it still sees the old callback and returns false.
			this._getPlayersAction(success, s, list);
			this._getPlayersAction = null;
		}
	}
	
	protected bool GET_PLAYER_PHOTO_BEGIN(string id, Action<bool, string, Texture2D> action)
	{
		this._isAsyncOperationInProgress = true;
		
		if (null == this._getPlayerPhotoAction)
		{
			this._getPlayerPhotoAction = action;
			return true;
		}
		
		return false;
	}
	
	protected void GET_PLAYER_PHOTO_END(bool success, string s, Texture2D photo)
	{
		this._isAsyncOperationInProgress = false;
		
		if (null != this._getPlayerPhotoAction)
		{
			this._getPlayerPhotoAction(success, s, photo);
			this._getPlayerPhotoAction = null;
		}
	}
	
	protected bool GET_SCORES_BEGIN(string id, LeaderboardTimeScope timeScope, bool friendsOnly, int start, int end, Action<bool, string, ScoreList> action)
	{
		this._isAsyncOperationInProgress = true;
		
		// Same single-pending rule as the players fetch: a stored scores callback makes this
		// return false.
		if (null == this._getScoresAction)
		{
			this._getScoresAction = action;
			return true;
		}
		
		return false;
	}
	
	protected void GET_SCORES_END(bool success, string s, ScoreList list)
	{
		this._isAsyncOperationInProgress = false;
		
		if (null != this._getScoresAction)
		{
			// As with players, a new scores request made inside this callback is refused.
			this._getScoresAction(success, s, list);
			this._getScoresAction = null;
		}
	}
}
