// Stand-in for the Swarm leaderboard service: it keeps the submitted scores of each board in
// memory and prints a board, best score first, where the service would show it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SwarmLeaderboard
{
	static readonly Dictionary<int, List<int>> boards = new Dictionary<int, List<int>>();

	public static void submitScoreAndShowLeaderboard(int leaderboardId, int score)
	{
		if (!boards.ContainsKey(leaderboardId))
			boards[leaderboardId] = new List<int>();
		boards[leaderboardId].Add(score);
		showLeaderboard(leaderboardId);
	}

	public static void showLeaderboard(int leaderboardId)
	{
		IEnumerable<int> scores = boards.ContainsKey(leaderboardId) ? boards[leaderboardId].OrderByDescending(s => s) : Enumerable.Empty<int>();
		MonoBehaviour.print("leaderboard " + leaderboardId + ": " + string.Join(", ", scores));
	}
}
