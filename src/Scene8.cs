/*
 * Ceiling view: a 200-pixel strip at the bottom leads down to BACK, and a small region near the
 * top opens the ASHTRAY close-up. A full-scene Ceiling is ticked and drawn directly, and backUp
 * does nothing since zoomOutScene is not set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EscapeTheCar
{
    class Scene8 : Scene
    {
        public Ceiling ceiling;

        public Scene8(SceneManager manager)
        {
            ID = CEILING;
            this.manager = manager;
        }

        public override void init()
        {

            //init hit detection
            ceiling = new Ceiling(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height);
            movementAreas.Add(new MovementArea(this, 0, SceneManager.sceneRect.Height - 200, SceneManager.sceneRect.Width, 200, BACK, Cursor.MOVE_DOWN));
            // A 140x70 region at x 455 on the top edge, relative to the scene origin.
            examineAreas.Add(new ExamineArea(this, 455, 0, 140, 70, ASHTRAY));
            base.init();
        }
        public override void Tick(GameTime gameTime)
        {
            ceiling.Tick(gameTime);

            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            ceiling.Draw(spriteBatch);

            //base has to be last because cursoAreas are drawn there
            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            ceiling = null;

            base.Cleanup();
        }
    }
}
