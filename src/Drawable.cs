/*
 * Contract for anything with a visibility flag that draws through a SpriteBatch.
 */
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
	public interface Drawable
	{
		bool needsDrawn { get; set; }
		bool visible { get; set; }
		void Draw(SpriteBatch spriteBatch);
	}
}
