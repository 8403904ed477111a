/*
 * A ceiling panel that only reacts to the knife: using the knife on the closed panel consumes it,
 * adds the wire guide to the inventory and opens the panel for good, since nothing here closes it
 * again. With an empty hand it shows a hint, or a notice once the guide is gone; holding any other
 * item does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
	public class Ceiling : CursorArea
	{
		#region Fields
		public Texture2D graphicClosed;
		public Texture2D graphicOpen;
		#endregion

		#region Constructors
		public Ceiling(Scene scene, int x, int y, int width, int height)
			: base(scene, x, y, width, height)
		{
            graphicClosed = EscapeGame.getTexture("Scenes and Items/ceiling_closed", MainGame.content);
            graphicOpen = EscapeGame.getTexture("Scenes and Items/ceiling_open", MainGame.content);
			// Collision uses the same texture that Draw shows, switched by open and close.
			collisionType = PIXEL;
			close();
		}
		public void open()
		{
			state = OPEN;
			pixelCollisionTexture = graphicOpen;
		}
		public void close()
		{
			state = CLOSED;
			pixelCollisionTexture = graphicClosed;
		}
		#endregion

		#region Tickable interface
		public override void Tick(GameTime gameTime)
		{
			base.Tick(gameTime);
		}
		#endregion

		#region Cursor Methods
		public override void cursorActivate()
		{
			if (state == CLOSED)
			{
				if (EscapeGame.cursor.attachedItem == Item.KNIFE)
				{
					MainGame.sfxRip.Play();
					// Consumes the knife; together with open() below, this trade can only happen
					// once.
					EscapeGame.cursor.removeItem();
					MainGame.inventory.addItem(Item.WIRE_GUIDE);
					MainGame.showMessage("Added '" + Item.WIRE_GUIDE.name + "' to Inventory", true);
					open();
				}
				else if (EscapeGame.cursor.state == Cursor.NEUTRAL)
				{
					MainGame.showMessage("Something appears to be in the ceiling", true);
				}
				
			}
			else
			{
				if (EscapeGame.cursor.state == Cursor.NEUTRAL)
				{
					MainGame.showMessage("The guide has already been removed", true);
				}
			}
		}
		public override void cursorOver()
		{

		}
		public override void cursorOut()
		{

		}
		#endregion	

		#region Drawable interface
		public override void Draw(SpriteBatch spriteBatch)
		{
            spriteBatch.Draw(state == OPEN ? graphicOpen : graphicClosed, hitbox, Color.White);
		}
		#endregion
	}
}
