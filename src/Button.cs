/*
 * A screen-space clickable image. It draws a texture centred on a chosen point and, when mouse
 * input is on, highlights itself while hovered and fires a click callback on a single press. Each
 * Tick first hit-tests the mouse against the bounds left by the previous Tick, then recomputes the
 * size, position and bounds from the current scale and centre. Activation can also be triggered
 * directly through Activate.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class Button : Tickable, Drawable
    {
        /// <summary>
        /// Callback type run by Activate; it takes no arguments, so any context must be captured by
        /// the assigned method.
        /// </summary>
        public delegate void clickListener();

        //Drawing
            private Texture2D graphic;
            /// <summary>
            /// Point the graphic is centred on; Tick derives position and bounds from it, so moving
            /// the button means changing this, not position.
            /// </summary>
            public Vector2 desiredCenterPoint;
            public Vector2 position;
            private Vector2 highlightPosition;
            /// <summary>
            /// Starts as an empty rectangle, so no hover can register before the first Tick has
            /// sized it.
            /// </summary>
            private Rectangle boundsRect;
            public bool enabled;
            public bool highlighted;
            /// <summary>
            /// When true, Draw adds the shared highlight sprite beside the button while it is
            /// highlighted.
            /// </summary>
            private bool useHighlightGraphic;
            private float drawScale;
            private float drawWidth;
            private float drawHeight;
            public clickListener click;
            /// <summary>
            /// Opacity multiplier for the button graphic only; the highlight sprite is always drawn
            /// opaque.
            /// </summary>
            public float alpha;

        public Button(Texture2D graphic, Vector2 desiredCenterPoint, bool useHighlightGraphic)
        {
            active = true;
                needsDrawn = true;
                visible = true;
                canBePaused = true;
            enabled = true;
            highlighted = false;
            this.graphic = graphic;
            this.desiredCenterPoint = desiredCenterPoint;
            this.useHighlightGraphic = useHighlightGraphic;
            position = new Vector2();
            highlightPosition = new Vector2();
            drawScale = 1.0f;
            alpha = 1.0f;
            boundsRect = new Rectangle();
        }
        public Button(Texture2D graphic, Vector2 desiredCenterPoint)
            : this(graphic, desiredCenterPoint, false)
        {
        }

        public void highlight()
        {
            highlighted = true;
        }
        public void dehighlight()
        {
            highlighted = false;
        }

        public void Activate()
        {
            if (click != null)
                click();
        }

        public virtual void Tick(GameTime gameTime)
        {
            // The hit test uses the bounds set at the end of the previous Tick, before this Tick
            // recomputes them.
            if (enabled && EscapeGame.ENABLE_MOUSE)
            {
                if (boundsRect.Contains(EscapeGame.curMouseState.X, EscapeGame.curMouseState.Y))
                {
                    highlight();
                    if (EscapeGame.singleActionPress())
                    {
                        Activate();
                    }
                }
                else
                {
                    dehighlight();
                }

            }
            drawWidth = graphic.Width * drawScale;
            drawHeight = graphic.Height * drawScale;
                // Example: a 200x50 graphic at scale 1 centred on (400,300) gives position
                // (300,275) and bounds (300,275,200,50).
                position.X = desiredCenterPoint.X - (drawWidth / 2);
                position.Y = desiredCenterPoint.Y - (drawHeight / 2);
                boundsRect.X = (int)position.X;
                boundsRect.Y = (int)position.Y;
                boundsRect.Width = (int)drawWidth;
                boundsRect.Height = (int)drawHeight;
                // Puts the highlight sprite just left of the button, centred on the unscaled
                // graphic height using integer halves; with a 30x20 highlight the example above
                // gives (270,290).
                highlightPosition.X = position.X - EscapeGame.buttonHighlight.Width;
                highlightPosition.Y = position.Y + (graphic.Height / 2) - (EscapeGame.buttonHighlight.Height / 2);
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if(!visible)
                return;

            spriteBatch.Draw(graphic, position, null, Color.White * alpha, 0, Vector2.Zero, drawScale, SpriteEffects.None, 0);

            if(highlighted && useHighlightGraphic)
                spriteBatch.Draw(EscapeGame.buttonHighlight, highlightPosition, Color.White);
        }

        public void Cleanup()
        {
            // Disposes the texture and nulls it, so Tick and Draw must not run on this button
            // afterwards.
            graphic.Dispose();
            graphic = null;
            click = null;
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
