/*
 * Base class for one view of the car interior. A subclass sets ID, zoomOutScene and manager in its
 * constructor, adds areas to the typed lists in its init override, then calls base.init. base.init
 * merges those lists into cursorAreas and loads the background named by ID. Tick and Draw loop
 * over cursorAreas, and backUp returns to zoomOutScene through the manager. Cleanup clears and
 * drops every list and disposes the background.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace EscapeTheCar
{
    public class Scene : Tickable, Drawable
    {
        //When a CursorArea wants to change the viewable scene needs to bring along the zoomOutScene
        public const int CANCEL_VIEWABLE = -1;

        /// <summary>
        /// Scene IDs also choose the background texture, so GLOVEBOX loads bg_scene6.
        /// </summary>
        public const int FRONT = 0;
        public const int PASSENGER_SIDE = 1;
        public const int DRIVER_SIDE = 2;
        public const int BACK = 3;
        public const int CONSOLE = 4;
        public const int ASHTRAY = 5;
        public const int GLOVEBOX = 6;
        public const int FLOOR = 7;
        public const int CEILING = 8;
        public const int DASHBOARD = 9;
        public const int PEDALS = 10;
        public const int NUMPAD = 11;
        public const int TRUNK = 12;
        public const int WIRES = 13;


        public int ID;
        protected Texture2D sceneBG;

        public SceneManager manager;
        /// <summary>
        /// Filled only by init; areas added to the typed lists afterwards are neither ticked nor
        /// drawn.
        /// </summary>
        protected List<CursorArea> cursorAreas;
        protected List<MovementArea> movementAreas;
        protected List<ExamineArea> examineAreas;
        protected List<ItemPickupArea> itemPickupAreas;

        /// <summary>
        /// CANCEL_VIEWABLE makes backUp do nothing; subclasses without a parent view leave it so.
        /// </summary>
        public int zoomOutScene;

        /// <summary>
        /// Loop counter shared by Tick, Draw and cancelCursorFocus, held as a field rather than a
        /// local.
        /// </summary>
        private int i;

        public Scene()
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;

            zoomOutScene = CANCEL_VIEWABLE;

            movementAreas = new List<MovementArea>();
            examineAreas = new List<ExamineArea>();
            itemPickupAreas = new List<ItemPickupArea>();
            cursorAreas = new List<CursorArea>();
        }

        public virtual void init()
        {
            // Merge order (movement, examine, pickup) is the order areas are ticked and drawn.
            cursorAreas.AddRange(movementAreas.Cast<CursorArea>());
            cursorAreas.AddRange(examineAreas.Cast<CursorArea>());
            cursorAreas.AddRange(itemPickupAreas.Cast<CursorArea>());


            // Needs manager to be set already, since its content manager loads the background.
            sceneBG = EscapeGame.getTexture("Scenes and Items/bg_scene" + ID, manager.content);
        }

        public void backUp()
        {
            if (zoomOutScene != CANCEL_VIEWABLE)
            {
                // Clearing focus means no cursorOut fires for leaving, and cursorOver fires afresh
                // when the scene is shown again.
                cancelCursorFocus();
                manager.gotoScene(zoomOutScene);
            }
        }

        public void cancelCursorFocus()
        {
            for (i = 0; i < cursorAreas.Count; i++)
            {
                cursorAreas[i].hasCursorFocus = false;
            }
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

        public virtual void Tick(GameTime gameTime)
        {
            for (i = 0; i < cursorAreas.Count; i++)
            {
                cursorAreas[i].Tick(gameTime);
            }
        }

        #endregion

        #region Drawable implementation

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            for (i = 0; i < cursorAreas.Count; i++)
            {
                cursorAreas[i].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Afterwards the lists are null, so this instance cannot tick, draw or init again.
        /// </summary>
        public virtual void Cleanup()
        {
            examineAreas.Clear();
            movementAreas.Clear();
            itemPickupAreas.Clear();

            examineAreas = null;
            movementAreas = null;
            itemPickupAreas = null;

            cursorAreas.Clear();
            cursorAreas = null;

            sceneBG.Dispose();
            manager = null;
        }

        #endregion
    }
}
