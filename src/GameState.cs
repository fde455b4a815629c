/*
 * Settings and score list saved together as XML; one constructor reuses a game's objects, the
 * other makes defaults for a fresh file.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Gapple
{
	[Serializable]
	public class GameState
	{
		public GameState(Game game)
		{
			this.Settings  =  game.Settings ;
			this.ScoresList = game.ScoresList;
		}

		public GameState()
		{
			this.Settings = new Settings();
			this.ScoresList = new ArrayList();
		}

		public Settings Settings ;
		public ArrayList ScoresList ;
	}
}
