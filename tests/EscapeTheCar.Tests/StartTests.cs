/*
 * Covers what happens around play: the intro and menus, the save file on disk, and moving between
 * the car's views. Menus are driven with pad buttons, and the save file is deleted or overwritten
 * between presses. The save test writes a known best time and medal, then drops the loaded save
 * and presses Start again, so the values it finds afterwards must have come back from the file. An
 * unreadable file is expected to be replaced by a new save, with its empty best time.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace EscapeTheCar.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void IntroRunsIntoTheTitleAndStartOpensTheMenu()
        {
            Assert.True(game.introShown);
            game.ToGameChoices();
            // B steps back from the game choices to the start menu.
            game.Press(Buttons.B);
            Assert.Equal(MainMenu.START_GAME, game.MenuScreen());

            // With the file gone, Start must write a new one.
            File.Delete(game.saveFile);
            game.Press(Buttons.Start);

            Assert.Equal(MainMenu.GAME_CHOICES, game.MenuScreen());
            Assert.True(File.Exists(game.saveFile));
        }

        [Fact]
        public void SaveFileIsWrittenAndReadBack()
        {
            game.ToGameChoices();
            game.Do(() =>
            {
                EscapeGame.saveFile.bestTime = 75;
                EscapeGame.saveFile.bestTimeDisplay = "00:01:15";
                EscapeGame.saveFile.medalsCollected.Add(Medal.MAKE_HASTE.medalID);
                EscapeGame.Game.saveGame();
                // Clearing saveFile means the next Start has to load it from disk again.
                EscapeGame.saveFile = null;
            });
            game.Press(Buttons.B);
            game.Press(Buttons.Start);

            // 75 seconds is the 00:01:15 stored beside it, and both come back from the file.
            Assert.Equal(75, game.Get(() => EscapeGame.saveFile.bestTime));
            Assert.True(game.Get(() => Medal.hasMedal(Medal.MAKE_HASTE)));
            Assert.Contains("<bestTimeDisplay>00:01:15</bestTimeDisplay>", File.ReadAllText(game.saveFile));

            //a file that does not read as a save file is replaced by a new one
            File.WriteAllText(game.saveFile, "not a save file");
            game.Press(Buttons.B);
            game.Press(Buttons.Start);

            // int.MaxValue is the best time of a newly made save file.
            Assert.Equal(int.MaxValue, game.Get(() => EscapeGame.saveFile.bestTime));
            Assert.Contains("<SaveFile", File.ReadAllText(game.saveFile));
        }

        [Fact]
        public void ArrowsAndExamineAreasWalkBetweenViewsAndBBacksUp()
        {
            game.NewGame();
            Assert.Equal(Scene.FRONT, game.CurrentScene());

            // Aim takes screen coordinates, so the scene rectangle's corner is added to the same
            // 50,300 that PressAt is given elsewhere.
            game.Aim(SceneManager.sceneRect.X + 50, SceneManager.sceneRect.Y + 300);
            Assert.Equal(Cursor.MOVE_LEFT, game.Get(() => EscapeGame.cursor.state));
            game.Press(Buttons.A);
            Assert.Equal(Scene.DRIVER_SIDE, game.CurrentScene());

            game.PressAt(50, 300);
            Assert.Equal(Scene.BACK, game.CurrentScene());
            game.PressAt(500, 600);
            Assert.Equal(Scene.ASHTRAY, game.CurrentScene());
            game.Press(Buttons.B);
            Assert.Equal(Scene.BACK, game.CurrentScene());
            game.PressAt(200, 600);
            Assert.Equal(Scene.FLOOR, game.CurrentScene());
            game.PressAt(500, 200);
            game.PressAt(500, 30);
            Assert.Equal(Scene.CEILING, game.CurrentScene());
            game.PressAt(500, 550);
            // The right arrow walks the views the other way round: back, driver side, front,
            // passenger side, then back again after four presses.
            game.PressAt(1000, 300);
            Assert.Equal(Scene.DRIVER_SIDE, game.CurrentScene());
            game.PressAt(1000, 300);
            Assert.Equal(Scene.FRONT, game.CurrentScene());
            game.PressAt(1000, 300);
            Assert.Equal(Scene.PASSENGER_SIDE, game.CurrentScene());
            game.PressAt(1000, 300);
            Assert.Equal(Scene.BACK, game.CurrentScene());
            game.PressAt(500, 150);
            Assert.Equal(Scene.FRONT, game.CurrentScene());

            game.Aim(SceneManager.sceneRect.X + 780, SceneManager.sceneRect.Y + 330);
            // Over the glovebox the cursor changes to show that it can be examined.
            Assert.Equal(Cursor.EXAMINE, game.Get(() => EscapeGame.cursor.state));
            game.Press(Buttons.A);
            Assert.Equal(Scene.GLOVEBOX, game.CurrentScene());
            game.Press(Buttons.B);
            game.PressAt(530, 500);
            Assert.Equal(Scene.CONSOLE, game.CurrentScene());
            game.Press(Buttons.B);
            game.PressAt(300, 200);
            Assert.Equal(Scene.DASHBOARD, game.CurrentScene());
            game.Press(Buttons.B);
            game.PressAt(250, 500);
            Assert.Equal(Scene.PEDALS, game.CurrentScene());
            game.PressAt(600, 90);
            Assert.Equal(Scene.WIRES, game.CurrentScene());
            game.Press(Buttons.B);
            Assert.Equal(Scene.PEDALS, game.CurrentScene());
            game.Press(Buttons.B);
            Assert.Equal(Scene.FRONT, game.CurrentScene());
            // At the front view B has nowhere further back to go, so the view stays the same.
            game.Press(Buttons.B);
            Assert.Equal(Scene.FRONT, game.CurrentScene());
        }
    }
}
