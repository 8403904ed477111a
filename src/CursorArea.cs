/*
 * A rectangular region that reacts to the cursor; subclasses override cursorOver, cursorOut,
 * cursorActivate and Draw. Each Tick tests the cursor position against hitbox and uses
 * hasCursorFocus to fire cursorOver once on entry and cursorOut once on exit. On a single action
 * press inside, HITBOX areas activate directly. PIXEL areas activate only when the texel under the
 * cursor in pixelCollisionTexture is not transparent.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    public class CursorArea : Tickable, Drawable
    {
        public const int MOVEMENT = 0;
        public const int EXAMINE = 1;

        /// <summary>
        /// Values for state used by subclasses such as Glovebox.
        /// </summary>
        public const int OPEN = 0;
        public const int CLOSED = 1;
        public const int TAPED = 2;

        public const int HITBOX = 0;
        public const int PIXEL = 1;

        public Rectangle hitbox;
        
        public Scene parentScene;
        public int collisionType;
        /// <summary>
        /// One-element buffer reused for each sampled texel.
        /// </summary>
        public Color[] pixelCollisionColor;
        public Texture2D pixelCollisionTexture;
        /// <summary>
        /// True while the cursor was inside on the last Tick; Scene.cancelCursorFocus clears it so
        /// cursorOver fires again on re-entry.
        /// </summary>
        public bool hasCursorFocus;

        public int state;
    
        public CursorArea(Scene scene, int x, int y, int width, int height)
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;

            parentScene = scene;
            // x and y are relative to the scene; the hitbox is stored in screen coordinates, so
            // sceneRect at (50,30) and x=10 give hitbox.X 60.
            hitbox = new Rectangle(SceneManager.sceneRect.X + x, SceneManager.sceneRect.Y + y, width, height);
            hasCursorFocus = false;
            collisionType = HITBOX;
            pixelCollisionColor = new Color[1];
        }

        public virtual void Tick(GameTime gameTime)
        {
            // Uses the cursor's truncated top-left point; Contains excludes the right and bottom
            // edges.
            if (hitbox.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y))
            {
                if(hasCursorFocus == false)
                {
                    cursorOver();
                }
                hasCursorFocus = true;

                if (EscapeGame.singleActionPress())
                {
                    if (collisionType == HITBOX)
                    {
                        cursorActivate();
                    }
                    else if (collisionType == PIXEL)
                    {
                        try
                        {
                            // Reads one texel from mip level 0 at the cursor's scene-local point,
                            // assuming the texture covers sceneRect at its own size. A point
                            // outside the texture, or a missing texture, throws, and the exception
                            // is logged with no activation.
                            pixelCollisionTexture.GetData<Color>(0, EscapeGame.cursor.collisionRect, pixelCollisionColor, 0, 1);
                            if (pixelCollisionColor[0] != Color.Transparent) //for now, transparent doesn't trigger anything
                                cursorActivate();
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Debug.WriteLine(e.Message);
                        }
                    }
                }
            }
            else
            {
                // Only the inside-to-outside transition calls cursorOut.
                if (hasCursorFocus == true)
                {
                    cursorOut();
                }
                hasCursorFocus = false;
            }
        }

        public virtual void cursorActivate()
        {
        }

        public virtual void cursorOver()
        {

        }

        public virtual void cursorOut()
        {

        }
        

        #region Tickable implementation

        public bool active
        {
            get;
            set;
        }

        public bool needsDrawn
        {
            get;
            set;
        }

        public bool visible
        {
            get;
            set;
        }

        public bool canBePaused
        {
            get;
            set;
        }

        #endregion

        public virtual void Draw(SpriteBatch spriteBatch)
        {

        }
    }
}
