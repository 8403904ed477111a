/*
 * A one-shot screen that fills the view with black, shows a centred "Loading..." text and, on the
 * first tick after it has been drawn, runs the requested transition: starting the main game or
 * cleaning up the game and showing the main menu. Draw sets hasBeenDrawn and Tick waits for it, so
 * the text reaches the screen before the transition runs. After the transition the screen
 * deactivates itself and resets the game's elapsed time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace EscapeTheCar
{
    public class LoadScreen : Tickable, Drawable
    {
        /// <summary>
        /// Allowed values for loadTarget; any other value skips the transition but still cleans up.
        /// </summary>
        public const int MAIN_GAME = 0;
        public const int MAIN_MENU = 1;

        public bool hasBeenDrawn;
        public int loadTarget;
        public Vector2 loadingTextPosition;
        public string loadText;

        bool activeValue;
        public bool active
        {
            get
            {
                return this.activeValue;
            }
            set
            {
                this.activeValue = value;
            }
        }

        bool needsDrawnValue;
        public bool needsDrawn
        {
            get
            {
                return this.needsDrawnValue;
            }
            set
            {
                this.needsDrawnValue = value;
            }
        }

        bool visibleValue;
        public bool visible
        {
            get
            {
                return this.visibleValue;
            }
            set
            {
                this.visibleValue = value;
            }
        }

        bool canBePausedValue;
        public bool canBePaused
        {
            get
            {
                return this.canBePausedValue;
            }
            set
            {
                this.canBePausedValue = value;
            }
        }

        public LoadScreen(int loadTarget)
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;
            this.loadTarget = loadTarget;

            hasBeenDrawn = false;
            loadText = "Loading...";
            // The text is centred on the screen; for example, a 200-pixel-wide text on a
            // 1280-pixel-wide screen starts at x = 640 - 100 = 540.
            Vector2 measure = EscapeGame.stencilFont.MeasureString(loadText);
            loadingTextPosition = new Vector2((EscapeGame.GAME_WIDTH / 2) - (measure.X / 2), (EscapeGame.GAME_HEIGHT / 2) - (measure.Y / 2));
        }

        public virtual void Tick(GameTime gameTime)
        {
            // Nothing happens until Draw has run at least once.
            if (hasBeenDrawn)
            {
                if (loadTarget == MAIN_GAME)
                {
                    EscapeGame.Game.StartGame();
                }
                else if (loadTarget == MAIN_MENU)
                {
                    // The running game is cleaned up before the menu is displayed.
                    EscapeGame.mainGame.Cleanup();
                    EscapeGame.Game.DisplayMainMenu(false);
                }

                // Cleanup clears active and needsDrawn, which ends further ticks and draws of this
                // screen.
                Cleanup();
                EscapeGame.RESET_TIME = true; 
                // XNA's ResetElapsedTime keeps the next update from treating the time spent in the
                // transition as lag to catch up on.
                EscapeGame.Game.ResetElapsedTime();
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(EscapeGame.blackFill, EscapeGame.blackFillRect, Color.White);
            spriteBatch.DrawString(EscapeGame.stencilFont, loadText, loadingTextPosition, Color.White);
            // Set only after both draw calls, which releases the transition in the next Tick.
            hasBeenDrawn = true;

        }

        /// <summary>
        /// Deactivates the screen and resets elapsed time so the game does not try to catch up
        /// after loading.
        /// </summary>
        public virtual void Cleanup()
        {
            active = false;
            needsDrawn = false;
            EscapeGame.Game.ResetElapsedTime();
            EscapeGame.RESET_TIME = true;
        }
    }
}
