/*
 * An enum of three time spans, and two classes with no members.
 */
namespace SocialGaming
{
	public enum LeaderboardTimeScope { Today, Week, AllTime }

	public class ScoreList
	{
	}

	public class PlayerList
	{
	}
}
