using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    /// <summary>
    /// Front view. The 100-px strips at the left and right edges lead to DRIVER_SIDE and
    /// PASSENGER_SIDE.
    /// </summary>
    class Scene0 : Scene
    {
        public Scene0(SceneManager manager)
        {
            ID = FRONT;
            this.manager = manager;
        }

        public override void init()
        {
            movementAreas.Add(new MovementArea(this, 0, 0, 100, SceneManager.sceneRect.Height, DRIVER_SIDE, Cursor.MOVE_LEFT));
            movementAreas.Add(new MovementArea(this, SceneManager.sceneRect.Width - 100, 0, 100, SceneManager.sceneRect.Height, PASSENGER_SIDE, Cursor.MOVE_RIGHT));

            examineAreas.Add(new ExamineArea(this, 120, 100, 450, 220, DASHBOARD));
            examineAreas.Add(new ExamineArea(this, 620, 260, 320, 140, GLOVEBOX));
            examineAreas.Add(new ExamineArea(this, 420, 400, 220, 240, CONSOLE));
            examineAreas.Add(new ExamineArea(this, 120, 400, 260, 240, PEDALS));

            // This must come last, because the areas added above only reach cursorAreas here.
            base.init();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            base.Draw(spriteBatch);
        }
    }
}
