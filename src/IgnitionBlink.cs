using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    //the light that blinks on the dashboard, on and off every blinkSeconds
    public class IgnitionBlink : Tickable, Drawable
    {
        public Texture2D graphic;
        public Vector2 position;
        public float blinkSeconds;
        public bool lit;
        private float timer;

        #region Tickable and Drawable properties

        public bool active { get; set; }

        public bool needsDrawn { get; set; }

        public bool visible { get; set; }

        public bool canBePaused { get; set; }

        #endregion

        public IgnitionBlink(Vector2 position, float blinkSeconds)
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;

            this.position = position;
            this.blinkSeconds = blinkSeconds;
            graphic = EscapeGame.getTexture("Scenes and Items/ignition_blink", MainGame.content);
            // starts lit with an empty timer, so the first switch to off comes after one full
            // blinkSeconds.
            lit = true;
            timer = 0;
        }

        public void Tick(GameTime gameTime)
        {
            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (timer >= blinkSeconds)
            {
                // subtracting instead of zeroing keeps the leftover time, so the rhythm does not
                // drift. With blinkSeconds 0.5 and a 0.52 s step, timer restarts at 0.02. There is
                // at most one toggle per tick, and a blinkSeconds of zero flips lit every tick.
                timer -= blinkSeconds;
                lit = !lit;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (lit)
                spriteBatch.Draw(graphic, position, Color.White);
        }
    }
}
