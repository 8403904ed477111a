/*
 * Keeps the player's items as one vertical column of 125-pixel boxes inside a 125 by 625 strip,
 * sets each item's inventoryArea hitbox, and draws those areas with blocker images and a fading
 * black overlay. Adding or deleting an item only sets queueItemCentering, and the next Tick
 * re-centers the column around the strip's midpoint through centerItems and refreshItems. While
 * the cursor's X is within the strip and more than four items are held, each Tick shifts the
 * column at a speed set by the cursor's height, and refreshItems clamps it between the two scroll
 * bounds. attemptCombination matches two items against ItemCombination.itemCombinations and swaps
 * the inputs for the result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EscapeTheCar
{
    public class Inventory : Tickable, Drawable
    {
        /// <summary>
        /// Pixels per tick the column moves when the cursor is at the strip's top or bottom edge.
        /// </summary>
        private const int MAX_SCROLL_SPEED = 13;
        /// <summary>
        /// Scrolling only starts at five items, because four boxes fit between the scroll bounds:
        /// 563 - 62 = 501 pixels of the 625-pixel strip.
        /// </summary>
        private const int MAX_ITEMS_BEFORE_SCROLL = 4;
        public const int BOX_SIZE = 125;

        public List<Item> items;
        public Rectangle rectArea;

        public Vector2 itemDrawPosition;
        public bool queueItemCentering;

        public Texture2D blockerTop, blockerBottom;
        public Vector2 blockerTopPosition, blockerBottomPosition;

        /// <summary>
        /// Opacity of the black overlay on the strip; it starts at blackAlphaMax (0.5) and fades
        /// toward 0 while the cursor is over the strip.
        /// </summary>
        private float blackAlpha, blackAlphaMax;

        /// <summary>
        /// Screen Y limits, 62 pixels inside the strip's top and bottom, where the blocker images
        /// sit and between which a scrolled column is clamped.
        /// </summary>
        private int scrollTopBound, scrollBottomBound;
        private int centerpoint;
        private float scrollAmount;
        private bool scrolling;

        private ItemInventoryArea topItem, bottomItem;

        /// <summary>
        /// Loop counter shared by Tick and Draw.
        /// </summary>
        private int i;

        #region Tickable Members

        public bool active { get; set; } = true;

        #endregion

        #region Drawable Members

        public bool needsDrawn { get; set; } = true;

        #endregion

        #region Drawable Members

        public bool visible { get; set; } = true;

        #endregion

        #region Tickable Members

        public bool canBePaused { get; set; } = true;

        #endregion

        public Inventory(int x, int y, ContentManager content)
        {
            items = new List<Item>();

            itemDrawPosition = new Vector2();

            scrolling = false;

            // 625 is five boxes tall.
            rectArea = new Rectangle(x, y, BOX_SIZE, 625);
            scrollTopBound = rectArea.Y + 62;
            scrollBottomBound = rectArea.Y + rectArea.Height - 62;
            centerpoint = rectArea.Y + rectArea.Height / 2;

            blackAlphaMax = 0.5f;
            blackAlpha = blackAlphaMax;

            blockerTop = content.Load<Texture2D>("inventory_blocker_top");
            blockerBottom = content.Load<Texture2D>("inventory_blocker_bottom");

            blockerTopPosition = new Vector2(rectArea.X, scrollTopBound - blockerTop.Height);
            blockerBottomPosition = new Vector2(rectArea.X, scrollBottomBound);
        }

        public void Tick(GameTime gameTime)
        {
            for (i = 0; i < items.Count; i++)
            {
                items[i].inventoryArea.Tick(gameTime);
            }

            // Centering is deferred here from addItem and deleteItem, so several changes in one
            // frame lead to a single layout pass.
            if (queueItemCentering)
            {
                queueItemCentering = false;
                centerItems();
            }

            //Scroll
            if (EscapeGame.cursor.position.X > rectArea.Left && EscapeGame.cursor.position.X < rectArea.Right)
            {
                // Only the cursor's X is tested against the strip. Speed comes from the cursor's
                // distance to the midpoint over half the height: with the strip at Y=0,
                // centerpoint is 312, so a cursor at Y=0 gives (312-0)/312*13 = 13 pixels down per
                // tick, and at Y=468 gives -6.5, cut to -6 when added to the top item's Y.
                if (items.Count > MAX_ITEMS_BEFORE_SCROLL)
                {
                    scrolling = true;
                    topItem = items[0].inventoryArea;
                    bottomItem = items[items.Count - 1].inventoryArea;

                    scrollAmount = ((centerpoint - EscapeGame.cursor.position.Y) / (rectArea.Height / 2)) * MAX_SCROLL_SPEED;

                    // The new start is the first item's current hitbox Y plus the step, so the
                    // offset builds up frame by frame.
                    refreshItems(rectArea.X, topItem.hitbox.Y + (int)scrollAmount);
                }
                else
                    scrolling = false;

                //Clear black alpha
                if (blackAlpha > 0)
                    blackAlpha -= .03f;

                //Discard item into void
                if (EscapeGame.singleActionPress() && EscapeGame.cursor.state == Cursor.CARRYING_ITEM)
                {
                    // Clicking the strip while carrying an item releases it from the cursor;
                    // nothing is added to items.
                    EscapeGame.cursor.removeItem();
                }

            }
            //Raise black alpha
            else
            {
                if (blackAlpha < blackAlphaMax)
                    blackAlpha += .03f;
            }

            // Keeps alpha within 0 to 1 after a 0.03 step takes it below zero.
            blackAlpha = MathHelper.Clamp(blackAlpha, 0, 1);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (i = 0; i < items.Count; i++)
            {
                items[i].inventoryArea.Draw(spriteBatch);
            }

            spriteBatch.Draw(blockerTop, blockerTopPosition, Color.White);
            spriteBatch.Draw(blockerBottom, blockerBottomPosition, Color.White);
            // The overlay is drawn last so it darkens items and blockers alike.
            spriteBatch.Draw(EscapeGame.blackFill, rectArea, Color.White * blackAlpha);
        }

        public void addItem(Item item)
        {
            // Inserting at Count/2 places the new item in the middle; with four items it lands at
            // index 2.
            items.Insert(items.Count / 2, item);
            queueItemCentering = true;
            MainGame.actionsTaken++;
        }

        public void deleteItem(Item item)
        {
            items.Remove(item);
            queueItemCentering = true;
        }

        public bool hasItem(Item checkItem)
        {
            return items.Contains(checkItem);
        }

        public void centerItems()
        {
            // Starts the column half its height above the midpoint: three items give 3*125/2 =
            // 187, so the top is centerpoint - 187. If scrolling is still set from the last Tick,
            // refreshItems clamps this start as well.
            refreshItems(rectArea.X, centerpoint - (items.Count * BOX_SIZE / 2));
        }

        public void refreshItems(float startX, float startY)
        {  
            // x counts items in the current row and resets after every item, so each item gets its
            // own row at rectArea.X, one BOX_SIZE below the previous one.
            int x = 0;
            itemDrawPosition.X = startX;
            itemDrawPosition.Y = startY;

            if (scrolling)
            {
                // While scrolling, the column's top may not drop below scrollTopBound and its
                // bottom may not rise above scrollBottomBound, so the end items can reach the
                // blockers but not move past them.
                if ((itemDrawPosition.Y) > scrollTopBound)
                    itemDrawPosition.Y = scrollTopBound;
                if ((itemDrawPosition.Y + (items.Count * BOX_SIZE)) < scrollBottomBound)
                    itemDrawPosition.Y = scrollBottomBound - (items.Count * BOX_SIZE);
            }

            foreach (Item item in items)
            {
                item.inventoryArea.hitbox.X = (int)itemDrawPosition.X;
                item.inventoryArea.hitbox.Y = (int)itemDrawPosition.Y;
                itemDrawPosition.X += BOX_SIZE;
                x++;
                if (x == 1)
                {
                    x = 0;
                    itemDrawPosition.X = rectArea.X;
                    itemDrawPosition.Y += BOX_SIZE;
                }
            }
        }

        public void attemptCombination(Item item1, Item item2) 
        {
            
            // A pair matches in either order, and the first matching combination in the list is
            // used.
            foreach (ItemCombination ic in ItemCombination.itemCombinations)
            {
                if (ic.item1 == item1 || ic.item1 == item2)
                {
                    if (ic.item2 == item1 || ic.item2 == item2)
                    {
                        // Inputs are removed by the combination's own references unless it keeps
                        // them; the result goes in through addItem, which also counts an action
                        // and queues centering.
                        if (!ic.keepItem1) deleteItem(ic.item1);
                        if (!ic.keepItem2) deleteItem(ic.item2);

                        addItem(ic.result);
                        EscapeGame.cursor.removeItem();

                        MainGame.showMessage("Created '" + ic.result.name + "'", true);
                        MainGame.showingCreationMessage = true;
                        return;
                    }
                }
            }
            
            //no combination found
            MainGame.showMessage("These items do not combine", true);
            // With no match, the carried item is still released from the cursor.
            EscapeGame.cursor.removeItem();
        }

        public bool someItemAreaHasFocus()
        {
            foreach (Item item in items)
            {
                if (item.inventoryArea.hasCursorFocus)
                {
                    return true;
                }
            }
            return false;
        }

        public void Cleanup()
        {
            items.Clear();
            // After this, Tick, Draw and the item methods can't run, as they all read items.
            items = null;
            topItem = null;
            bottomItem = null;
        }
    }
}
