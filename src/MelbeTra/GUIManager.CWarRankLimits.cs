using UnityEngine;
using LanvoTra;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// This is the maximum number of entries shown in the ranking display.
		/// </summary>
		const int Max_CWarRankDisplayCount = 50;
		/// <summary>
		/// This is the minimum number of battles before a win rate is shown.
		/// </summary>
		const int Min_CWarWinRateBattleCount = 10;

	}

} // End of namespace MelbeTra
