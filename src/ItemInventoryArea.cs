/*
 * An inventory slot that reacts to the shared cursor for one item: hovering sets the cursor mode
 * and the status message, and activating drops a carried item back, tries to combine two items,
 * toggles the item view or picks the item up. Tick passes control to the base area only while the
 * cursor is neutral, carrying an item or examining, so in any other cursor state the slot ignores
 * the cursor. The hover and leave handlers share the global message line and cursor flags with
 * every other slot, which is why leaving one slot only resets them when no slot has focus.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class ItemInventoryArea : CursorArea
    {
        public Item item;
        public bool needToSkipCursorOver;

        public ItemInventoryArea(Scene scene, int x, int y, int width, int height, Item item)
            : base(scene, x, y, width, height)
        {
            this.item = item;
            // The hitbox covers exactly the rectangle given to the constructor.
            hitbox = new Rectangle(x, y, width, height);
        }

        public override void Tick(GameTime gameTime)
        {
            // Any other cursor state returns before the base tick runs, so the slot does no cursor
            // handling at all in that state.
            if (EscapeGame.cursor.state != Cursor.NEUTRAL && EscapeGame.cursor.state != Cursor.CARRYING_ITEM && EscapeGame.cursor.state != Cursor.EXAMINE)
            {
                return;
            }

            base.Tick(gameTime);
        }

        public override void cursorActivate()
        {
            if (EscapeGame.cursor.state == Cursor.CARRYING_ITEM)
            {
                // Activating the slot of the item already being carried puts it back instead of
                // combining it with itself.
                if (EscapeGame.cursor.attachedItem == item)
                {
                    EscapeGame.cursor.removeItem();
                }
                else
                {
                    // The slot's own item is passed first and the carried item second.
                    MainGame.inventory.attemptCombination(item, EscapeGame.cursor.attachedItem);
                }
            }
            else if (EscapeGame.cursor.state == Cursor.NEUTRAL || EscapeGame.cursor.state == Cursor.EXAMINE)
            {
                // Viewable items toggle the item view, closing it when this same item is already
                // shown; all other items are picked up.
                if (item.viewable)
                {
                    if (EscapeGame.mainGame.itemBeingViewed == item)
                        EscapeGame.mainGame.closeItemView();
                    else
                        EscapeGame.mainGame.viewItem(item);
                }
                else
                {
                    attachItemToCursor();
                }
            }

            // This flag is set after every activation, whichever branch ran.
            EscapeGame.disableActionInput = true;
        }

        public void attachItemToCursor()
        {
            EscapeGame.cursor.attachItem(item);
        }

        public override void cursorOver()
        {
            if (EscapeGame.cursor.state == Cursor.CARRYING_ITEM)
            {

                // Hovering the carried item over its own slot clears the message and the
                // combination cursor graphic.
                if (EscapeGame.cursor.attachedItem == item)
                {
                    MainGame.showMessage("");
                    EscapeGame.cursor.useCombinationGraphic = false;
                }
                else
                {
                    // For example, carrying "Key" over "Box" shows "Combine Key and Box".
                    MainGame.showMessage("Combine " + EscapeGame.cursor.attachedItem.name + " and " + item.name);
                    EscapeGame.cursor.useCombinationGraphic = true;
                }
            }
            else
            {
                // Without a carried item, the cursor state matches what activation will do:
                // EXAMINE for viewable items, NEUTRAL for items that will be picked up.
                if (item.viewable)
                    EscapeGame.cursor.state = Cursor.EXAMINE;
                else
                    EscapeGame.cursor.state = Cursor.NEUTRAL;

                // While the creation message is showing, the item name is not written, so that
                // message is not replaced.
                if (!MainGame.showingCreationMessage)
                    MainGame.showMessage(item.name);
            }
        }

        public override void cursorOut()
        {
            // Focus is cleared before the inventory is asked whether any slot has focus, and the
            // shared message and cursor flags are reset only if none does.
            hasCursorFocus = false;
            if (!MainGame.inventory.someItemAreaHasFocus())
            {
                MainGame.showMessage("");
                EscapeGame.cursor.useCombinationGraphic = false;
                if (EscapeGame.cursor.state == Cursor.EXAMINE)
                {
                    EscapeGame.cursor.state = Cursor.NEUTRAL;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The item is drawn at 30% opacity while it is attached to the cursor and at full
            // opacity otherwise.
            spriteBatch.Draw(item.displayGraphic, hitbox, Color.White * (item.attachedToCursor ? 0.3f : 1.0f));
        }
    }
}
