/*
 * Sets up the driver-side scene: arrows on the right and left edges lead to FRONT and BACK, and
 * two examine areas lead to CONSOLE and FRONT; Tick and Cleanup only defer to the base Scene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    class Scene2 : Scene
    {
        public Scene2(SceneManager manager) 
        {
            ID = DRIVER_SIDE;
            this.manager = manager;
        }

        public override void init()
        {
            // The right arrow covers the last 100 pixels of the scene's width and the left arrow
            // the first 100, each at full height.
            sceneBG = manager.content.Load<Texture2D>("Scenes and Items/bg_scene2_classic");

            //add areas
            movementAreas.Add(new MovementArea(this, SceneManager.sceneRect.Width - 100, 0, 100, SceneManager.sceneRect.Height, FRONT, Cursor.MOVE_RIGHT));
            //left arrow
            movementAreas.Add(new MovementArea(this, 0, 0, 100, SceneManager.sceneRect.Height, BACK, Cursor.MOVE_LEFT));

            //ex trunk
            examineAreas.Add(new ExamineArea(this, 600, 372, 300, 200, CONSOLE));

            //ex ceiling
            examineAreas.Add(new ExamineArea(this, 90, 0, 870, 330, FRONT));

            base.init();
        }

        public override void Tick(GameTime gameTime)
        {
            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn first so the areas drawn by base.Draw appear on top of it.
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);

            //draw others
            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
