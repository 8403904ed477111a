/*
 * Checks single puzzles in isolation. Each test starts a new game and, where it helps, puts items
 * straight into the inventory and jumps to a scene instead of playing up to it. State is set and
 * read through the fixture's Do and Get, so a test can also force a flag such as properWiring or
 * carOn to reach the branch it checks. The asserted messages are the exact strings the game shows,
 * so any change of wording there fails these tests.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace EscapeTheCar.Tests
{
    [Collection("Game")]
    public class PuzzleTests
    {
        readonly GameFixture game;

        public PuzzleTests(GameFixture game)
        {
            this.game = game;
        }

        //after NewGame: each game makes its items anew
        void GoWith(int scene, params Item[] items)
        {
            game.Do(() =>
            {
                foreach (Item item in items)
                    MainGame.inventory.addItem(item);
                MainGame.sceneManager.gotoScene(scene);
            });
            game.Frames(2);
        }

        string Message()
        {
            return game.Get(() => MainGame.displayMessage);
        }

        //the wires' bands under the dash, in Scene13's order
        static readonly string[] wireColors = { "red", "blue", "green", "white", "yellow", "gray", "purple" };

        /// <summary>
        /// The band's index in wireColors sets its height. For example, gray is index 5, so it is
        /// pressed at y = 75 + 70 * 5 = 425. A color that is not in the list gives index -1, which
        /// is y = 5.
        /// </summary>
        void PressWire(string color)
        {
            game.PressAt(300, 75 + 70 * Array.IndexOf(wireColors, color));
        }

        [Fact]
        public void ConsoleOpensByHandAndHoldsTheFlashlight()
        {
            game.NewGame();
            game.PressAt(530, 500);
            Assert.Equal(Scene.CONSOLE, game.CurrentScene());
            // The count is taken after entering the console, so only the three presses below add
            // to it.
            int actions = game.Get(() => MainGame.actionsTaken);

            game.PressAt(580, 330);
            Assert.False(game.Get(() => Item.FLASHLIGHT.collected));
            game.PressAt(580, 330);
            Assert.True(game.Get(() => MainGame.inventory.hasItem(Item.FLASHLIGHT)));
            game.PressAt(600, 150);
            // The three presses add three actions between them.
            Assert.Equal(actions + 3, game.Get(() => MainGame.actionsTaken));
        }

        [Fact]
        public void WiresCutAndTapedToTheGuideSetProperWiringAndTheKnifeUndoesTape()
        {
            game.NewGame();
            GoWith(Scene.WIRES, Item.KNIFE, Item.TAPE);
            // With no item held, pressing a wire only reports its state.
            PressWire("red");
            Assert.Equal("The red wire is intact", Message());
            game.PressItem(Item.TAPE);
            // Tape on a wire that is still whole gets its own message.
            PressWire("red");
            Assert.Equal("The red wire isn't cut", Message());

            game.Press(Buttons.B);
            game.PressItem(Item.KNIFE);
            foreach (string color in wireColors)
                PressWire(color);
            // Cutting every band is not proper wiring; tape has to join the right ones.
            Assert.False(game.Get(() => MainGame.properWiring));

            game.Press(Buttons.B);
            game.PressItem(Item.TAPE);
            foreach (string color in new[] { "red", "blue", "gray" })
                PressWire(color);
            // Three of the four bands that PlayThroughTests tapes are not enough. Green, the
            // fourth, completes the wiring.
            Assert.False(game.Get(() => MainGame.properWiring));
            PressWire("green");
            Assert.True(game.Get(() => MainGame.properWiring));

            game.Press(Buttons.B);
            game.PressItem(Item.KNIFE);
            PressWire("red");
            // The knife cuts a taped band again, so proper wiring is lost.
            Assert.False(game.Get(() => MainGame.properWiring));
        }

        [Fact]
        public void IgnitionKeyTurnsThePowerOnOnlyWithTheRightWiring()
        {
            game.NewGame();
            GoWith(Scene.DASHBOARD, Item.KEY);
            game.PressAt(537, 580);
            // Without the key held, the slot only gives a hint.
            Assert.Equal("An ignition key would fit here", Message());

            game.PressItem(Item.KEY);
            game.PressAt(537, 580);
            Assert.Equal("Nothing happened", Message());
            Assert.False(game.Get(() => MainGame.carOn));

            game.Do(() => MainGame.properWiring = true);
            // The key is still held after the failed turn, since this press uses it without
            // picking it again.
            game.PressAt(537, 580);
            Assert.True(game.Get(() => MainGame.carOn));
            // Starting the car uses up the key.
            Assert.False(game.Get(() => MainGame.inventory.hasItem(Item.KEY)));
        }

        [Fact]
        public void TrunkReleaseUnlocksTheTrunkOnlyWithThePowerOn()
        {
            game.NewGame();
            // From the front view after NewGame, this point opens the pedals.
            game.PressAt(250, 500);
            Assert.Equal(Scene.PEDALS, game.CurrentScene());
            game.PressAt(175, 360);
            Assert.Equal("Nothing happened", Message());
            Assert.False(game.Get(() => MainGame.trunkUnlocked));

            // Forcing carOn skips the wiring and ignition steps.
            game.Do(() => MainGame.carOn = true);
            game.PressAt(175, 360);
            Assert.Equal("The trunk has been unlocked", Message());
            Assert.True(game.Get(() => MainGame.trunkUnlocked));
        }

        [Fact]
        public void InventoryCombinesFlashlightAndBatteriesRefusesOthersAndShowsTheGuide()
        {
            game.NewGame();
            GoWith(Scene.FRONT, Item.FLASHLIGHT, Item.BATTERIES, Item.KNIFE, Item.WIRE_GUIDE);
            game.PressItem(Item.FLASHLIGHT);
            game.PressItem(Item.BATTERIES);
            Assert.Equal("Created 'Flashlight w/ Batteries'", Message());
            Assert.True(game.Get(() => MainGame.inventory.hasItem(Item.FLASHLIGHT_BATTERIES)
                && !MainGame.inventory.hasItem(Item.FLASHLIGHT) && !MainGame.inventory.hasItem(Item.BATTERIES)));

            game.PressItem(Item.KNIFE);
            game.PressItem(Item.FLASHLIGHT_BATTERIES);
            Assert.Equal("These items do not combine", Message());
            // Three items remain: the combined flashlight, the knife and the guide. The refusal
            // takes nothing away.
            Assert.Equal(3, game.Get(() => MainGame.inventory.items.Count));
            // A refused combination also leaves the cursor neutral again.
            Assert.Equal(Cursor.NEUTRAL, game.Get(() => EscapeGame.cursor.state));

            // Pressing the guide opens it for viewing and pressing it again closes it. B closes it
            // as well.
            game.PressItem(Item.WIRE_GUIDE);
            Assert.Same(Item.WIRE_GUIDE, game.Get(() => EscapeGame.mainGame.itemBeingViewed));
            game.PressItem(Item.WIRE_GUIDE);
            Assert.Null(game.Get(() => EscapeGame.mainGame.itemBeingViewed));
            game.PressItem(Item.WIRE_GUIDE);
            game.Press(Buttons.B);
            Assert.Null(game.Get(() => EscapeGame.mainGame.itemBeingViewed));
        }
    }
}
