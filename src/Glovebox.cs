/*
 * A locked glovebox covering the whole scene. While closed, it is a pixel-collision area over its
 * closed graphic that opens when clicked with the small key. Once open, it skips its own hit
 * testing and instead ticks and draws two full-scene pickup areas for batteries and tape. Those
 * pickups use pixel collision, so only their opaque texels respond.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace EscapeTheCar
{
    public class Glovebox : CursorArea
    {
        public Texture2D graphicClosed;

        public ItemPickupArea batteriesPickup;
        public ItemPickupArea tapePickup;

        public Glovebox(Scene scene, int x, int y, int width, int height)
            : base(scene, x, y, width, height)
        {
            graphicClosed = EscapeGame.getTexture("Scenes and Items/glovebox_closed", MainGame.content);

            batteriesPickup = new ItemPickupArea(scene, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, Item.BATTERIES, EscapeGame.getTexture("Scenes and Items/batteries_pickup", MainGame.content));
            tapePickup = new ItemPickupArea(scene, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, Item.TAPE, EscapeGame.getTexture("Scenes and Items/tape_pickup", MainGame.content));
            batteriesPickup.setPixelCollision();
            tapePickup.setPixelCollision();

            // PIXEL so that only clicks on opaque parts of the closed graphic count; close() sets
            // the texture that test reads.
            collisionType = PIXEL; //to allow item pieciking
            close();
        }

        /// <summary>
        /// pixelCollisionTexture is left as is, since Tick no longer runs the base hit test while
        /// open.
        /// </summary>
        public void open()
        {
            state = OPEN;
        }

        public void close()
        {
            state = CLOSED;
            pixelCollisionTexture = graphicClosed;
        }

        public override void Tick(GameTime gameTime)
        {
            // While open, only the pickups react; the glovebox's own focus and activation stop.
            if (state == OPEN)
            {
                batteriesPickup.Tick(gameTime);                
                tapePickup.Tick(gameTime);
            }
            else
                base.Tick(gameTime);
        }

        public override void cursorActivate()
        {
            if (state == CLOSED)
            {
                // Items are compared by reference to the static instances. The key is taken off
                // the cursor here, with no inventory call.
                if (EscapeGame.cursor.attachedItem == Item.SMALL_KEY)
                {
                    MainGame.sfxUnlock.Play();
                    EscapeGame.cursor.removeItem();
                    open();
                    MainGame.actionsTaken += 1;
                }
                else if (EscapeGame.cursor.state == Cursor.NEUTRAL)
                {
                    MainGame.showMessage("The glovebox is locked", true);
                }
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
            if (state == OPEN)
            {
                batteriesPickup.Draw(spriteBatch);
                tapePickup.Draw(spriteBatch);
            }
            else if (state == CLOSED)
            {
                // The closed graphic is stretched over the hitbox, which the scene builds as the
                // full scene.
                spriteBatch.Draw(graphicClosed, hitbox, Color.White);
            }
        }
    }
}
