/*
 * Keeps one process-wide static dictionary from int keys to strings.
 */
using System.Collections.Generic;

public static class CompetitionRank {

	public static Dictionary<int, string> RankList = new Dictionary<int, string>();
	
}
