/*
 * Orders score entries by points plus 30 percent of time, highest first, since the second entry is
 * compared against the first.
 */
using System;
using System.Collections;

namespace Gapple
{
	class ScoreListComparer : IComparer 
	{
		public ScoreListComparer()
		{
		}

		int IComparer.Compare(Object o1, Object o2)
		{
			ScoreListElem s1 = o1 as ScoreListElem;
			ScoreListElem s2 = o2 as ScoreListElem;

			int x = (int)(s1.Time*0.3)  +  s1.Score;

			return (       (int)(s2.Time*0.3)   +  s2.Score     ).CompareTo(x);

		}
	}
}
