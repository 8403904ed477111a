/*
 * The open trunk lid that ends the game: clicking it with an empty hand calls winGame and counts
 * the click as an action, while clicking with an item held does nothing. It has a single texture,
 * used both for pixel collision and for drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace EscapeTheCar
{
	public class TrunkLid : CursorArea
	{
		#region Fields

        public Texture2D graphicMain;
		#endregion

		#region Constructors
		public TrunkLid(Scene scene, int x, int y, int width, int height)
			: base(scene, x, y, width, height)
		{
            graphicMain = EscapeGame.getTexture("Scenes and Items/trunk_open", MainGame.content);
			collisionType = PIXEL;
			pixelCollisionTexture = graphicMain;
		}
        #endregion

		#region Methods
        public override void Tick(GameTime gameTime)
        {
            base.Tick(gameTime);
        }

		public override void cursorActivate()
		{
			//if the cursor is not holding anything, then win the game
			if (EscapeGame.cursor.state == Cursor.NEUTRAL)
			{
				EscapeGame.mainGame.winGame();
				MainGame.actionsTaken++;
			}
		}
		public override void cursorOver()
		{

		}
		public override void cursorOut()
		{

		}
		
		public override void Draw(SpriteBatch spriteBatch)
		{
			// Draws whatever collision texture is set, so changing that field also changes what is
			// shown.
			spriteBatch.Draw(pixelCollisionTexture, hitbox, Color.White);
		}
		#endregion	
	}
}
