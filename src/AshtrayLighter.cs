/*
 * A toggling lid on the car's view: clicking it swaps between an open and a closed texture, and
 * only while it is open does the item pickup inside get ticked and drawn. The texture that is
 * drawn is also set as the pixel-collision texture, so hit testing follows the visible lid. The
 * whole tick, lid included, is skipped while the cursor holds an item.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
	public class AshtrayLighter : CursorArea
	{
		#region Fields
		public Texture2D graphicOpen;
		public Texture2D graphicClosed;

		public ItemPickupArea keyPickup;
		#endregion

		#region Constructors

		public AshtrayLighter(Scene scene, int x, int y, int width, int height)
			: this(scene, x, y, width, height, "lighter", Item.SMALL_KEY, "key_pickup")
		{
		}

		//a lid opened by hand with one item inside: graphicName_open and graphicName_closed over the view
		protected AshtrayLighter(Scene scene, int x, int y, int width, int height, string graphicName, Item item, string pickupName)
			: base(scene, x, y, width, height)
		{
            graphicOpen = EscapeGame.getTexture("Scenes and Items/" + graphicName + "_open", MainGame.content);
            graphicClosed = EscapeGame.getTexture("Scenes and Items/" + graphicName + "_closed", MainGame.content);
			// The pickup spans the whole scene from the origin, so its texture is laid out in
			// scene coordinates rather than relative to the lid.
			keyPickup = new ItemPickupArea(scene, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, item, EscapeGame.getTexture("Scenes and Items/" + pickupName, MainGame.content));
			keyPickup.setPixelCollision();
			collisionType = PIXEL;
			
			// Starting closed sets both the state and the collision texture before the first tick.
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
			//only tick if the cursor is empty handed
			if (EscapeGame.cursor.state != Cursor.NEUTRAL) return;
			if (state == OPEN)
				keyPickup.Tick(gameTime);
			base.Tick(gameTime);
		}
		#endregion

		#region Cursor Methods
		public override void cursorActivate()
		{
			// Counted before the toggle, so every click is one action whether it opens or closes.
			MainGame.actionsTaken++;
			if (state == OPEN)
				close();
			else
				open();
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
            // The pickup is drawn first so the lid graphic lands on top of it.
            if (state == OPEN)
                keyPickup.Draw(spriteBatch);
            spriteBatch.Draw(state == OPEN ? graphicOpen : graphicClosed, hitbox, Color.White);
		}
		#endregion
	}
}
