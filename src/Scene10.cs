using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    /// <summary>
    /// Pedals close-up. zoomOutScene FRONT makes backUp return to the front view.
    /// </summary>
    class Scene10 : Scene
    {
        public Rectangle trunkReleaseRect;

        public Scene10(SceneManager manager)
        {
            ID = PEDALS;
            zoomOutScene = FRONT;
            this.manager = manager;
        }

        public override void init()
        {
            movementAreas.Add(new MovementArea(this, 0, SceneManager.sceneRect.Height - 100, SceneManager.sceneRect.Width, 100, FRONT, Cursor.MOVE_BACK));

            examineAreas.Add(new ExamineArea(this, 350, 0, 500, 180, WIRES));

            // Offset by the sceneRect origin, because the raw cursor position is tested against it
            // directly.
            trunkReleaseRect = new Rectangle(SceneManager.sceneRect.X + 100, SceneManager.sceneRect.Y + 300, 150, 120);

            base.init();
        }

        public override void Tick(GameTime gameTime)
        {
            // Requiring NEUTRAL means a press made while hovering a movement or examine area is
            // not taken as a release pull.
            if (EscapeGame.singleActionPress() && trunkReleaseRect.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y)
                && EscapeGame.cursor.state == Cursor.NEUTRAL)
            {
                // Each press with the car on replays the sound and adds to actionsTaken again.
                // With the car off nothing changes.
                if (MainGame.carOn)
                {
                    MainGame.trunkUnlocked = true;
                    MainGame.showMessage("The trunk has been unlocked", true);
                    MainGame.sfxUnlock.Play();
                    MainGame.actionsTaken += 1;
                }
                else
                    MainGame.showMessage("Nothing happened", true);
            }
            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);
            if (EscapeGame.SHOW_EXAMINE_RECTS)
            {
                spriteBatch.Draw(EscapeGame.redFill, trunkReleaseRect, Color.White * 0.2f);
            }

            base.Draw(spriteBatch);
        }
    }
}
