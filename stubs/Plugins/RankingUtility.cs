// Stand-in for the game's ranking helper: signs in to the leaderboard service. Not the original code.
public static class RankingUtility
{
	public static void Auth()
	{
		GameCenterManagerCustom.instance.Connect();
	}
}
