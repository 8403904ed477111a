// Runs the real EscapeGame loop on a thread of its own (MonoGame allows one Game a process), under Xvfb.
// Tests hand it steps that run inside the game's Update, before the game reads its input, and press
// buttons on an SDL virtual pad, which MonoGame's GamePad reads like a real one.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace EscapeTheCar.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    public class GameFixture : IDisposable
    {
        const string SDL = "libSDL2-2.0.so.0";
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        //SDL's game controller buttons, in its order
        static readonly Buttons[] padButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        public readonly string saveFile;
        public bool introShown;
        readonly ConcurrentQueue<Action> steps = new ConcurrentQueue<Action>();
        readonly Thread thread;
        readonly string saveRoot;
        IntPtr pad;
        Func<Point> target;
        long ticks;
        Exception failure;

        public GameFixture()
        {
            saveRoot = Path.Combine(Path.GetTempPath(), "escape-the-car-tests-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveRoot);
            saveFile = Path.Combine(saveRoot, "EscapeTheCar", EscapeGame.storageContainerName, EscapeGame.storageFileName);
            thread = new Thread(() =>
            {
                try
                {
                    using (EscapeGame game = new EscapeGame())
                    {
                        game.Components.Add(new Driver(game, this));
                        game.Run();
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.Start();
            Do(() =>
            {
                introShown = EscapeGame.Game.drawQueue.Exists(d => d is IntroScreen);
                pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, padButtons.Length, 0));
            });
        }

        //runs the steps in Update, then keeps the cursor on the target of a press that the game has not yet read; counts the game's ticks in Draw, each of which follows one pass of SDL's events
        class Driver : DrawableGameComponent
        {
            readonly GameFixture fixture;

            public Driver(Game game, GameFixture fixture) : base(game)
            {
                this.fixture = fixture;
            }

            public override void Update(GameTime gameTime)
            {
                while (fixture.steps.TryDequeue(out Action step))
                    step();
                Func<Point> at = fixture.target;
                if (at != null)
                {
                    Point point = at();
                    EscapeGame.cursor.position = new Vector2(point.X, point.Y);
                }
            }

            public override void Draw(GameTime gameTime)
            {
                Interlocked.Increment(ref fixture.ticks);
            }
        }

        /// <summary>Runs a step inside the game's next Update and waits for it.</summary>
        public void Do(Action step)
        {
            if (Thread.CurrentThread == thread)
            {
                step();
                return;
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                steps.Enqueue(() =>
                {
                    try { step(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                DateTime deadline = DateTime.Now.AddSeconds(60);
                while (!done.Wait(50))
                {
                    if (failure != null || !thread.IsAlive)
                        throw new Exception("the game stopped", failure);
                    if (DateTime.Now > deadline)
                        throw new TimeoutException("the game stopped updating");
                }
            }
            if (error != null)
                throw new Exception("a step failed", error);
        }

        public T Get<T>(Func<T> read)
        {
            T value = default(T);
            Do(() => value = read());
            return value;
        }

        public void Frames(int count)
        {
            long end = Interlocked.Read(ref ticks) + count;
            do
                Do(() => { });
            while (Interlocked.Read(ref ticks) < end);
        }

        public void Until(Func<bool> condition, string what, double seconds = 20)
        {
            DateTime deadline = DateTime.Now.AddSeconds(seconds);
            while (!Get(condition))
            {
                if (DateTime.Now > deadline)
                    throw new TimeoutException("waited in vain for " + what);
            }
        }

        /// <summary>Holds a button until the game has read it down, then lets go until it has read it up.
        /// Until the game reads it down, every update puts the cursor where at says the thing is then.</summary>
        public void Press(Buttons button, Func<Point> at = null)
        {
            int index = Array.IndexOf(padButtons, button);
            Do(() =>
            {
                target = at;
                SDL_JoystickSetVirtualButton(pad, index, 1);
            });
            Until(() => EscapeGame.curGamepadState.IsButtonDown(button), "the game to read " + button + " down");
            Do(() =>
            {
                target = null;
                SDL_JoystickSetVirtualButton(pad, index, 0);
            });
            Until(() => EscapeGame.curGamepadState.IsButtonUp(button), "the game to read " + button + " up");
        }

        /// <summary>Presses A on a point of the view.</summary>
        public void PressAt(int x, int y)
        {
            Press(Buttons.A, () => new Point(SceneManager.sceneRect.X + x, SceneManager.sceneRect.Y + y));
        }

        /// <summary>Moves the cursor; the game has ticked with it there before any later step runs.</summary>
        public void Aim(int screenX, int screenY)
        {
            Do(() => EscapeGame.cursor.position = new Vector2(screenX, screenY));
        }

        /// <summary>Presses A on an item in the inventory column, which scrolls while the cursor is in it.</summary>
        public void PressItem(Item item)
        {
            Press(Buttons.A, () => item.inventoryArea.hitbox.Center);
        }

        /// <summary>Presses the keypad's keys, then its enter button.</summary>
        public void EnterCode(string code)
        {
            Keypad keypad = Get(() => ((Scene11)MainGame.sceneManager.scenes[Scene.NUMPAD]).keypad);
            foreach (char c in code)
                Press(Buttons.A, () => keypad.keys.Find(k => k.value == c).hitbox.Center);
            Press(Buttons.A, () => keypad.enterButtonRect.Center);
        }

        public int MenuScreen()
        {
            return Get(() => (int)typeof(MainMenu).GetField("currentScreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(EscapeGame.mainMenu));
        }

        public int CurrentScene()
        {
            return Get(() => MainGame.sceneManager.currentScene.ID);
        }

        /// <summary>The Marketplace stand-in answers "trial" unless a test switches it, as here.</summary>
        public void SetTrialMode(bool trial)
        {
            typeof(Guide).GetField("trialMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, trial);
        }

        /// <summary>Leaves whatever the last test left, through the game's own ways back, for the game choices menu.</summary>
        public void ToGameChoices()
        {
            Until(() => MenuScreen() != 0 || EscapeGame.mainGame != null, "the intro to end", 60);
            Do(() =>
            {
                if (EscapeGame.mainGame != null)
                {
                    if (EscapeGame.isPaused)
                        EscapeGame.Game.unpauseGame();
                    EscapeGame.mainGame.exitToMenu();
                }
            });
            Frames(2);
            if (MenuScreen() == MainMenu.START_GAME)
                Press(Buttons.Start);
            else if (MenuScreen() != MainMenu.GAME_CHOICES)
                Press(Buttons.B);
            Until(() => MenuScreen() == MainMenu.GAME_CHOICES, "the game choices");
        }

        /// <summary>Normal, the explanation, 3-2-1 and Loading: a new game in FRONT.</summary>
        public void NewGame()
        {
            ToGameChoices();
            Press(Buttons.A);
            Until(() => MenuScreen() == MainMenu.EXPLAIN_GAME, "the explanation");
            Press(Buttons.A);
            Until(() => EscapeGame.mainGame != null && MainGame.sceneManager != null, "a new game");
            Frames(2);
        }

        public void Dispose()
        {
            if (failure == null && thread.IsAlive)
                Do(() => EscapeGame.Game.Exit());
            thread.Join(10000);
            if (Directory.Exists(saveRoot))
                Directory.Delete(saveRoot, true);
        }
    }
}
