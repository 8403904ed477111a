/*
 * A close-up of a numeric keypad: its only movement area is a 70-pixel strip along the bottom edge
 * that leads back to the back scene, and its zoomOutScene is that same scene. init creates the
 * keypad, and Tick and Draw update and draw it before the base scene does. Cleanup discards the
 * keypad, so init must run again before the scene is ticked or drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    class Scene11 : Scene
    {
        public Keypad keypad;

        public Scene11(SceneManager manager)
        {
            ID = Scene.NUMPAD;
            zoomOutScene = Scene.BACK;
            this.manager = manager;
        }

        public override void init()
        {
            // The strip spans the full scene width and ends at the scene's bottom edge.
            movementAreas.Add(new MovementArea(this, 0, SceneManager.sceneRect.Height - 70, SceneManager.sceneRect.Width, 70, Scene.BACK, Cursor.MOVE_BACK));
            // Both positions are offsets from the scene rectangle's top-left corner, so the keypad
            // follows the scene wherever it is placed.
            keypad = new Keypad(55, 
                                11,
                                14,
                                new Vector2(SceneManager.sceneRect.X + 387, SceneManager.sceneRect.Y + 82), 
                                new Vector2(SceneManager.sceneRect.X + 388, SceneManager.sceneRect.Y + 212));

            base.init();
        }

        public override void Tick(GameTime gameTime)
        {
            keypad.Tick(gameTime);

            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            // The keypad is drawn over the background and under the base scene's content.
            keypad.Draw(spriteBatch);

            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            keypad.Cleanup();
            // After this, keypad is null, and Tick or Draw would fail until init creates a new
            // one.
            keypad = null;

            base.Cleanup();
        }
    }
}
