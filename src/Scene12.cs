/*
 * Runs the trunk scene, which stays dark until the player clicks in it with the flashlight that
 * has batteries; that item is used up and the scene lights. While dark, only the first movement
 * area is ticked and base.Tick is skipped, so the screwdriver pickup and other registered areas
 * don't respond, and Draw lays a 65% black layer over everything. Once lit, clicking the light
 * cover with the loaded flashlight, knife or screwdriver breaks it, after which the key pickup is
 * shown and active. The trunk lid is ticked and drawn only while MainGame.trunkUnlocked is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace EscapeTheCar
{
    class Scene12 : Scene
    {
        /// <summary>
        /// Set once by the loaded flashlight and never cleared here; it gates every interaction
        /// other than leaving.
        /// </summary>
        public bool lit;
        /// <summary>
        /// Set when the cover is struck; it shows the broken-light image and enables the key
        /// pickup.
        /// </summary>
        public bool lightBroken;
        public Rectangle lightBreakRect;
        public Texture2D brokenLightGraphic;

        /// <summary>
        /// Only screwdriverPickup goes into itemPickupAreas; keyPickup is ticked and drawn by this
        /// class alone, and only after the light is broken.
        /// </summary>
        public ItemPickupArea keyPickup, screwdriverPickup;
        public TrunkLid trunkLid;

        public Scene12(SceneManager manager)
        {
            ID = TRUNK;
            zoomOutScene = BACK;
            this.manager = manager;
            lit = false;
        }

        public override void init()
        {
            screwdriverPickup = new ItemPickupArea(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height,
                Item.SCREWDRIVER, EscapeGame.getTexture("Scenes and Items/screwdriver_pickup", manager.content));

            keyPickup = new ItemPickupArea(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height,
                Item.KEY, EscapeGame.getTexture("Scenes and Items/ignition_key_pickup", manager.content));

            screwdriverPickup.setPixelCollision();
            keyPickup.setPixelCollision();

            itemPickupAreas.Add(screwdriverPickup);

            // Added as this scene's first movement area, which the dark branch of Tick reaches by
            // index 0: a 75-pixel strip along the bottom leading to BACK.
            movementAreas.Add(new MovementArea(this, 0, SceneManager.sceneRect.Height - 75, SceneManager.sceneRect.Width, 75, BACK, Cursor.MOVE_BACK));

            // Unlike the pickups, this rectangle is offset by the scene's screen origin, because
            // Tick tests it directly against the cursor position.
            lightBreakRect = new Rectangle(
                SceneManager.sceneRect.X + 100, SceneManager.sceneRect.Y + 290,
                70, 100);

            lightBroken = false;
            brokenLightGraphic = EscapeGame.getTexture("Scenes and Items/light_break", MainGame.content);

            trunkLid = new TrunkLid(this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height);

            base.init();
        }

        public override void Tick(GameTime gameTime)
        {
            if (!lit)
            {
                // Any click inside the scene counts; the carried item decides the outcome, and
                // carrying anything else does nothing.
                if (EscapeGame.singleActionPress() && SceneManager.sceneRect.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y))
                {
                    if (EscapeGame.cursor.attachedItem == Item.FLASHLIGHT_BATTERIES)
                    {
                        lit = true;
                        EscapeGame.cursor.removeItem();
                        MainGame.sfxClick.Play();

                        MainGame.actionsTaken++;
                    }
                    else if (EscapeGame.cursor.attachedItem == Item.FLASHLIGHT)
                    {
                        MainGame.showMessage("There are no batteries in the flashlight", true);
                    }
                    else if (EscapeGame.cursor.state == Cursor.NEUTRAL)
                    {
                        MainGame.showMessage("It's too dark to see anything", true);
                    }
                }

                // Leaving is the only action possible while dark.
                movementAreas[0].Tick(gameTime);
            }
            //lit
            else
            {
                if (!lightBroken)
                {
                    if (EscapeGame.singleActionPress() && lightBreakRect.Contains((int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y))
                    {
                        // Any of these three items breaks the cover and is consumed.
                        if (EscapeGame.cursor.attachedItem == Item.FLASHLIGHT_BATTERIES || EscapeGame.cursor.attachedItem == Item.KNIFE || EscapeGame.cursor.attachedItem == Item.SCREWDRIVER)
                        {
                            EscapeGame.cursor.removeItem();
                            lightBroken = true;
                            MainGame.sfxBash.Play();

                            MainGame.actionsTaken++;
                        }
                        else if (EscapeGame.cursor.state == Cursor.NEUTRAL)
                        {
                            MainGame.showMessage("The cover looks cracked", true);
                        }
                    }
                }
                else
                {
                    // The key can only be picked up once the cover is broken.
                    keyPickup.Tick(gameTime);
                }

                if (MainGame.trunkUnlocked)
                    trunkLid.Tick(gameTime);

                // Registered areas, including the screwdriver pickup, are ticked only once lit.
                base.Tick(gameTime);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sceneBG, SceneManager.sceneRect, Color.White);

            if (lightBroken)
            {
                spriteBatch.Draw(brokenLightGraphic, SceneManager.sceneRect, Color.White);
                keyPickup.Draw(spriteBatch);
            }

            if (MainGame.trunkUnlocked)
                trunkLid.Draw(spriteBatch);

            base.Draw(spriteBatch);

            if (EscapeGame.SHOW_EXAMINE_RECTS)
            {
                spriteBatch.Draw(EscapeGame.redFill, lightBreakRect, Color.White * 0.2f);
            }

            // Drawn last so the darkness covers the background, pickups and base-drawn areas.
            if (!lit)
                spriteBatch.Draw(EscapeGame.blackFill, SceneManager.sceneRect, Color.White * 0.65f);
        }

        public override void Cleanup()
        {
            // keyPickup is held only by this field, not in the base area lists.
            keyPickup = null;
            base.Cleanup();
        }
    }
}
