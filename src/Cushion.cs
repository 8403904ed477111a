/*
 * The cushion on the car seat, driven by five numbered states that set both its picture and its
 * pixel hit shape. Cutting both straps with the knife, in either order, moves it from NORMAL
 * through one torn side to ALL_TORN. After that an empty cursor toggles it between ALL_TORN and
 * REMOVED. Every state change adds one to the action count, and each knife cut plays the rip
 * sound.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class Cushion : CursorArea
    {
        public const int NORMAL = 1;
        public const int LEFT_TORN = 2;
        public const int RIGHT_TORN = 3;
        public const int ALL_TORN = 4;
        /// <summary>
        /// States are plain ints 1 to 5, stored in cushionState.
        /// </summary>
        public const int REMOVED = 5;

        public Texture2D graphicNormal;
        public Texture2D graphicLeftTear;
        public Texture2D graphicRightTear;
        public Texture2D graphicAllTear;
        public Texture2D graphicRemoved;

        public Rectangle rectLeftStrap;
        public Rectangle rectRightStrap;

        public int cushionState;

        public Cushion(Scene scene, int x, int y, int width, int height)
            : base(scene, x, y, width, height)
        {
            graphicNormal = EscapeGame.getTexture("Scenes and Items/cushion1", MainGame.content);
            graphicLeftTear = EscapeGame.getTexture("Scenes and Items/cushion2", MainGame.content);
            graphicRightTear = EscapeGame.getTexture("Scenes and Items/cushion3", MainGame.content);
            graphicAllTear = EscapeGame.getTexture("Scenes and Items/cushion4", MainGame.content);
            graphicRemoved = EscapeGame.getTexture("Scenes and Items/cushion5", MainGame.content);

            // Strap hit areas are offsets from the scene rectangle; the two 70x35 boxes span x+400
            // to x+470 and x+580 to x+650 and do not overlap.
            rectLeftStrap = new Rectangle(SceneManager.sceneRect.X + 400, SceneManager.sceneRect.Y + 347, 70, 35);
            rectRightStrap = new Rectangle(SceneManager.sceneRect.X + 580, SceneManager.sceneRect.Y + 347, 70, 35);

            // pixelCollisionTexture also serves as the drawn image, so each state change must swap
            // it to keep picture and hit shape in step.
            collisionType = PIXEL;
            cushionState = NORMAL;
            pixelCollisionTexture = graphicNormal;
        }

        public override void Tick(GameTime gameTime)
        {
            base.Tick(gameTime);
        }

        public override void cursorActivate()
        {
            // Set on every activation, whatever the cursor holds or whether the state changes.
            EscapeGame.disableActionInput = true;
            if (EscapeGame.cursor.state == Cursor.NEUTRAL)
            {
                // An empty cursor can only lift or replace the cushion once both straps are cut;
                // in any earlier state it just shows a hint.
                if (cushionState == ALL_TORN)
                {
                    cushionState = REMOVED;
                    pixelCollisionTexture = graphicRemoved;
                    MainGame.actionsTaken++;
                }
                else if (cushionState == REMOVED)
                {
                    cushionState = ALL_TORN;
                    pixelCollisionTexture = graphicAllTear;
                    MainGame.actionsTaken++;
                }
                else
                {
                    MainGame.showMessage("The cushion feels loose",true);
                }
            }
            else if (EscapeGame.cursor.attachedItem == Item.KNIFE)
            {
                // Cursor coordinates are truncated to ints for the test. Example: in NORMAL, a
                // knife at scene offset (600,360) is inside the right strap and gives RIGHT_TORN.
                if (rectRightStrap.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y))
                {
                    // Cutting an already cut strap, or clicking outside both straps, changes
                    // nothing.
                    if (cushionState == NORMAL)
                    {
                        cushionState = RIGHT_TORN;
                        pixelCollisionTexture = graphicRightTear;
                        MainGame.sfxRip.Play();
                        MainGame.actionsTaken++;
                    }
                    else if (cushionState == LEFT_TORN)
                    {
                        cushionState = ALL_TORN;
                        pixelCollisionTexture = graphicAllTear;
                        MainGame.sfxRip.Play();
                        MainGame.actionsTaken++;
                    }
                }
                else if (rectLeftStrap.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y))
                {
                    if (cushionState == NORMAL)
                    {
                        cushionState = LEFT_TORN;
                        pixelCollisionTexture = graphicLeftTear;
                        MainGame.sfxRip.Play();
                        MainGame.actionsTaken++;
                    }
                    else if (cushionState == RIGHT_TORN)
                    {
                        cushionState = ALL_TORN;
                        pixelCollisionTexture = graphicAllTear;
                        MainGame.sfxRip.Play();
                        MainGame.actionsTaken++;
                    }
                }
                
            }
        }
        public override void cursorOver()
        {
        }
        public override void cursorOut()
        {
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Stretches the current state texture to the hitbox.
            spriteBatch.Draw(pixelCollisionTexture, hitbox, Color.White);
            // Debug overlay: tints both strap areas red at 20% opacity.
            if (EscapeGame.SHOW_EXAMINE_RECTS)
            {
                spriteBatch.Draw(EscapeGame.redFill, rectLeftStrap, Color.White * 0.2f);
                spriteBatch.Draw(EscapeGame.redFill, rectRightStrap, Color.White * 0.2f);
            }
        }
    }
}
