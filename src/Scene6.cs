/*
 * Glovebox close-up: a bottom strip returns to FRONT, and a full-scene Glovebox is ticked and
 * drawn directly. This happens before the base loops, so it draws beneath the movement area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EscapeTheCar
{
    class Scene6 : Scene
    {
        public Glovebox glovebox;

        public Scene6(SceneManager manager)
        {
            ID = GLOVEBOX;
            zoomOutScene = FRONT;
            this.manager = manager;
        }

        public override void init()
        {

            movementAreas.Add(new MovementArea(this, 0, SceneManager.sceneRect.Height - 100, SceneManager.sceneRect.Width, 100, FRONT, Cursor.MOVE_BACK));
            
            // Kept outside the area lists, so only this scene's Tick and Draw reach it.
            glovebox = new Glovebox(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height);

            base.init();
        }
        public override void Tick(GameTime gameTime)
        {
           
            glovebox.Tick(gameTime);

            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            glovebox.Draw(spriteBatch);

            //base has to be last because cursoAreas are drawn there
            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            // Both pickup areas are dropped before the glovebox reference.
            glovebox.batteriesPickup = null;
            glovebox.tapePickup = null;
            glovebox = null;


            base.Cleanup();
        }
    }
}
