using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class ItemPickupArea : CursorArea
    {
        public Item item;
        public Texture2D pickupGraphic;
        public Vector2 drawPosition;

        public ItemPickupArea(Scene scene, int x, int y, int width, int height, Item item, Texture2D pickupGraphic)
            : base(scene, x, y, width, height)
        {
            this.item = item;
            this.pickupGraphic = pickupGraphic;
            // Taken from hitbox after the base constructor runs, so the graphic draws unscaled at
            // the area's top-left.
            drawPosition = new Vector2(hitbox.X, hitbox.Y);
        }

        /// <summary>
        /// Call this method when the graphic is set to determine the per-pixel collision for this area.
        /// </summary>
        public void setPixelCollision()
        {
            collisionType = PIXEL;
            pixelCollisionTexture = pickupGraphic;
        }

        /// <summary>
        /// Figure out whether or not the player has the cursor over the box
        /// </summary>
        public override void Tick(GameTime gameTime)
        {
            // Collected items stop hit-testing, so a pickup can be collected through the cursor at
            // most once.
            if (EscapeGame.cursor.state != Cursor.NEUTRAL || item.collected)
                return;
            base.Tick(gameTime);
        }

        public override void cursorActivate()
        {
            collectItem();
        }
        public void collectItem()
        {
            item.collected = true;
            // Uses the timed form so the message fades after the wait instead of staying.
            MainGame.showMessage("Added '" + item.name + "' to Inventory", true);
            MainGame.inventory.addItem(item);
        }
        /// <summary>
        /// Left empty: hovering a pickup shows nothing and changes no cursor state.
        /// </summary>
        public override void cursorOver()
        {
        }
        public override void cursorOut()
        {
        }

        /// <summary>
        /// Draw on screen
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!item.collected)
                spriteBatch.Draw(pickupGraphic, drawPosition, Color.White);
        }
    }
}
