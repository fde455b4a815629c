/*
 * A bubble drawn as a filled circle labelled T+15 that, when hit, adds 15 seconds to the time
 * left.
 */
using System;
using System.Drawing;

namespace Gapple.Bubbles
{
    class TimePlus : Bubble
    {
        protected Bitmap image;
        public TimePlus(Size areaSize)
            : base(areaSize)
        {
        }
        override public void Draw(Graphics canvas)
        {
            canvas.FillEllipse(brush, (int)Math.Round(Position.X - Radius), (int)Math.Round(Position.Y - Radius), Radius * 2, Radius * 2);
            canvas.DrawString("T+15", myFont, myTextBrush, (float)(Position.X - Radius), (float)(Position.Y - Radius));
        }
        override public void Apply(Game game)
        {
            // TotalTime grows as well, so the final score counts the lengthened game.
            game.TTL += 15;
            game.TotalTime += 15;
        }
    }
}
