using System;

namespace Gapple
{
	/// <summary>
	/// Saved with GameState in gapple.ini; XmlSerializer writes its public fields.
	/// </summary>
	public class Settings
	{
		/// <summary>
		/// With a 96 dpi display, a full tilt then crosses the 240-pixel screen in about a second.
		/// </summary>
		public Settings()
		{
			this.backgroundImage = "greenBkg";
			this.myArbitraryFeelGoodConstant = 75;
		}

		/// <summary>
		/// Name of the game's background image in Game's resources.
		/// </summary>
		public string backgroundImage;
		/// <summary>
		/// Pointer divides the tilt by this, so a larger value gives a weaker response.
		/// </summary>
		public double myArbitraryFeelGoodConstant;
	}
}
