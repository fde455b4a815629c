/*
 * A black bubble labelled Bomb. When it is applied to a game, that game loses one life; Bubble
 * supplies its position, radius, font and brushes.
 */
using System;
using System.Drawing;

namespace Gapple.Bubbles
{
    class Bomb : Bubble
    {
        public Bomb(Size areaSize)
            : base(areaSize)
        {
            brush = new SolidBrush(Color.Black);
        }
        override public void Draw(Graphics canvas)
        {
            // Position is the centre, so the circle's bounding box starts one radius up and to the
            // left and is two radii wide.
            canvas.FillEllipse(brush, (int)Math.Round(Position.X - Radius), (int)Math.Round(Position.Y - Radius), Radius * 2, Radius * 2);
            canvas.DrawString("Bomb", myFont, myTextBrush, (float)(Position.X - Radius), (float)(Position.Y - Radius));
        }
        override public void Apply(Game game)
        {
            // The game ends on the next second once no lives are left.
            game.Live--;
        }
    }
}
