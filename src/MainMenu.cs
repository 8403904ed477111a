/*
 * A main menu built as a small state machine: each initMenu method sets currentScreen, resets the
 * fade overlay and points the tickCurMenu and drawCurMenu delegates at one screen's handlers. Tick
 * and Draw call those delegates on every frame, so an initMenu method must run before them; the
 * constructor, LoadContent and Display do not set them. The screens are the title screen
 * (confirmation requests a storage device), the mode choices, the mode explanation, purchase and
 * medals. Confirming on the explanation screen fades the theme music and drops three countdown
 * numbers 700 ms apart. After the last one the menu cleans itself up and asks for the load screen
 * that starts the game. Every screen change also fades a black overlay out over several ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class MainMenu : Tickable, Drawable
    {
        /// <summary>
        /// Screen identifiers stored in currentScreen by the initMenu methods.
        /// </summary>
        public const int START_GAME = 1;
        public const int GAME_CHOICES = 2;
        public const int EXPLAIN_GAME = 3;
        public const int PURCHASE = 4;
        public const int MEDALS = 5;

        public ContentManager content;
        Texture2D menuBackground;
        Texture2D menu1, menu2, menu4, menu5;
        Texture2D graphicStartGame;
        Texture2D btnMedalsTexture;
        Texture2D btnExitTexture;
        Texture2D btnPurchaseTexture;
        Texture2D btnNormalTexture;
        Texture2D btnClassicTexture;
        Texture2D num1Texture;
        Texture2D num2Texture;
        Texture2D num3Texture;
        Vector2 startGamePosition;
        SoundEffect themeSong;
        public SoundEffectInstance themeSongInstance;
        ButtonManager mainButtonManager;
        Button btnNormal, btnClassic, btnMedals, btnExit, btnPurchase;
        /// <summary>
        /// Delegate types for the current screen's draw and tick handlers.
        /// </summary>
        delegate void drawMenu(SpriteBatch spriteBatch);
        delegate void tickMenu(GameTime gameTime);
        /// <summary>
        /// Countdown state: the numbers dropped so far, their textures in drop order, the index of
        /// the next one and the milliseconds since the last drop.
        /// </summary>
        List<DropNumber> dropNumbers;
        List<Texture2D> dropNumberTextures;
        bool droppingNumbers;
        int curNumberIndex;
        float numberTimer;
        /// <summary>
        /// Once set, the music fades and the explanation screen stops reacting to input.
        /// </summary>
        bool fadeMusic;

        /// <summary>
        /// Overlay opacity in percent, from 0 to 100; every initMenu sets it to 100 and Tick lowers
        /// it by fadeAmount.
        /// </summary>
        public int blackAlpha;
        int fadeAmount;
        int currentScreen;
        float themeVolume;

        Vector2 bestTimePosition;
        Vector2 bestTimePosition2;
        public bool forcePurchaseScreen;

        public Vector2 medalNoticeLocation;
        public string medalNotice;
        public ButtonManager medalButtonManager;

        tickMenu tickCurMenu;
        drawMenu drawCurMenu;

        bool activeValue;
        public bool active
        {
            get
            {
                return this.activeValue;
            }
            set
            {
                this.activeValue = value;
            }
        }

        bool needsDrawnValue;
        public bool needsDrawn
        {
            get
            {
                return this.needsDrawnValue;
            }
            set
            {
                this.needsDrawnValue = value;
            }
        }

        bool visibleValue;
        public bool visible
        {
            get
            {
                return this.visibleValue;
            }
            set
            {
                this.visibleValue = value;
            }
        }

        bool canBePausedValue;
        public bool canBePaused
        {
            get
            {
                return this.canBePausedValue;
            }
            set
            {
                this.canBePausedValue = value;
            }
        }

        public MainMenu()
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;
            // The menu has its own ContentManager over the game's services, rooted at "Content".
            content = new ContentManager(EscapeGame.services);
            content.RootDirectory = "Content";

            bestTimePosition = new Vector2(200, 550);
            // The second best-time line sits 30 pixels below the label.
            bestTimePosition2 = bestTimePosition + new Vector2(0, 30);
        }

        public void LoadContent()
        {
            menuBackground = content.Load<Texture2D>("menu_bg");

            menu1 = content.Load<Texture2D>("menu1");
            menu2 = content.Load<Texture2D>("menu2");
            menu4 = content.Load<Texture2D>("menu4");
            menu5 = content.Load<Texture2D>("menu5");

            themeSong = content.Load<SoundEffect>("Audio/themeloop");
            themeSongInstance = themeSong.CreateInstance();
            // The theme loops until Cleanup stops it.
            themeSongInstance.IsLooped = true;

            graphicStartGame = content.Load<Texture2D>("press_start");

            btnNormalTexture = content.Load<Texture2D>("choice_normal");
            btnClassicTexture = content.Load<Texture2D>("choice_classic");
            btnMedalsTexture = content.Load<Texture2D>("choice_medals");
            btnExitTexture = content.Load<Texture2D>("choice_exit");
            btnPurchaseTexture = content.Load<Texture2D>("choice_purchase");

            // The start graphic is centred horizontally at 60% of the screen height.
            startGamePosition = new Vector2((EscapeGame.GAME_WIDTH / 2) - (graphicStartGame.Width / 2), EscapeGame.GAME_HEIGHT * 0.6f);

            num1Texture = content.Load<Texture2D>("num1");
            num2Texture = content.Load<Texture2D>("num2");
            num3Texture = content.Load<Texture2D>("num3");
            dropNumbers = new List<DropNumber>();
            dropNumberTextures = new List<Texture2D>();
            // Added in reverse name order, so index 0 is the first number dropped.
            dropNumberTextures.Add(num3Texture);
            dropNumberTextures.Add(num2Texture);
            dropNumberTextures.Add(num1Texture);
        }

        /// <summary>
        /// Resets the countdown and the fade and starts the theme at volume 0.2; it does not choose
        /// a screen.
        /// </summary>
        public void Display()
        {
            active = true;
            needsDrawn = true;
            droppingNumbers = false;
            fadeMusic = false;
            themeVolume = 0.2f;
            curNumberIndex = 0;
            blackAlpha = 100;
            fadeAmount = 7;
            themeSongInstance.Volume = themeVolume;
            themeSongInstance.Play();
        }

        public void initMenu1()
        {
            blackAlpha = 100;
            currentScreen = START_GAME;
            tickCurMenu = tickMenu1;
            drawCurMenu = drawMenu1;
        }

        public void tickMenu1(GameTime gameTime)
        {
            if (EscapeGame.managingStorage) return; //storage interface is active, do not handle any keypresses.

            //set activePlayer
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState state = GamePad.GetState(i);
                if (state.IsButtonDown(Buttons.Start) || state.IsButtonDown(Buttons.A))
                {
                    // The break keeps the first pad, checked from One to Four, that holds Start or
                    // A.
                    EscapeGame.activePlayer = i;
                    break;
                }
            }

            if (EscapeGame.singleConfirmationPress())
            {
                // A confirmation on the title screen only requests a storage device; this method
                // does not change the screen.
                EscapeGame.Game.getStorageDevice();
            }
        }

        public void drawMenu1(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(menu1, Vector2.Zero, Color.White);
            spriteBatch.Draw(graphicStartGame, startGamePosition, Color.White);
        }

        public void initMenu2()
        {
            blackAlpha = 100;
            currentScreen = GAME_CHOICES;

            // The choices are stacked 60 pixels apart starting at half the screen height, and new
            // buttons and a new manager are built each time this screen opens.
            btnNormal = new Button(btnNormalTexture, new Vector2(EscapeGame.GAME_WIDTH / 2, EscapeGame.GAME_HEIGHT * 0.5f), true);
            btnNormal.click = clickBtnNormal;
            btnClassic = new Button(btnClassicTexture, new Vector2(EscapeGame.GAME_WIDTH / 2, btnNormal.desiredCenterPoint.Y + 60), true);
            btnClassic.click = clickBtnClassic;
            btnMedals = new Button(btnMedalsTexture, new Vector2(EscapeGame.GAME_WIDTH / 2, btnClassic.desiredCenterPoint.Y + 60), true);
            btnMedals.click = clickBtnMedals;
            btnExit = new Button(btnExitTexture, new Vector2(EscapeGame.GAME_WIDTH / 2, btnMedals.desiredCenterPoint.Y + 60), true);
            btnExit.click = clickBtnExit;

            mainButtonManager = new ButtonManager();
            mainButtonManager.addButton(btnNormal);
            mainButtonManager.addButton(btnClassic);
            mainButtonManager.addButton(btnMedals);
            mainButtonManager.addButton(btnExit);

            // The purchase button exists only in trial mode, below Exit.
            if (Guide.IsTrialMode)
            {
                btnPurchase = new Button(btnPurchaseTexture, new Vector2(EscapeGame.GAME_WIDTH / 2, btnExit.desiredCenterPoint.Y + 60), true);
                btnPurchase.click = clickBtnPurchase;
                mainButtonManager.addButton(btnPurchase);
            }

            // Activated after every button, including the optional purchase one, has been added.
            mainButtonManager.Activate();

            if (EscapeGame.saveFile.bestTimeDisplay == "")
            {
                // Classic mode is dimmed while no best time is recorded, the same condition
                // clickBtnClassic uses to refuse it.
                btnClassic.alpha = .3f;
            }

            tickCurMenu = tickMenu2;
            drawCurMenu = drawMenu2;
        }

        public void tickMenu2(GameTime gameTime)
        {
            if (EscapeGame.ALLOW_MANUAL_ERASE)
            {
                // Back creates a fresh save file only when manual erasing is enabled and no dialog
                // is open.
                if (EscapeGame.singlePadPress(Buttons.Back) && DialogBox.activeDialog == null)
                {
                    EscapeGame.Game.createNewSaveFile();
                    DialogBox dialog = new DialogBox("New save file created");
                    dialog.createAsOk("");
                }
            }


            // Cancel returns to the title screen only while no dialog is open.
            if (DialogBox.activeDialog == null && EscapeGame.singleCancelPress())
                initMenu1();

            mainButtonManager.Tick(gameTime);
        }

        public void drawMenu2(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(menu1, Vector2.Zero, Color.White);
            mainButtonManager.Draw(spriteBatch);
            
        }

        public void clickBtnNormal()
        {
            EscapeGame.classicMode = false;
            initMenu3();
        }

        public void clickBtnClassic()
        {
            // Classic mode stays locked until a best time display exists; until then only a notice
            // dialog is shown.
            if (EscapeGame.saveFile.bestTimeDisplay == "")
            {
                DialogBox dialog = new DialogBox("Finish Normal Mode to unlock Classic Mode!");
                dialog.createAsOk("");
            }
            else
            {
                EscapeGame.classicMode = true;
                initMenu3();
            }
        }

        public void clickBtnMedals()
        {
            initMenu5();
        }

        public void clickBtnExit()
        {
            DialogBox dialog = new DialogBox("Exit to the Dashboard?");
            dialog.createAsYesNo("EXITGAME", "");
        }

        public void clickBtnPurchase()
        {
            initMenu4();
        }

        public void initMenu3()
        {
            blackAlpha = 100;
            currentScreen = EXPLAIN_GAME;
            tickCurMenu = tickMenu3;
            drawCurMenu = drawMenu3;
        }

        public void tickMenu3(GameTime gameTime)
        {
            // Both presses are ignored once the countdown has started, so it can be neither
            // cancelled nor restarted.
            if (EscapeGame.singleCancelPress() && !fadeMusic)
                initMenu2();

            if (EscapeGame.singleConfirmationPress() && !fadeMusic)
            {
                fadeMusic = true;

                droppingNumbers = true;
                // The first number drops at once; Tick drops the rest.
                DropNextNumber();
            }
        }

        public void drawMenu3(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(menu2, Vector2.Zero, Color.White);
            // The best time is drawn only when it is below int.MaxValue.
            if (EscapeGame.saveFile.bestTime < int.MaxValue)
            {
                spriteBatch.DrawString(EscapeGame.stencilFont, "Best Time:", bestTimePosition, Color.White);
                spriteBatch.DrawString(EscapeGame.stencilFontLarge, EscapeGame.saveFile.bestTimeDisplay, bestTimePosition2, Color.Red);
            } 
        }

        public void DropNextNumber()
        {
            // curNumberIndex must be below the texture count here; Tick checks it before each
            // later call.
            Texture2D displayTexture = dropNumberTextures[curNumberIndex];
            // Each number is centred horizontally at y = 475.
            DropNumber next = new DropNumber(displayTexture, new Vector2(EscapeGame.GAME_WIDTH / 2 - displayTexture.Width / 2, 475));
            dropNumbers.Add(next);
            curNumberIndex++;
        }

        public void initMenu4()
        {
            blackAlpha = 100;
            currentScreen = PURCHASE;
            tickCurMenu = tickMenu4;
            drawCurMenu = drawMenu4;
        }

        public void tickMenu4(GameTime gameTime)
        {
            // Input is ignored while a dialog is open.
            if (DialogBox.activeDialog != null) return;
            if (EscapeGame.singleCancelPress())
                initMenu2();
            else if (EscapeGame.singleConfirmationPress())
            {
                // The signed-in gamer for the active pad may be null; both that case and a gamer
                // without purchase rights get an error dialog instead of the marketplace.
                SignedInGamer gamer = Gamer.SignedInGamers[EscapeGame.activePlayer];
                if (gamer == null || !gamer.Privileges.AllowPurchaseContent)
                {
                    DialogBox purchaseErr = new DialogBox("Please sign in to an account that can purchase content!");
                    purchaseErr.createAsOk("");
                }
                else
                    Guide.ShowMarketplace(EscapeGame.activePlayer);
            }
            
            // Checked every tick, so the screen returns to the choices as soon as the game is no
            // longer in trial mode.
            if (!Guide.IsTrialMode)
                initMenu2();
        }

        public void drawMenu4(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(menu4, Vector2.Zero, Color.White);
        }

        public void initMenu5()
        {
            blackAlpha = 100;
            currentScreen = MEDALS;
            medalNotice = "[ONLY UNLOCKED IN FULL GAME!]";
            // The notice is drawn only in trial mode.
            medalNoticeLocation = new Vector2(410, 90);
            Vector2 nextMedalPosition = new Vector2(200, 190);
            medalButtonManager = new ButtonManager();

            foreach (Medal m in Medal.medals)
            {
                medalButtonManager.addButton(new MedalButton(m.graphic, nextMedalPosition, true, m));
                // Each medal button sits 3 pixels less than its graphic's height below the
                // previous one; with 80-pixel graphics they start at y 190, 267, 344 and so on.
                nextMedalPosition.Y += m.graphic.Height - 3;
            }
            medalButtonManager.Activate();

            tickCurMenu = tickMenu5;
            drawCurMenu = drawMenu5;
        }

        public void tickMenu5(GameTime gameTime)
        {
            medalButtonManager.Tick(gameTime);

            if (EscapeGame.singleCancelPress())
            {
                initMenu2();
            }
        }

        public void drawMenu5(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(menu5, Vector2.Zero, Color.White);
            medalButtonManager.Draw(spriteBatch);
            if (Guide.IsTrialMode)
            {
                spriteBatch.DrawString(EscapeGame.stencilFont, medalNotice, medalNoticeLocation, Color.Crimson);
            }
        }

        public void Tick(GameTime gameTime)
        {
            // The current screen handles input before the shared music, countdown and fade
            // updates.
            tickCurMenu(gameTime);

            if (fadeMusic && themeVolume > 0.0f)
            {
                // The volume shrinks by 4% per tick, for example 0.2, 0.192, 0.184, and is clamped
                // to 0 to 0.4 before it is applied.
                themeVolume *= 0.96f;
                if (themeSongInstance != null)
                    themeSongInstance.Volume = MathHelper.Clamp(themeVolume, 0, 0.4f);
            }

            if (droppingNumbers)
            {
                // Accumulates milliseconds between drops.
                numberTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                foreach (DropNumber num in dropNumbers)
                {
                    // Every number dropped so far keeps ticking.
                    num.Tick(gameTime);
                }

                if (numberTimer >= 700)
                {
                    numberTimer = 0;
                    // Trace: confirmation drops the first number, 700 ms later the second, after
                    // 1400 ms the third; at 2100 ms curNumberIndex equals the count of 3, so the
                    // menu is cleaned up and the load screen requested.
                    if (curNumberIndex == dropNumberTextures.Count)
                    {
                        Cleanup();
                        EscapeGame.showLoadScreen(LoadScreen.MAIN_GAME);
                    }
                    else
                        DropNextNumber();
                }
            }

            // With fadeAmount 7 the overlay goes 100, 93 and so on down to 2; the next step gives
            // -5, which is clamped to 0.
            if (blackAlpha > 0)
                blackAlpha -= fadeAmount;
            if (blackAlpha < 0)
                blackAlpha = 0;

        }

        /// <summary>
        /// Layers from back to front: shared background, current screen, countdown numbers, then
        /// the black overlay.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(menuBackground, Vector2.Zero, Color.White);
            drawCurMenu(spriteBatch);

            if (droppingNumbers)
            {
                foreach (DropNumber num in dropNumbers)
                {
                    num.Draw(spriteBatch);
                }
            }

            // blackAlpha is turned into a 0 to 1 multiplier for the overlay colour.
            spriteBatch.Draw(EscapeGame.blackFill, EscapeGame.blackFillRect, Color.White * (blackAlpha / 100.0f));
        }

        public void Cleanup()
        {
            // Stopping the theme and clearing both flags ends the menu's ticking and drawing.
            themeSongInstance.Stop();
            active = false;
            needsDrawn = false;
        }
    }

}
