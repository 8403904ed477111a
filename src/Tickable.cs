/*
 * Contract for anything updated through Tick, with flags for being active and pausable.
 */
using Microsoft.Xna.Framework;

namespace EscapeTheCar
{
	public interface Tickable
	{
		bool active { get; set; }
		bool canBePaused { get; set; }
		void Tick(GameTime gameTime);
	}
}
