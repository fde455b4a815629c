/*
 * Weighted random pick: Chances[i] is the weight of SetOfValues[i], and Rand walks running sums of
 * the weights. With chances {1, 3}, a draw of 0 picks index 0 and draws of 1 to 3 pick index 1.
 */
using System;
using System.Collections;

namespace Gapple
{
	public class OneArmedBandit
	{
		public ArrayList SetOfValues;
		public Int32[] Chances;
		public Object lastValue;
		public int lastIndex;

		public OneArmedBandit(ArrayList setOfValues, Int32[] chances)
		{
			this.SetOfValues = setOfValues;
			this.Chances = chances;
			this.totalRange = 0;
			foreach (Int32 i in chances)
				totalRange += i;
		}

		public Object Rand()
		{
			int rand = generator.Next(0, totalRange);
			int adder = 0;
			int index = 0;
			foreach(int i in Chances)
			{
				adder += i;
				if (rand < adder)
				{
					lastIndex = index;
					lastValue = SetOfValues[index];
					return SetOfValues[index];
				}
				index++;
			}
			// Reached, for example, when all weights are zero.
			return null;
		}

		private int totalRange;
		private static Random generator = new Random();
	}
}
