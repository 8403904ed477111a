/*
 * Ashtray close-up: a bottom strip leads back to the BACK scene. A full-scene AshtrayLighter is
 * ticked and drawn directly by this scene rather than through cursorAreas.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace EscapeTheCar
{
    class Scene5 : Scene
    {
        public AshtrayLighter ashtrayLighter;

        public Scene5(SceneManager manager)
        {
            ID = ASHTRAY;
            zoomOutScene = BACK;
            this.manager = manager;
        }

        public override void init()
        {
            // A 100-pixel strip along the bottom edge; with a scene height of 600 it starts at y
            // 500.
            movementAreas.Add(new MovementArea(this, 0, SceneManager.sceneRect.Height - 100, SceneManager.sceneRect.Width, 100, BACK, Cursor.MOVE_BACK));
            
            // Not added to any list, so the base loops skip it and Tick and Draw handle it
            // explicitly.
            ashtrayLighter = new AshtrayLighter(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height);

            base.init();
        }
        public override void Tick(GameTime gameTime)
        {
           
            ashtrayLighter.Tick(gameTime);

            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            ashtrayLighter.Draw(spriteBatch);

            //base has to be last because cursoAreas are drawn there
            base.Draw(spriteBatch);
        }

        public override void Cleanup()
        {
            // The lighter's key pickup is dropped before the lighter itself.
            ashtrayLighter.keyPickup = null;

            ashtrayLighter = null;


            base.Cleanup();
        }
    }
}
