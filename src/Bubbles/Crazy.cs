/*
 * A red bubble of radius 20, drawn from a shared bitmap with blue keyed out. When hit, it replaces
 * the game's pointer with a fresh one and switches that new pointer into madness mode.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Gapple.Bubbles
{
    class Crazy : Bubble
    {
        /// <summary>
        /// Shared by every Crazy bubble and created on first construction.
        /// </summary>
        private static ImageAttributes transparentBlue;

        public Crazy(Size areaSize)
            : base(areaSize)
        {
            brush = new SolidBrush(Color.Red);
            Radius = 20;
            if (transparentBlue == null) {
                transparentBlue = new ImageAttributes();
                transparentBlue.SetColorKey(Color.Blue, Color.Blue);
            }
        }

        override public void Draw(Graphics canvas)
        {
            // The bitmap's top-left corner sits at Position minus Radius, and the bitmap is drawn
            // at its own size. It covers the bubble's circle only when it is 40 pixels wide and
            // high.
            canvas.DrawImage(image, new System.Drawing.Rectangle((int)Math.Round(Position.X - Radius), (int)Math.Round(Position.Y - Radius), image.Width, image.Height),
                0, 0, image.Width, image.Height, GraphicsUnit.Pixel, transparentBlue);
        }

        override public void Apply(Game game)
        {
            // ResetPointer must come first because it swaps in a new Pointer, so madness set
            // before it would be lost with the old one.
            game.ResetPointer();
            game.MadPointer(true);
        }
        /// <summary>
        /// Loaded once from Game's resources. The as cast leaves it null if the entry is not a
        /// Bitmap.
        /// </summary>
        private static Bitmap image = new System.Resources.ResourceManager(typeof(Game)).GetObject("crazyBall") as Bitmap;
    }
}
