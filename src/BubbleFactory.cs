/*
 * Builds one randomly chosen bubble for a play area of the given size. A single static
 * OneArmedBandit is shared by every call and yields a code from 1 to 6. Create maps that code to
 * one of six Bubble subclasses and builds it with the same areaSize.
 */
using System.Collections;
using System.Drawing;
using Gapple.Bubbles;

using Gapple;

namespace Gapple
{
    class BubbleFactory
    {
        /// <summary>
        /// Built once, when the class is first used. The second array lines up with the six codes
        /// as 40, 20, 18, 8, 7 and 7, which add up to 100.
        /// </summary>
        private static OneArmedBandit bubbleTypeGenerator = new OneArmedBandit(
            new ArrayList( new int[] {1, 2, 3, 4, 5, 6}),
            new int[] {
                        40, // 1 Positive
                        20, // 2 Negative
                        18, // 3 Bomb
                        8, // 4 NewPointer
                        7, // 5 TimePlus,
                        7  // 6 Crazy  
                });
        /* returns a new Bubble, based on the value of the next OneArmedBandit value */
        public static Bubble Create(Size areaSize)
        {
            Bubble bubble;
            switch ((int)BubbleFactory.bubbleTypeGenerator.Rand())
            {
                case 1: // Positive
                    bubble = new Bubbles.Positive(areaSize);
                    break;
                case 2: // Negative
                    bubble = new Gapple.Bubbles.Negative(areaSize);
                    break;
                case 3: // bomb
                    bubble = new Gapple.Bubbles.Bomb(areaSize);
                    break;
                case 4:
                    bubble = new Gapple.Bubbles.NewPointer(areaSize);
                    break;
                case 5:
                    bubble = new Gapple.Bubbles.TimePlus(areaSize);
                    break;
                case 6:
                    bubble = new Gapple.Bubbles.Crazy(areaSize);
                    break;
                // Any code outside 1 to 6 falls back to a Positive bubble, so every call still
                // returns a bubble.
                default:
                    bubble = new Bubbles.Positive(areaSize);
                    break;
            }
            return bubble;
        }
    }
}
