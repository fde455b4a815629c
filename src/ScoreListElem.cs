/*
 * A score entry. Count adds 30 percent of the time beyond 60, truncated, to the points, so 50
 * points in 100 gives 62, and times under 60 subtract.
 */
using System;

namespace Gapple
{
	public class ScoreListElem
	{
		public ScoreListElem(int score, int totalTime)
		{
			this.Score = score;
			this.Time = totalTime;
			lastScore = true;
		}

		public ScoreListElem()
		{
			this.Score = 0;
			this.Time = 0;
			lastScore = false;
		}

		public int Count()
		{
			return Count(this.Score, this.Time);
		}

		public static int Count(int score, int totalTime)
		{
			return (int)((totalTime - 60) * 0.3) + score;
		}

		public int Score ;
		public int Time;
		public Boolean lastScore;
	}
}
