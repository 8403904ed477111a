/*
 * A short-lived falling sprite that drops with increasing speed and fades out, starting at full
 * opacity. Each Tick moves it down, lowers its alpha and speeds up its fall.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    class DropNumber : Tickable, Drawable
    {
        private Texture2D graphic;
        private Vector2 position;
        private float dropSpeed;
        private float alpha;

        public DropNumber(Texture2D graphic, Vector2 position)
        {
            active = true;
            needsDrawn = true;
            canBePaused = true;
            this.graphic = graphic;
            this.position = position;
            alpha = 1.0f;
            // Initial fall in pixels per tick; multiplied by 1.2 each tick.
            dropSpeed = 0.1f;
        }

        public void Tick(GameTime gameTime)
        {
            position.Y += dropSpeed;
            // Alpha hits zero after 50 ticks, by which point the sprite has fallen about 4,500
            // pixels (0.1, 0.12, 0.144, ...).
            alpha -= 0.02f;
            dropSpeed *= 1.2f;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Alpha keeps falling below zero, so it is clamped to 0..1 before tinting.
            spriteBatch.Draw(graphic, position, Color.White * MathHelper.Clamp(alpha, 0, 1));
        }


        #region Tickable and Drawable properties
            private bool isActive;
            private bool isNeedsDrawn;
            private bool isVisible;
            private bool isCanBePaused;
            public bool active
            {
                get { return isActive;}
                set { isActive= value;}}
            public bool needsDrawn
            {
                get { return isNeedsDrawn;}
                set { isNeedsDrawn= value;}}
            public bool visible
            {
                get { return isVisible;}
                set { isVisible= value;}}
            public bool canBePaused
            {
                get { return isCanBePaused;}
                set { isCanBePaused= value;}}
        #endregion
    }
}
