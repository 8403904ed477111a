/*
 * Floor view: a 350-pixel strip at the top leads up to BACK, and two full-scene mats (left and
 * right) are ticked and drawn directly. zoomOutScene stays CANCEL_VIEWABLE, so backUp does nothing
 * here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EscapeTheCar
{
    class Scene7 : Scene
    {
        public Mat leftMat;
        public Mat rightMat;

        public Scene7(SceneManager manager)
        {
            ID = FLOOR;
            this.manager = manager;
        }

        public override void init()
        {
            movementAreas.Add(new MovementArea(this, 0, 0, SceneManager.sceneRect.Width, 350, BACK, Cursor.MOVE_UP));

            // Both mats cover the whole scene; the string argument is what tells them apart.
            leftMat = new Mat(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "left");
            rightMat = new Mat(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "right");

            base.init();
        }
        public override void Tick(GameTime gameTime)
        {
            leftMat.Tick(gameTime);
            rightMat.Tick(gameTime);

            base.Tick(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            leftMat.Draw(spriteBatch);
            rightMat.Draw(spriteBatch);

            //base has to be last because cursoAreas are drawn there
            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            // Only the right mat's knife pickup is cleared before the references are dropped.
            rightMat.knifePickup = null;
            leftMat = null;
            rightMat = null;

            base.Cleanup();
        }
    }
}
