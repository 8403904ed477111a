/*
 * A floor mat on either side of the car that flips between open and closed when clicked, swapping
 * both its drawn texture and its collision texture. Only the right mat hides an item: its knife
 * pickup is ticked and drawn only while that mat is open. Textures are chosen by prefixing the
 * side string, giving for example "Scenes and Items/right_mat_open".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace EscapeTheCar
{
	public class Mat : CursorArea
	{
		#region Constants
		public const string LEFT = "left";
		public const string RIGHT = "right";
		#endregion
		#region Fields
		public Texture2D graphicOpen;
		public Texture2D graphicClosed;

		public ItemPickupArea knifePickup;
		public string side;
		#endregion

		#region Constructors

		public Mat(Scene scene, int x, int y, int width, int height, string side)
			: base(scene, x, y, width, height)
		{
			this.side = side;
            graphicOpen = EscapeGame.getTexture("Scenes and Items/" + side + "_mat_open", MainGame.content);
            graphicClosed = EscapeGame.getTexture("Scenes and Items/" + side + "_mat_closed", MainGame.content);
			// The left mat never gets a pickup, so knifePickup stays null there and every use
			// below is guarded by the side check.
			if (side == Mat.RIGHT)
			{
				knifePickup = new ItemPickupArea(scene, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, Item.KNIFE, EscapeGame.getTexture("Scenes and Items/knife_pickup", MainGame.content));
				knifePickup.setPixelCollision();
			}
			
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
			//only tick if the cursor is empty handed
			if (EscapeGame.cursor.state != Cursor.NEUTRAL) return;
			if (state == OPEN && side == Mat.RIGHT)
				knifePickup.Tick(gameTime);
			base.Tick(gameTime);
		}
		#endregion

		#region Cursor Methods
		public override void cursorActivate()
		{
			if (state == OPEN)
				close();
			else
				open();
			// Counted after the toggle; either way each click is one action.
			MainGame.actionsTaken++;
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
            // Drawn before the mat so the mat texture sits on top.
            if (state == OPEN && side == Mat.RIGHT)
                knifePickup.Draw(spriteBatch);
            spriteBatch.Draw(state == OPEN ? graphicOpen : graphicClosed, hitbox, Color.White);
		}
        #endregion
	}
}
