/*
 * Dashboard view: a 200-pixel strip on the right returns to FRONT, and a region leads to the
 * GLOVEBOX close-up. The ignition is hit-tested in Tick itself: the KEY starts the car only if the
 * wiring flag is set, and other cursor states get messages. Draw overlays the key graphic once the
 * car is on.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EscapeTheCar
{
    class Scene9 : Scene
    {
        public Rectangle ignitionRect;

        public IgnitionBlink ignitionBlink;
        public Texture2D graphicKeyIgnition;

        public Scene9(SceneManager manager)
        {
            ID = DASHBOARD;
            zoomOutScene = FRONT;
            this.manager = manager;
        }

        public override void init()
        {
            movementAreas.Add(new MovementArea(this, SceneManager.sceneRect.Width - 200, 0, 200, SceneManager.sceneRect.Height, FRONT, Cursor.MOVE_BACK));

            examineAreas.Add(new ExamineArea(this, 0, 200, 850, 300, GLOVEBOX));

            // Stored in screen coordinates, offset by the sceneRect origin like CursorArea
            // hitboxes, so it compares directly with the cursor position.
            ignitionRect = new Rectangle(SceneManager.sceneRect.X + 510, SceneManager.sceneRect.Y + 530, 55, 100);

            graphicKeyIgnition = EscapeGame.getTexture("Scenes and Items/ignition_key", MainGame.content);
            ignitionBlink = new IgnitionBlink(new Vector2(SceneManager.sceneRect.X + 487, SceneManager.sceneRect.Y + 287), 1f);

            base.init();
        }

        public override void Tick(GameTime gameTime)
        {
            // Requires both a fresh action press and the cursor's truncated point inside the
            // ignition rectangle.
            if (EscapeGame.singleActionPress() && ignitionRect.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y))
            {
                if(EscapeGame.cursor.attachedItem == Item.KEY)
                {
                    if(MainGame.properWiring == true)
                    {
                        // The key leaves the inventory first. removeItem then clears it from the
                        // cursor, which works only because the cursor is in CARRYING_ITEM state
                        // here.
                        MainGame.inventory.deleteItem(Item.KEY);
                        EscapeGame.cursor.removeItem();
                        MainGame.carOn = true;
                        MainGame.showMessage("The car's power has been turned on", true);
                        MainGame.actionsTaken += 1;
                    }
                    else
                        MainGame.showMessage("Nothing happened", true);
                }
                else if(EscapeGame.cursor.attachedItem == Item.SMALL_KEY)
                {
                    MainGame.showMessage("This key doesn't fit", true);
                }
                else if (EscapeGame.cursor.state == Cursor.NEUTRAL)
                {
                    if(MainGame.carOn)
                        MainGame.showMessage("The car's electricity is on", true);
                    else
                        MainGame.showMessage("An ignition key would fit here", true);
                }
            }
            ignitionBlink.Tick(gameTime);
            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            if (MainGame.carOn)
            {
                // A full-scene overlay showing the key in the ignition.
                spriteBatch.Draw(graphicKeyIgnition, SceneManager.sceneRect, Color.White);
            }
            ignitionBlink.Draw(spriteBatch);
            if (EscapeGame.SHOW_EXAMINE_RECTS)
            {
                // A 20%-opacity red fill marks the ignition hit area when examine rectangles are
                // shown.
                spriteBatch.Draw(EscapeGame.redFill, ignitionRect, Color.White * 0.2f);
            }

            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            ignitionBlink = null;

            base.Cleanup();
        }
    }
}
