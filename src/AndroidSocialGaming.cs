using UnityEngine;

/// <summary>
/// Android achievements over Unity's social API: Init signs the local user in, and reports and the
/// achievements view go to the platform only while that user is signed in.
/// </summary>
public class AndroidSocialGaming : SocialGamingSystem
{
	protected override void Init(SocialGamingManager.Settings settings)
	{
		this.INIT(settings);
		Social.localUser.Authenticate((success) => {
			this.ON_INITIALISED(success);
			this.ON_AUTHENTICATED(success);
		});
	}

	public override bool IsAvailable()
	{
		return this.isInitialised;
	}

	public override bool IsAuthenticated()
	{
		return Social.localUser.authenticated;
	}

	public override bool ReportAchievement(string id, float percent)
	{
		if (this.IsAuthenticated())
		{
			this.REPORT_ACHIEVEMENT(id, percent);
			Social.ReportProgress(id, percent, null);
			return true;
		}
		return false;
	}

	public override bool ShowAchievements()
	{
		if (this.IsAuthenticated())
		{
			this.SHOW_ACHIEVEMENTS();
			Social.ShowAchievementsUI();
			return true;
		}
		return false;
	}
}
