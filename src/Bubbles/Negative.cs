using System;
using System.Drawing;

namespace Gapple.Bubbles
{
    class Negative : Bubble
    {
        public Negative(Size areaSize)
            : base(areaSize)
        {
            brush = new SolidBrush(Color.Brown);
        }
        override public void Draw(Graphics canvas)
        {
            int timeLeft = GetRestOfTime();
            canvas.FillEllipse(brush, (int)Math.Round(Position.X - Radius), (int)Math.Round(Position.Y - Radius), Radius * 2, Radius * 2);
            // As on Positive, no label once less than one second remains.
            if (timeLeft > 0)
            {
                canvas.DrawString("-" + timeLeft.ToString(), myFont, myTextBrush, (float)(Position.X - Radius), (float)(Position.Y - Radius));
            }
        }
        /// <summary>
        /// Takes the same whole seconds that the label shows.
        /// </summary>
        override public void Apply(Game game)
        {
            game.Score -= GetRestOfTime();
        }
    }
}
