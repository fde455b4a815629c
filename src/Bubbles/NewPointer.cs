/*
 * A red bubble labelled L+1. Applying it gives the game one more life.
 */
using System;
using System.Drawing;

namespace Gapple.Bubbles
{
    class NewPointer : Bubble
    {
        public NewPointer(Size areaSize)
            : base(areaSize)
        {
            brush = new SolidBrush(Color.Red);
        }
        override public void Draw(Graphics canvas)
        {
            // Position is the centre: the box is 2·Radius square and starts one radius up and
            // left, and the label sits at its top-left corner.
            canvas.FillEllipse(brush, (int)Math.Round(Position.X - Radius), (int)Math.Round(Position.Y - Radius), Radius * 2, Radius * 2);
            canvas.DrawString("L+1", myFont, myTextBrush, (float)(Position.X - Radius), (float)(Position.Y - Radius));
        }
        override public void Apply(Game game)
        {
            game.Live++;
        }
    }
}
