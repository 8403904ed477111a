/*
 * Plays one new game from the start to the win, using the presses a player would make, in an order
 * where each item is gathered before the scene that needs it. Go presses a point and checks which
 * view it leads to, Has checks the inventory, and game flags are read through the fixture's Get.
 * Trial mode is turned off for the run and turned back on in the finally block, so the shared
 * fixture is in trial mode again even when an assertion fails partway.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace EscapeTheCar.Tests
{
    /// <summary>
    /// The Game collection keeps xUnit from running this class at the same time as the other
    /// classes that drive the same game.
    /// </summary>
    [Collection("Game")]
    public class PlayThroughTests
    {
        readonly GameFixture game;

        public PlayThroughTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// A press that misses its area fails here, at that step, instead of derailing every step
        /// after it.
        /// </summary>
        void Go(int x, int y, int scene)
        {
            game.PressAt(x, y);
            Assert.Equal(scene, game.CurrentScene());
        }

        /// <summary>
        /// The item's name becomes the assertion's message, so a failure says which item was not
        /// picked up.
        /// </summary>
        void Has(Item item)
        {
            Assert.True(game.Get(() => MainGame.inventory.hasItem(item)), item.name);
        }

        [Fact]
        public void NewGameIsPlayedOutOfTheCar()
        {
            game.SetTrialMode(false);
            try
            {
                game.NewGame();
                //ashtray: the small key
                Go(50, 300, Scene.DRIVER_SIDE);
                Go(50, 300, Scene.BACK);
                Go(500, 600, Scene.ASHTRAY);
                game.PressAt(500, 320);
                game.PressAt(520, 320);
                Has(Item.SMALL_KEY);
                game.Press(Buttons.B);

                //glovebox: batteries and tape
                Go(500, 150, Scene.FRONT);
                Go(780, 330, Scene.GLOVEBOX);
                game.PressItem(Item.SMALL_KEY);
                game.PressAt(500, 300);
                game.PressAt(400, 320);
                game.PressAt(600, 320);
                Has(Item.BATTERIES);
                Has(Item.TAPE);
                game.Press(Buttons.B);

                //console: the flashlight, lit with the batteries
                Go(530, 500, Scene.CONSOLE);
                // The first press at the compartment does not yet collect the flashlight and the
                // second one does, as ConsoleOpensByHandAndHoldsTheFlashlight checks.
                game.PressAt(580, 330);
                game.PressAt(580, 330);
                game.PressItem(Item.FLASHLIGHT);
                game.PressItem(Item.BATTERIES);
                Has(Item.FLASHLIGHT_BATTERIES);
                game.Press(Buttons.B);

                //floor: the knife under the right mat; ceiling: the wiring guide
                Go(50, 300, Scene.DRIVER_SIDE);
                Go(50, 300, Scene.BACK);
                Go(200, 600, Scene.FLOOR);
                game.PressAt(700, 550);
                game.PressAt(720, 495);
                Has(Item.KNIFE);
                Go(500, 200, Scene.BACK);
                Go(500, 30, Scene.CEILING);
                game.PressItem(Item.KNIFE);
                game.PressAt(500, 250);
                Has(Item.WIRE_GUIDE);
                Go(500, 550, Scene.BACK);

                //back seat: both straps cut, the cushion removed, the keypad behind it
                game.PressItem(Item.KNIFE);
                game.PressAt(435, 364);
                game.PressAt(615, 364);
                game.Press(Buttons.B);
                game.PressAt(500, 300);
                Go(520, 380, Scene.NUMPAD);
                game.EnterCode("E40");
                Assert.Equal(Scene.TRUNK, game.CurrentScene());

                //trunk: lit, the light cover broken: the ignition key, and the screwdriver
                game.PressItem(Item.FLASHLIGHT_BATTERIES);
                game.PressAt(500, 300);
                game.PressAt(770, 425);
                Has(Item.SCREWDRIVER);
                game.PressItem(Item.SCREWDRIVER);
                game.PressAt(135, 340);
                game.PressAt(135, 340);
                Has(Item.KEY);

                //wires under the dash, to the guide
                Go(500, 600, Scene.BACK);
                Go(500, 150, Scene.FRONT);
                Go(250, 500, Scene.PEDALS);
                Go(600, 90, Scene.WIRES);
                game.PressItem(Item.KNIFE);
                // The knife cuts all seven bands, at y = 75 + 70 * band: 75, 145 and so on up to
                // 495.
                for (int band = 0; band < 7; band++)
                    game.PressAt(300, 75 + 70 * band);
                game.Press(Buttons.B);
                game.PressItem(Item.TAPE);
                // Bands 0, 1, 2 and 5 are red, blue, green and gray in PuzzleTests' color order.
                // Taping just those four sets properWiring.
                foreach (int band in new[] { 0, 1, 2, 5 })
                    game.PressAt(300, 75 + 70 * band);
                Assert.True(game.Get(() => MainGame.properWiring));
                // These B presses back out from the wires to the front view, where the next Go
                // reaches the dashboard.
                game.Press(Buttons.B);
                game.Press(Buttons.B);
                game.Press(Buttons.B);

                //dashboard: the ignition; pedals: the trunk release
                Go(300, 200, Scene.DASHBOARD);
                // The key starts the car here only because the wiring is already proper.
                game.PressItem(Item.KEY);
                game.PressAt(537, 580);
                Assert.True(game.Get(() => MainGame.carOn));
                game.Press(Buttons.B);
                Go(250, 500, Scene.PEDALS);
                // The trunk release works only because the car is on by now.
                game.PressAt(175, 360);
                Assert.True(game.Get(() => MainGame.trunkUnlocked));
                game.Press(Buttons.B);

                //out through the trunk
                Go(50, 300, Scene.DRIVER_SIDE);
                Go(50, 300, Scene.BACK);
                // With the code already entered, the point that first opened the keypad now leads
                // straight to the trunk.
                Go(520, 380, Scene.TRUNK);
                game.PressAt(500, 130);
                Assert.True(game.Get(() => MainGame.gameWon));
            }
            finally
            {
                // Restores trial mode whatever the outcome, because the fixture's game is shared.
                game.SetTrialMode(true);
            }
        }
    }
}
