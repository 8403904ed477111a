/*
 * Tracks a gamepad-driven pointer and draws it as one of several sprites, chosen by an integer
 * state. Each Tick moves the position with the left thumbstick (speed scales with deflection) and
 * the D-pad (a fixed step). It then clamps the position to the game area and derives the carry,
 * combination and collision positions from it. Draw picks the sprite for the state and overlays
 * any carried item. attachItem and removeItem switch between carrying and neutral. Other code
 * reads position, state and attachedItem, and sets state, holdState and useCombinationGraphic.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class Cursor : Tickable, Drawable
    {
        /// <summary>
        /// Values for state: NEUTRAL and CARRYING_ITEM share the plain sprite, the four directions
        /// draw the same arrow rotated, and MOVE_BACK and EXAMINE have their own textures.
        /// </summary>
        public const int NEUTRAL = 0;
        public const int MOVE_LEFT = 1;
        public const int MOVE_RIGHT = 2;
        public const int MOVE_UP = 3;
        public const int MOVE_DOWN = 4;
        public const int MOVE_BACK = 5;
        public const int CARRYING_ITEM = 6;
        public const int EXAMINE = 7;

        Texture2D graphicNeutral;
        Texture2D graphicMoveGeneric;
        Texture2D graphicMoveBack;
        Texture2D graphicCombine;
        Texture2D graphicExamine;

        /// <summary>
        /// When true, Draw adds the combination graphic at combinationPosition; removeItem clears
        /// it when an item is dropped.
        /// </summary>
        public bool useCombinationGraphic;

        public Vector2 position;
        /// <summary>
        /// Recomputed every Tick: carryPosition sits 20 pixels right of and below position, and
        /// combinationPosition 30 pixels right of it.
        /// </summary>
        public Vector2 carryPosition;
        public Vector2 combinationPosition;

        /// <summary>
        /// Offsets that centre the scaled arrow on position after it is rotated about its top-left
        /// corner. For example, a 100x60 texture at scale 0.8 gives leftOffset (-24, 40).
        /// </summary>
        Vector2 leftOffset;
        Vector2 rightOffset;
        Vector2 upOffset;
        Vector2 downOffset;

        public int state;
        float scale;

        /// <summary>
        /// When set, the next Draw shows the current state once, then resets state to NEUTRAL and
        /// clears the flag, so a caller must set it again each frame to keep a temporary sprite.
        /// </summary>
        public bool holdState;
        /// <summary>
        /// States that isInMovementState accepts; EXAMINE and CARRYING_ITEM are left out.
        /// </summary>
        public int[] movableStates;

        public Item attachedItem;

        /// <summary>
        /// A 1x1 rectangle at the cursor point in scene-local coordinates, used to sample a single
        /// texel for pixel collision.
        /// </summary>
        public Rectangle collisionRect;

        /// <summary>
        /// Pixels per tick: maxMoveSpeed at full stick deflection, precisionMoveSpeed while a D-pad
        /// direction is held.
        /// </summary>
        float maxMoveSpeed;
        float precisionMoveSpeed;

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

        public Cursor()
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;

            scale = 0.8f;
            state = NEUTRAL;
            attachedItem = null;

            // Loaded through the shared content manager, which must exist before a Cursor is
            // constructed.
            graphicNeutral = EscapeGame.contentManager.Load<Texture2D>("cursor");
            graphicMoveGeneric = EscapeGame.contentManager.Load<Texture2D>("cursor_move_generic");
            graphicMoveBack = EscapeGame.contentManager.Load<Texture2D>("cursor_move_back");
            graphicCombine = EscapeGame.contentManager.Load<Texture2D>("combination_graphic");
            graphicExamine = EscapeGame.contentManager.Load<Texture2D>("cursor_examine");
            position = new Vector2(0, 0);
            carryPosition = new Vector2();
            combinationPosition = new Vector2();

            leftOffset = new Vector2(-(graphicMoveGeneric.Height * scale) / 2, (graphicMoveGeneric.Width * scale) / 2);
            rightOffset = new Vector2((graphicMoveGeneric.Height * scale) / 2 , -(graphicMoveGeneric.Width * scale) / 2);
            // The up and down offsets use the back-arrow texture's size, not the generic arrow's.
            upOffset = new Vector2(-(graphicMoveBack.Width * scale) / 2, -(graphicMoveBack.Height * scale) / 2);
            downOffset = new Vector2((graphicMoveBack.Width * scale) / 2, (graphicMoveBack.Height * scale) / 2);

            maxMoveSpeed = 20;
            precisionMoveSpeed = 8;

            collisionRect = new Rectangle(0, 0, 1, 1);

            movableStates = new int[] { NEUTRAL, MOVE_UP, MOVE_DOWN, MOVE_LEFT, MOVE_RIGHT, MOVE_BACK };
        }

        public void Tick(GameTime gameTime)
        {
            //CONTROLER

            position.X += EscapeGame.curGamepadState.ThumbSticks.Left.X * maxMoveSpeed;
            // Y is subtracted because the stick reports positive Y when pushed up while screen Y
            // grows downward. A stick at (0.5, 0.5) moves the cursor +10 in X and -10 in Y.
            position.Y -= EscapeGame.curGamepadState.ThumbSticks.Left.Y * maxMoveSpeed;

            
            // The D-pad step adds to the stick movement. Left wins over Right, and Up over Down,
            // when both are held.
            if (EscapeGame.curGamepadState.DPad.Left == ButtonState.Pressed)
            {
                position.X -= precisionMoveSpeed;
            }
            else if(EscapeGame.curGamepadState.DPad.Right == ButtonState.Pressed)
            {
                position.X += precisionMoveSpeed;
            }
            
            if (EscapeGame.curGamepadState.DPad.Up == ButtonState.Pressed)
            {
                position.Y -= precisionMoveSpeed;
            }
            else if (EscapeGame.curGamepadState.DPad.Down == ButtonState.Pressed)
            {
                position.Y += precisionMoveSpeed;
            }
            


            //keep cursor within scene bounds
            position.X = MathHelper.Clamp(position.X, 0, EscapeGame.GAME_WIDTH - graphicNeutral.Width);
            // Limits are the game size minus the unscaled neutral sprite size, so the neutral
            // texture's full width and height stay inside the game area.
            position.Y = MathHelper.Clamp(position.Y, 0, EscapeGame.GAME_HEIGHT - graphicNeutral.Height);

            carryPosition.X = position.X + 20;
            carryPosition.Y = position.Y + 20;

            combinationPosition.X = position.X + 30;
            combinationPosition.Y = position.Y;

            collisionRect.X = (int)position.X;
            collisionRect.Y = (int)position.Y;
            // Subtracting the sceneRect origin makes the rectangle relative to the scene's
            // top-left: position (250,130) with sceneRect at (50,30) gives (200,100).
            collisionRect.Offset(-SceneManager.sceneRect.X, -SceneManager.sceneRect.Y);

            
        }

        #region Drawable implementation

        public void Draw(SpriteBatch spriteBatch)
        {
            // When invisible, holdState is not consumed either.
            if (!visible) return;

            // A state outside the constants draws no cursor sprite.
            switch (state)
            {
                case NEUTRAL:
                case CARRYING_ITEM:
                    spriteBatch.Draw(graphicNeutral, position, null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
                case MOVE_LEFT:
                    spriteBatch.Draw(graphicMoveGeneric, position + leftOffset, null, Color.White, MathHelper.ToRadians(270), Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
                case MOVE_RIGHT:
                    spriteBatch.Draw(graphicMoveGeneric, position + rightOffset, null, Color.White, MathHelper.ToRadians(90), Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
                case MOVE_UP:
                    spriteBatch.Draw(graphicMoveGeneric, position + upOffset, null, Color.White, MathHelper.ToRadians(0), Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
                case MOVE_DOWN:
                    spriteBatch.Draw(graphicMoveGeneric, position + downOffset, null, Color.White, MathHelper.ToRadians(180), Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
                case MOVE_BACK:
                    spriteBatch.Draw(graphicMoveBack, position + upOffset, null, Color.White, MathHelper.ToRadians(0), Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
                case EXAMINE:
                    spriteBatch.Draw(graphicExamine, position, null, Color.White, MathHelper.ToRadians(0), Vector2.Zero, scale, SpriteEffects.None, 0);
                    break;
            }

            if (state == CARRYING_ITEM)
            {
                // Requires attachedItem to be non-null whenever state is CARRYING_ITEM; attachItem
                // sets the two together.
                spriteBatch.Draw(attachedItem.displayGraphic, carryPosition, null, Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
            }
            if (useCombinationGraphic == true)
            {
                spriteBatch.Draw(graphicCombine, combinationPosition, Color.White);
            }

            if (holdState == true)
            {
                // Reset after drawing, so the held state has been shown for exactly one frame.
                holdState = false;
                state = NEUTRAL;
            }
        }

        #endregion

        /// <summary>
        /// Replaces any previously attached item without clearing that item's attachedToCursor
        /// flag.
        /// </summary>
        public void attachItem(Item item)
        {
            state = CARRYING_ITEM;
            attachedItem = item;
            attachedItem.attachedToCursor = true;
        }

        public void removeItem()
        {
            // Only acts while carrying; in any other state nothing changes, including
            // attachedItem.
            if (state == CARRYING_ITEM)
            {
                attachedItem.attachedToCursor = false;
                state = NEUTRAL;
                attachedItem = null;
                useCombinationGraphic = false;
            }
            
        }


        /// <summary>
        /// Linear scan of movableStates for the current state.
        /// </summary>
        public bool isInMovementState()
        {
            foreach (int i in movableStates)
            {
                if (state == i) return true;
            }
            return false;
        }


        public void Cleanup()
        {
            
        }
    }
}
