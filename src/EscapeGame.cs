/*
 * Hosts the whole game: it keeps shared state in static fields and runs a frame loop over two
 * active lists, one of objects to tick and one of objects to draw. Screens such as the intro, main
 * menu, game, load screen and pause overlay are never added to those lists directly. They go into
 * tickQueue and drawQueue, which Update merges in at the start of the next frame. Storage follows
 * one chain: getStorageDevice opens the selector, its callback calls openSaveFile, that either
 * loads or creates the save file, and then the menu moves on. Input helpers compare this frame's
 * device state with the last one to detect single presses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace EscapeTheCar
{
    /// <summary>
    /// The constructor stores the running instance in the static Game field, which lets static
    /// helpers such as showLoadScreen reach the instance queues.
    /// </summary>
    public class EscapeGame : Game
    {
        /// <summary>
        /// saveGame and openSaveFile both use these two names. If they differ, the load finds no
        /// file and a fresh default save replaces it.
        /// </summary>
        public const string storageContainerName = "EscapeStorage";
        public const string storageFileName = "GameData.txt";

		GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        List<Drawable> drawList = new List<Drawable>();
        List<Tickable> tickList = new List<Tickable>();
        /// <summary>
        /// Anything added here joins the active lists only at the start of the next Update, so
        /// nothing is appended to tickList while the forward tick loop walks it.
        /// </summary>
        public List<Drawable> drawQueue = new List<Drawable>();
        public List<Tickable> tickQueue = new List<Tickable>();
        public static EscapeGame Game;
        public static MainGame mainGame;
        public static MainMenu mainMenu;
        public static ContentManager contentManager;
        public static GameServiceContainer services;
        public static Viewport viewport;
        /// <summary>
        /// The prev* states are copied from the cur* states at the end of each Update, so a press
        /// counts as new only in the first frame the button is down.
        /// </summary>
        public static MouseState curMouseState;
        public static MouseState prevMouseState;
        public static KeyboardState curKeyboardState;
        public static KeyboardState prevKeyboardState;
        public static GamePadState curGamepadState;
        public static GamePadState prevGamepadState;
        public static StorageDevice storageDevice;
        public static GamerPrivileges gamerPrivileges;
        public static int GAME_WIDTH;
        public static int GAME_HEIGHT;
        public static PlayerIndex activePlayer;
        /// <summary>
        /// DisplayMainMenu sets this. The end of the next Update consumes it once by calling
        /// ResetElapsedTime and clearing it.
        /// </summary>
        public static bool RESET_TIME = false;
        public static Rectangle rectTitlesafe;
        public float timer = 0;
        public float interval = 16.0f;
        /// <summary>
        /// setOverscan builds this matrix and Draw passes it to spriteBatch.Begin, so every drawn
        /// item is scaled and offset by it.
        /// </summary>
        public Matrix drawMatrix;
        public static List<float> screenSizes;
        public static int screenSizeIndex;
        public static SaveFile saveFile;
        /// <summary>
        /// Set when the storage selector is requested. It is cleared when the selector returns no
        /// usable device or when openSaveFile finishes.
        /// </summary>
        public static bool managingStorage = false;
        /// <summary>
        /// Guards storageDeviceCallback against a second call while one is still running.
        /// </summary>
        public static bool storageCallbackActive = false;
        public static bool classicMode = false;
        public static bool disableActionInput = false;
        public static LoadScreen loadScreen;

        /// <summary>
        /// These hold indexes into screenSizes, not percentages. Initialize sets them to 0, 1 and
        /// 2, which map to 0.9, 0.95 and 1.0.
        /// </summary>
        public static int PERCENT_90;
        public static int PERCENT_95;
        public static int PERCENT_100;

        /// <summary>
        /// Each fill is a single pixel. spriteBatch.Draw stretches it to any rectangle and tints it
        /// by the colour passed in.
        /// </summary>
        public static Texture2D blackFill;
        public static Texture2D whiteFill;
        public static Texture2D blueFill;
        public static Texture2D redFill;
        public static Texture2D greenFill;

        public static Rectangle blackFillRect;
        /// <summary>
        /// While false, Update ignores pause input. StartGame sets it true and DisplayMainMenu sets
        /// it false.
        /// </summary>
        public static bool canBePaused;
        /// <summary>
        /// While true, Update skips the Tick of every listed item whose own canBePaused is true.
        /// </summary>
        public static bool isPaused = false;
        public static SpriteFont stencilFont;
        public static SpriteFont stencilFontLarge;
        public static SpriteFont arialFont;
        public static SpriteFont digitalReadoutFont;
        public static Texture2D buttonHighlight;
        public static Cursor cursor;
        PauseScreen pauseScreen;

        /// <summary>
        /// The four border strips that lie outside the title-safe area. Draw overlays them only
        /// when SHOW_TITLESAFE is set.
        /// </summary>
        public static List<Rectangle> rectsTitlesafe;
        public static Vector2 memoryReadoutPosition;

        //dev settings
        public static bool SHOW_MOVEMENT_RECTS = false;
        public static bool SHOW_EXAMINE_RECTS = false;
        public static bool SIMULATE_TRIAL = false;
        public static bool ENABLE_MOUSE = false;
        public static bool SHOW_TITLESAFE = false;
        public static bool SHOW_MEM_USAGE = false;
        public static bool SHOW_CURSOR_POSITION = false;
        public static bool ALLOW_MANUAL_ERASE = false;

        public EscapeGame()
        {
            // Assigned first, because later setup reaches the instance through this static.
            Game = this;
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferHeight = 720;
			graphics.PreferredBackBufferWidth = 1280;
            Content.RootDirectory = "Content";
            contentManager = Content;
            services = Services;
            RESET_TIME = false;
            Guide.SimulateTrialMode = SIMULATE_TRIAL;

            // The Guide and the storage selector used below rely on the gamer services this
            // component provides.
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            viewport = graphics.GraphicsDevice.Viewport;
            GAME_WIDTH = viewport.Width;
            GAME_HEIGHT = viewport.Height;

            rectTitlesafe = new Rectangle(0, 0, GAME_WIDTH,GAME_HEIGHT);
            rectsTitlesafe = new List<Rectangle>();
            // The strips treat TitleSafeArea.X and Y as equal margins on both sides. With a
            // 1280x720 viewport and a safe area at (64, 36), the top strip is 1280x36 at the
            // origin, the right strip starts at x 1216 and is 64 wide, and the bottom strip starts
            // at y 684.
            rectsTitlesafe.Add(new Rectangle(0, 0, GAME_WIDTH, viewport.TitleSafeArea.Y)); //top rect
            rectsTitlesafe.Add(new Rectangle(0, 0, viewport.TitleSafeArea.X, GAME_HEIGHT)); //left rect
            rectsTitlesafe.Add(new Rectangle(GAME_WIDTH - viewport.TitleSafeArea.X, 0, viewport.TitleSafeArea.X, GAME_HEIGHT)); //right rect
            rectsTitlesafe.Add(new Rectangle(0, GAME_HEIGHT - viewport.TitleSafeArea.Y, GAME_WIDTH, viewport.TitleSafeArea.Y)); //bottom rect

            memoryReadoutPosition = new Vector2(GAME_WIDTH - 100, GAME_HEIGHT - 30);
            // Medal construction loads textures through contentManager, which the constructor has
            // already set.
            Medal.createMedals();
            screenSizes = new List<float> { 0.9f, 0.95f, 1.0f };
            PERCENT_90 = 0;
            PERCENT_95 = 1;
            PERCENT_100 = 2;
            // screenSizes and GAME_WIDTH/HEIGHT must exist before this call. Index 2 gives 1.0, so
            // the margin is (1 - 1.0) / 2 = 0 and the draw matrix is identity.
            setScreenSize(PERCENT_100);
            canBePaused = false;
            isPaused = false;
            activePlayer = PlayerIndex.One;
            // XNA calls LoadContent from base.Initialize, and LoadContent calls
            // mainMenu.LoadContent, so the menu must be created before the base call.
            mainMenu = new MainMenu();
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            stencilFont = Content.Load<SpriteFont>("stencil");
            stencilFontLarge = Content.Load<SpriteFont>("stencil_large");
            arialFont = Content.Load<SpriteFont>("Arial");
            digitalReadoutFont = Content.Load<SpriteFont>("digital_readout");
            cursor = new Cursor();
            // The cursor is added straight to the active tick list. It is not in drawList because
            // Draw renders it on its own after every other item.
            tickList.Add(cursor);
            cursor.visible = false;

            blackFill = new Texture2D(Game.GraphicsDevice, 1, 1);
            blackFill.SetData(new[] { Color.Black });
            blackFillRect = new Rectangle(0, 0, GAME_WIDTH, GAME_HEIGHT);

            whiteFill = new Texture2D(Game.GraphicsDevice, 1, 1);
            whiteFill.SetData(new[] { Color.White });

            blueFill = new Texture2D(Game.GraphicsDevice, 1, 1);
            blueFill.SetData(new[] { Color.Blue });

            redFill = new Texture2D(Game.GraphicsDevice, 1, 1);
            redFill.SetData(new[] { Color.Red });

            greenFill = new Texture2D(Game.GraphicsDevice, 1, 1);
            greenFill.SetData(new[] { Color.Green });

            // The pause screen's constructor loads textures and reads GAME_WIDTH/HEIGHT, so it
            // must come after Initialize has set them.
            pauseScreen = new PauseScreen();
            DialogBox.loadGraphics();
            buttonHighlight = Content.Load<Texture2D>("btnhighlight");
            mainMenu.LoadContent();
            // The intro screen only goes into the queues here. It first ticks and draws after the
            // next Update merges it.
            DisplayIntroScreens();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Calls the base first so components such as gamer services update before this frame's
            // input is read.
            base.Update(gameTime);

                curMouseState = Mouse.GetState();
                curKeyboardState = Keyboard.GetState();
                curGamepadState = GamePad.GetState(activePlayer);

                tickList.AddRange(tickQueue);
                tickQueue.Clear();
                drawList.AddRange(drawQueue);
                drawQueue.Clear();
                if (canBePaused)
                {
                    // Start, Escape and P all toggle the pause. Because these are single-press
                    // checks, holding the key toggles only once.
                    if (singlePadPress(Buttons.Start) || singleKeyPress(Keys.Escape) || singleKeyPress(Keys.P))
                    {
                        if (isPaused)
                            unpauseGame();
                        else
                            pauseGame();
                    }
                    // Opening the Guide forces a pause but never unpauses. Resuming still needs
                    // the toggle or the resume button.
                    if (Guide.IsVisible && !isPaused)
                        pauseGame();
                }

                //order is SUPER important
                for (int i = tickList.Count - 1; i >= 0; i--) //backward, removes an item from our active list if its no longer active
                {
                    if (!tickList[i].active)
                        tickList.RemoveAt(i);
                }
                for (int i = 0; i < tickList.Count; i++) //forward, ticks everything that isn't held by the pause
                {
                    if (isPaused == true && tickList[i].canBePaused == true)
                    {
                       
                    }
                    else
                        tickList[i].Tick(gameTime);
                }
                // Copied after every Tick has run, so all ticks in this frame compared against the
                // same previous state.
                prevMouseState = curMouseState;
                prevKeyboardState = curKeyboardState;
                prevGamepadState = curGamepadState;
                if (RESET_TIME)
                {
                    // ResetElapsedTime makes game timing restart from now instead of counting the
                    // time spent before this point.
                    ResetElapsedTime();
                    RESET_TIME = false;
                }

                //flags can only be set to true in the very restricted scope of the input phase of Update, and then set false during the update phase.
                //this prevents things like a secondary mouse click happening through a single action because the item was moved away at the end of the frame, or a dialog box
                //that loaded and processed a button click accidentally passing that click through to the game. 
                disableActionInput = false;
        }

        public void getStorageDevice()
        {
            // Nothing happens while the Guide is visible and managingStorage stays unchanged, so
            // the caller has to ask again later.
            if (!Guide.IsVisible)
            {
                managingStorage = true;
                StorageDevice.BeginShowSelector(storageDeviceCallback, null);
            }
        }

        //we may receive multiple calls to this --> appears to happen if the player accepts/cancels the device chooser mcuh faster than it's opening
        public void storageDeviceCallback(IAsyncResult result)
        {
            // The flag is set and cleared inside this one call, and openSaveFile runs
            // synchronously within it. It therefore blocks only a call that overlaps one still in
            // progress.
            if (storageCallbackActive)
                return;

            storageCallbackActive = true;
            storageDevice = StorageDevice.EndShowSelector(result);
            // A null or disconnected device, such as after the selector is cancelled, only clears
            // managingStorage. saveFile keeps whatever it held before.
            if (storageDevice != null && storageDevice.IsConnected)
                openSaveFile();
            else
                managingStorage = false;

            storageCallbackActive = false;
        }

        /// <summary>
        /// Replaces any loaded data with a default SaveFile and writes it at once, so the next
        /// openSaveFile finds a readable file.
        /// </summary>
        public void createNewSaveFile()
        {
            Debug.WriteLine("new save file created");
            saveFile = new SaveFile();
            saveGame();
        }

        public void saveGame()
        {
            // With no connected device this returns without writing, so changes stay in memory
            // only.
            if (storageDevice != null && storageDevice.IsConnected)
            {
                IAsyncResult res = storageDevice.BeginOpenContainer(storageContainerName, null, null);
                // Blocks the calling thread until the container is open.
                res.AsyncWaitHandle.WaitOne();
                using (StorageContainer container = storageDevice.EndOpenContainer(res))
                {
                    res.AsyncWaitHandle.Close();
                    // Removes any existing file first, then serializes the whole SaveFile as XML
                    // into a new one.
                    if (container.FileExists(storageFileName))
                        container.DeleteFile(storageFileName);
                    Stream writeStream = container.CreateFile(storageFileName);
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SaveFile));
                    serializer.Serialize(writeStream, saveFile);
                    writeStream.Close();
                }
            }
        }

        /// <summary>
        /// storageDevice must be non-null here. The only shown caller, storageDeviceCallback,
        /// checks that before calling.
        /// </summary>
        public void openSaveFile()
        {
            Debug.WriteLine("opening save file");
            IAsyncResult res = storageDevice.BeginOpenContainer(storageContainerName, null, null);
            res.AsyncWaitHandle.WaitOne();
            // Creation is deferred until after the using block, because saveGame opens the same
            // container itself rather than while this one is still open.
            bool fileIsNew = false;
            using (StorageContainer container = storageDevice.EndOpenContainer(res))
            {
                res.AsyncWaitHandle.Close();
                if (container.FileExists(storageFileName))
                {
                    try
                    {
                        using (Stream readStream = container.OpenFile(storageFileName, FileMode.Open))
                        {
                            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SaveFile));
                            saveFile = (SaveFile)serializer.Deserialize(readStream);
                        }
                    }
                    catch (Exception e) //fail safe for developing while i frequently revise my save file class
                    {
                        Debug.WriteLine(e.Message);
                        // Any read or deserialization error is treated like a missing file. A
                        // default save then overwrites the unreadable one.
                        fileIsNew = true;
                    }
                }
                else
                    fileIsNew = true;
            }
            if (fileIsNew)
                createNewSaveFile();
            managingStorage = false;
            // Both a loaded and a newly created save end by moving the main menu on.
            mainMenu.initMenu2();
        }

        public static bool singlePadPress(Buttons button)
        {
            // Holding A for three frames returns true only in the first frame.
            return curGamepadState.IsButtonDown(button) && prevGamepadState.IsButtonUp(button);
        }

        public static bool singleKeyPress(Keys key)
        {
            return curKeyboardState.IsKeyDown(key) && !prevKeyboardState.IsKeyDown(key);
        }

        public static bool holdingButton(Buttons button)
        {
            return curGamepadState.IsButtonDown(button);
        }

        public static bool holdingKey(Keys key)
        {
            return curKeyboardState.IsKeyDown(key);
        }

        public static bool singleActionPress()
        {
            // While set, clicks and A presses are ignored for the rest of the current frame.
            if (disableActionInput)
                return false;
            // Either an A press or a fresh left mouse button press counts, whatever ENABLE_MOUSE
            // holds.
            return (singlePadPress(Buttons.A) || (curMouseState.LeftButton == ButtonState.Pressed && prevMouseState.LeftButton == ButtonState.Released));
        }

        public static bool singleConfirmationPress()
        {
            return singlePadPress(Buttons.A) || singlePadPress(Buttons.Start);
        }

        public static bool singleCancelPress()
        {
            return singlePadPress(Buttons.B) || singlePadPress(Buttons.Back);
        }

        /// <summary>
        /// Dereferences mainGame, so this must only run during a game. Update calls it only while
        /// canBePaused is true, which StartGame sets after creating mainGame.
        /// </summary>
        public void pauseGame()
        {
            isPaused = true;
            pauseScreen.Display();
            cursor.visible = false;
            mainGame.ambienceInstance.Pause();
            // The overlay is queued again on every pause. Cleanup clears its flags on unpause, so
            // the lists drop it each time.
            tickQueue.Add(pauseScreen);
            drawQueue.Add(pauseScreen);
        }

        public void unpauseGame()
        {
            isPaused = false;
            cursor.visible = true;
            // The overlay is not removed here. Clearing its flags lets the next Update and Draw
            // prune it from the lists.
            pauseScreen.Cleanup();
            mainGame.ambienceInstance.Play();
            // Settings that the pause screen changes, the tick sound and the screen size, are only
            // written to storage at this point.
            saveGame(); //we need to preserve the fact that it's turned off when we pause it.
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, drawMatrix);

            // Walks backwards so that removing an item does not shift the indexes still to be
            // visited.
            for (int i = drawList.Count - 1; i >=0; i--) //backward, removes an item from our active list if its no longer active
            {
                if (!drawList[i].needsDrawn)
                    drawList.RemoveAt(i);
            }

            for (int i = 0; i < drawList.Count; i++) //forward, drawing only ... not sure if there is ANY point to order other than being able to draw some things before others overlay them
            {
                if (drawList[i].visible)
                    drawList[i].Draw(spriteBatch);
            }

            // Drawn after every list item so it sits on top of them.
            cursor.Draw(spriteBatch);

            if (SHOW_TITLESAFE)
            {
                foreach (Rectangle rect in rectsTitlesafe)
                {
                    spriteBatch.Draw(greenFill, rect, Color.White * 0.4f);
                }
            }

            if (SHOW_MEM_USAGE)
            {
                // GetTotalMemory returns bytes. For example, 2,500,000 bytes / 1024 = 2441, which
                // "n0" with the invariant culture shows as "2,441 kb".
                spriteBatch.DrawString(arialFont, (GC.GetTotalMemory(false) / 1024).ToString("n0", CultureInfo.InvariantCulture) + " kb", memoryReadoutPosition, Color.White);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// percentage is the margin on each side as a fraction of the screen. For 0.05 on a
        /// 1280x720 screen, the scale is 1 - 0.1 = 0.9 and the offset is (64, 36), so the picture
        /// is 1152x648 and centred.
        /// </summary>
        public void setOverscan(float percentage)
        {
            percentage = MathHelper.Clamp(percentage, 0, 1);
            // The position of the top left of the gamescreen

            drawMatrix = Matrix.CreateScale(1 - percentage*2) *
                            Matrix.CreateTranslation(new Vector3((int)(GAME_WIDTH * percentage),
                                                        (int)(GAME_HEIGHT * percentage), 0));
        }

        public void setScreenSize(int index)
        {
            // An out-of-range index is ignored, leaving both the stored index and the current
            // matrix unchanged.
            if (index >= 0 && index < screenSizes.Count)
            {
                screenSizeIndex = index;
                // Converts a size into a per-side margin. Index 1 gives (1 - 0.95) / 2 = 0.025.
                setOverscan((1.0f - screenSizes[screenSizeIndex]) / 2);
            }
        }

        public void DisplayIntroScreens()
        {
            IntroScreen screen = new IntroScreen();
            tickQueue.Add(screen);
            drawQueue.Add(screen);
        }

        public void DisplayMainMenu(bool showDeviceSelection)
        {
            mainGame = null;
            canBePaused = false;
            mainMenu.Display();
            // Without a connected device, device selection is forced and any pending purchase
            // screen is dropped.
            if (storageDevice == null || (storageDevice != null && !storageDevice.IsConnected))
            {
                showDeviceSelection = true;
                mainMenu.forcePurchaseScreen = false;
            }
            if (showDeviceSelection)
                mainMenu.initMenu1();
            else
            {
                // The purchase screen is shown once: its flag is cleared as it is used.
                if (mainMenu.forcePurchaseScreen)
                {
                    mainMenu.forcePurchaseScreen = false;
                    mainMenu.initMenu4();
                }
                else
                    mainMenu.initMenu2();
            }
            tickQueue.Add(mainMenu);
            drawQueue.Add(mainMenu);
            RESET_TIME = true;
            // The menu always draws at full size, whatever size the saved game uses.
            setScreenSize(PERCENT_100);
        }

        /// <summary>
        /// saveFile must already be loaded, because its screenSizeIndex is applied to the game
        /// view.
        /// </summary>
        public void StartGame()
        {
            canBePaused = true;
            mainGame = new MainGame();
            tickQueue.Add(mainGame);
            drawQueue.Add(mainGame);
            Game.setScreenSize(saveFile.screenSizeIndex);
		}

        /// <summary>
        /// Wraps greedily. Each space-separated word is tested against the current line, which
        /// keeps a trailing space. If adding the word would be wider than maxWidth, the line is
        /// emitted and the word starts a new one. For "open the door", where "open the door" is too
        /// wide but "open the " fits, the result is "open the " then a new line then "door ". A
        /// first word that is already too wide produces an empty first line.
        /// </summary>
        public static string wrapText(string text, SpriteFont font, int maxWidth)
        {
            StringBuilder strippedWord = new StringBuilder("");
            StringBuilder result = new StringBuilder("");
            foreach (string word in text.Split(' '))
            {
                if (font.MeasureString(strippedWord + word).X > maxWidth)
                {
                    result.AppendLine(strippedWord.ToString());
                    strippedWord = new StringBuilder(word + " ");
                }
                else
                {
                    strippedWord = strippedWord.Append(word + " ");
                }
            }
            result.Append(strippedWord);
            return result.ToString();
        }

        public static void showLoadScreen(int loadTarget)
        {
            // The instance is also kept in the static loadScreen so other code can reach it after
            // queuing.
            loadScreen = new LoadScreen(loadTarget);
            Game.tickQueue.Add(loadScreen);
            Game.drawQueue.Add(loadScreen);
        }

        /// <summary>
        /// Looks up an asset variant. Classic mode tries basePath + "_classic" first and falls back
        /// to basePath, while normal mode tries them the other way round. For "door" in classic
        /// mode, "door_classic" is tried, then "door". If both are missing, the second Load's
        /// exception reaches the caller.
        /// </summary>
        public static Texture2D getTexture(string basePath, ContentManager content)
        {
            if (classicMode)
            {
                try
                {
                    return content.Load<Texture2D>(basePath + "_classic");
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.Message);
                    return content.Load<Texture2D>(basePath);
                }
            }
            else
            {
                try
                {
                    return content.Load<Texture2D>(basePath);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.Message);
                    return content.Load<Texture2D>(basePath + "_classic");
                }
            }
        }
    }

    /// <summary>
    /// The pause overlay that pauseGame shows. It dims the game and offers resume, tick-sound
    /// toggle, screen-size cycling and quit through a ButtonManager.
    /// </summary>
    class PauseScreen : Tickable, Drawable
    {
        Texture2D pausedLabel;
        Vector2 pausedLabelPosition;
        Texture2D optionResume;
        Texture2D optionTicking;
        Texture2D optionScreenSize;
        Texture2D optionQuit;
        ButtonManager buttonManager;
        Button btnResume;
        Button btnTicking;
        Button btnScreenSize;
        Button btnQuit;
        Vector2 tickingLabelPosition;
        Vector2 screenSizeLabelPosition;

        /// <summary>
        /// The flags start false, so the overlay neither ticks nor draws until Display sets them.
        /// </summary>
        bool activeValue = false;
        public bool active
        {
            get { return activeValue; }
            set { activeValue = value; }
        }

        bool needsDrawnValue = false;
        public bool needsDrawn
        {
            get { return needsDrawnValue; }
            set { needsDrawnValue = value; }
        }

        bool visibleValue = true;
        public bool visible
        {
            get { return visibleValue; }
            set { visibleValue = value; }
        }

        /// <summary>
        /// Must stay false. Otherwise Update would skip this overlay's Tick while paused, and its
        /// resume button could never be clicked.
        /// </summary>
        bool canBePausedValue = false;
        public bool canBePaused
        {
            get { return canBePausedValue; }
            set { canBePausedValue = value; }
        }

        public PauseScreen()
        {
            active = false;
            needsDrawn = false;
            visible = true;
            canBePaused = false;

            pausedLabel = EscapeGame.contentManager.Load<Texture2D>("gamepaused");
            // Centred horizontally and placed 20% down. For a 1280x720 screen and a 400-pixel-wide
            // label, that is (440, 144).
            pausedLabelPosition = new Vector2(EscapeGame.GAME_WIDTH / 2 - (pausedLabel.Width / 2), EscapeGame.GAME_HEIGHT * 0.2f);

            optionResume = EscapeGame.contentManager.Load<Texture2D>("pause_resume");
            optionTicking = EscapeGame.contentManager.Load<Texture2D>("pause_ticking");
            optionScreenSize = EscapeGame.contentManager.Load<Texture2D>("pause_screen_size");
            optionQuit = EscapeGame.contentManager.Load<Texture2D>("pause_quit");


            // Buttons share an x at 45% of the width (576 on a 1280-wide screen) and are spaced 75
            // pixels apart vertically.
            float optionsXPos = EscapeGame.GAME_WIDTH * 0.45f;
            btnResume = new Button(optionResume, new Vector2(optionsXPos, 325.0f), true);
            btnTicking = new Button(optionTicking, new Vector2(optionsXPos, 400.0f), true);
            btnScreenSize = new Button(optionScreenSize, new Vector2(optionsXPos, 475.0f), true);
            btnQuit = new Button(optionQuit, new Vector2(optionsXPos, 550.0f), true);

            // The value labels sit at x 750, 15 pixels above the centre of the button they belong
            // to.
            tickingLabelPosition = new Vector2(750.0f, btnTicking.desiredCenterPoint.Y - 15.0f);
            screenSizeLabelPosition = new Vector2(750.0f, btnScreenSize.desiredCenterPoint.Y - 15.0f);
            
            btnResume.click = clickBtnResume;
            btnTicking.click = clickBtnTicking;
            btnScreenSize.click = clickBtnScreenSize;
            btnQuit.click = clickBtnQuit;

            buttonManager = new ButtonManager();

            buttonManager.addButton(btnResume);
            buttonManager.addButton(btnTicking);
            buttonManager.addButton(btnScreenSize);
            buttonManager.addButton(btnQuit);
            buttonManager.Activate();
        }

        public void clickBtnTicking()
        {
            // Changes the in-memory save only. unpauseGame writes it.
            EscapeGame.saveFile.playTickSfx = !EscapeGame.saveFile.playTickSfx;
        }

        public void clickBtnResume()
        {
            EscapeGame.Game.unpauseGame();
        }

        public void clickBtnScreenSize()
        {
            // Cycles the indexes 0, 1, 2 and back to 0, then applies the new size immediately.
            if (EscapeGame.saveFile.screenSizeIndex == EscapeGame.screenSizes.Count - 1)
                EscapeGame.saveFile.screenSizeIndex = 0;
            else
                EscapeGame.saveFile.screenSizeIndex += 1;
            EscapeGame.Game.setScreenSize(EscapeGame.saveFile.screenSizeIndex);
        }

        public void clickBtnQuit()
        {
            // Quitting is not done here. It opens a yes/no dialog tagged with a key string.
            DialogBox db = new DialogBox("Are you sure you want to quit?");
            db.createAsYesNo("QUITFROMPAUSE", "");
        }

        public void Tick(GameTime gameTime)
        {
            // Only the buttons take input on the overlay.
            buttonManager.Tick(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Covers the whole game area in black at 90% opacity.
            spriteBatch.Draw(EscapeGame.blackFill, EscapeGame.blackFillRect, Color.White * 0.9f);
            spriteBatch.Draw(pausedLabel, pausedLabelPosition, Color.White);

            buttonManager.Draw(spriteBatch);

            string text = EscapeGame.saveFile.playTickSfx ? "ON" : "OFF";
            spriteBatch.DrawString(EscapeGame.stencilFont, text, tickingLabelPosition, Color.White);

            // Shows the saved size as a whole percent, rounded up.
            text = Math.Ceiling(EscapeGame.screenSizes[EscapeGame.saveFile.screenSizeIndex] * 100) + " %";
            spriteBatch.DrawString(EscapeGame.stencilFont, text, screenSizeLabelPosition, Color.White);
        }

        public void Display()
        {
            // Reactivates the buttons on every pause, then sets the flags that put the overlay
            // back into ticking and drawing.
            buttonManager.Activate();
            active = true;
            needsDrawn = true;
        }

        public void Cleanup()
        {
            active = false;
            needsDrawn = false;
        }
    }
}
