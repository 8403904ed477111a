/*
 * The passenger-side view of the car: init loads its background and sets up 100-pixel strips at
 * the left and right edges that move to the front and back scenes, plus two examine regions
 * leading to the console and front views. init must run before Draw, because the background is
 * loaded only there; Tick and Cleanup leave all the work to the base scene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    class Scene1 : Scene
    {
        public Scene1(SceneManager manager)
        {
            ID = Scene.PASSENGER_SIDE;
            this.manager = manager;
        }

        public override void init()
        {
            sceneBG = manager.content.Load<Texture2D>("Scenes and Items/bg_scene1_classic");
            // The left strip covers x from 0 to 100 over the full scene height.
            movementAreas.Add(new MovementArea(this, 0, 0, 100, SceneManager.sceneRect.Height, Scene.FRONT, Cursor.MOVE_LEFT));
            // The right strip begins 100 pixels before the scene's right edge.
            movementAreas.Add(new MovementArea(this, SceneManager.sceneRect.Width - 100, 0, 100, SceneManager.sceneRect.Height, Scene.BACK, Cursor.MOVE_RIGHT));

            // Examine regions are given as x, y, width and height in scene coordinates, followed
            // by the scene they open.
            examineAreas.Add(new ExamineArea(this, 150, 372, 300, 200, Scene.CONSOLE));
            examineAreas.Add(new ExamineArea(this, 90, 0, 870, 330, Scene.FRONT));

            // The base init runs after the areas have been added to its lists.
            base.init();
        }

        public override void Tick(GameTime gameTime)
        {
            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn before the base scene's content so that the content appears
            // on top.
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
