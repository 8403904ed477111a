/*
 * Holds the player's settings and records, with defaults for a first run.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;

namespace EscapeTheCar
{
	public class SaveFile
	{
		#region Fields
		public bool playTickSfx;
		public int screenSizeIndex;
		public int bestTime;
		public string bestTimeDisplay;
		public List<int> medalsCollected;
		#endregion

		public SaveFile()
		{
			playTickSfx = true;
			// int.MaxValue stands for no best time yet, so any finished time is lower.
			bestTime = int.MaxValue;
			bestTimeDisplay = "";
			this.screenSizeIndex = EscapeGame.PERCENT_90;
			medalsCollected = new List<int>();
		}
	}
}
