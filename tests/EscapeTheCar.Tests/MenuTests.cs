using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace EscapeTheCar.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        string Dialog()
        {
            return game.Get(() => DialogBox.activeDialog == null ? null : DialogBox.activeDialog.message);
        }

        [Fact]
        public void PauseQuitAsksAndYesReturnsToTheMenuWhileNoStaysPaused()
        {
            game.NewGame();
            game.Press(Buttons.Start);
            Assert.True(game.Get(() => EscapeGame.isPaused));
            for (int i = 0; i < 3; i++)
                game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.Contains("quit", Dialog());

            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.Null(Dialog());
            Assert.True(game.Get(() => EscapeGame.isPaused));

            game.Press(Buttons.A);
            Assert.Contains("quit", Dialog());
            game.Press(Buttons.A);
            game.Until(() => EscapeGame.mainGame == null && game.MenuScreen() == MainMenu.GAME_CHOICES, "the menu");
            Assert.False(game.Get(() => EscapeGame.isPaused));
            Assert.Null(Dialog());
        }

        [Fact]
        public void KeypadChecksTheCodeAndInTheTrialAsksToPurchase()
        {
            game.NewGame();
            game.Do(() => MainGame.sceneManager.gotoScene(Scene.NUMPAD));
            Keypad keypad = game.Get(() => ((Scene11)MainGame.sceneManager.currentScene).keypad);

            game.EnterCode("4");
            Assert.Equal("ERR", game.Get(() => keypad.outputString));
            game.EnterCode("E4");
            Assert.Equal("ERR", game.Get(() => keypad.outputString));
            game.Aim(keypad.clearButtonRect.Center.X, keypad.clearButtonRect.Center.Y);
            game.Press(Buttons.A);
            Assert.Equal("", game.Get(() => keypad.outputString));

            game.EnterCode("E40");
            Assert.Contains("Purchase full game", Dialog());
            Assert.False(game.Get(() => EscapeGame.cursor.visible || EscapeGame.canBePaused));
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.True(game.Get(() => EscapeGame.cursor.visible && EscapeGame.canBePaused));
            Assert.Equal(Scene.NUMPAD, game.CurrentScene());

            game.EnterCode("");
            game.Press(Buttons.A);
            game.Until(() => game.MenuScreen() == MainMenu.PURCHASE, "the purchase screen");
            Assert.Null(game.Get(() => EscapeGame.mainGame));
            game.Press(Buttons.A);
            Assert.StartsWith("Please sign in", Dialog());
            game.Press(Buttons.A);
            Assert.Null(Dialog());
        }

        [Fact]
        public void PauseStopsTheClockTogglesTheTickCyclesTheScreenSizeAndResumeSaves()
        {
            game.NewGame();
            game.Press(Buttons.Start);
            string time = game.Get(() => EscapeGame.mainGame.timer.ToString());
            game.Frames(70);
            Assert.Equal(time, game.Get(() => EscapeGame.mainGame.timer.ToString()));

            bool tick = game.Get(() => EscapeGame.saveFile.playTickSfx);
            int size = game.Get(() => EscapeGame.saveFile.screenSizeIndex);
            //the game is drawn at the size the pause screen names
            Assert.Equal(EscapeGame.screenSizes[size], game.Get(() => EscapeGame.Game.drawMatrix.M11), 3);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            int newSize = (size + 1) % 3;
            Assert.Equal(newSize, game.Get(() => EscapeGame.screenSizeIndex));
            Assert.Equal(EscapeGame.screenSizes[newSize], game.Get(() => EscapeGame.Game.drawMatrix.M11), 3);

            game.Press(Buttons.DPadUp);
            game.Press(Buttons.DPadUp);
            game.Press(Buttons.A);
            Assert.False(game.Get(() => EscapeGame.isPaused));
            string saved = File.ReadAllText(game.saveFile);
            Assert.Contains("<playTickSfx>" + (!tick).ToString().ToLower() + "</playTickSfx>", saved);
            Assert.Contains("<screenSizeIndex>" + newSize + "</screenSizeIndex>", saved);
            game.Until(() => EscapeGame.mainGame.timer.ToString() != time, "the clock to run again");
        }

        [Fact]
        public void WinningShowsTheEndScreenAwardsMedalsStoresTheBestTimeAndUnlocksClassic()
        {
            game.ToGameChoices();
            game.Do(() => EscapeGame.Game.createNewSaveFile());
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.StartsWith("Finish Normal Mode", Dialog());
            game.Press(Buttons.A);
            game.Press(Buttons.DPadUp);

            game.NewGame();
            //the lid of an unlocked, lit trunk: the play-through gets here for real
            game.Do(() =>
            {
                MainGame.trunkUnlocked = true;
                ((Scene12)MainGame.sceneManager.scenes[Scene.TRUNK]).lit = true;
                MainGame.sceneManager.gotoScene(Scene.TRUNK);
            });
            game.PressAt(500, 130);

            Assert.True(game.Get(() => MainGame.gameWon));
            EndScreen end = game.Get(() => EscapeGame.mainGame.endScreen);
            Assert.Equal(new[] { Medal.FREEDOM, Medal.MAKE_HASTE, Medal.SPEED_RUN, Medal.EFFICIENT }, end.medalsWon);
            Assert.Equal(game.Get(() => EscapeGame.mainGame.timerDisplay), game.Get(() => EscapeGame.saveFile.bestTimeDisplay));
            Assert.True(game.Get(() => EscapeGame.saveFile.bestTime) < 60);
            Assert.Contains("<int>3</int>", File.ReadAllText(game.saveFile));

            game.Press(Buttons.A);
            game.Until(() => EscapeGame.mainGame == null && game.MenuScreen() == MainMenu.GAME_CHOICES, "the menu");
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.Equal(MainMenu.EXPLAIN_GAME, game.MenuScreen());
            Assert.True(game.Get(() => EscapeGame.classicMode));
            game.Press(Buttons.B);

            game.Press(Buttons.DPadDown);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.Equal(MainMenu.MEDALS, game.MenuScreen());
            List<Button> medals = game.Get(() => (List<Button>)typeof(ButtonManager).GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(EscapeGame.mainMenu.medalButtonManager));
            Assert.Equal(new[] { 1f, 0.075f, 1f, 1f, 1f }, medals.Select(m => m.alpha));
            game.Do(() => EscapeGame.classicMode = false);
        }
    }
}
