using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    //the one question the game asks at a time; it keeps working while the game is paused
    public class DialogBox : Tickable, Drawable
    {
        /// <summary>
        /// Set while a dialog is showing; cleared when it is answered.
        /// </summary>
        public static DialogBox activeDialog;

        static Texture2D boxGraphic;
        static Texture2D btnOkTexture;
        static Texture2D btnYesTexture;
        static Texture2D btnNoTexture;

        public string message;
        Vector2 boxPosition;
        Vector2 messagePosition;
        ButtonManager buttonManager;
        int buttonCount;

        #region Tickable and Drawable properties

        public bool active { get; set; }

        public bool needsDrawn { get; set; }

        public bool visible { get; set; }

        public bool canBePaused { get; set; }

        #endregion

        /// <summary>
        /// Must run before any DialogBox is built, since the constructor reads the size of
        /// boxGraphic.
        /// </summary>
        public static void loadGraphics()
        {
            boxGraphic = EscapeGame.contentManager.Load<Texture2D>("dialog_box");
            btnOkTexture = EscapeGame.contentManager.Load<Texture2D>("dialog_ok");
            btnYesTexture = EscapeGame.contentManager.Load<Texture2D>("dialog_yes");
            btnNoTexture = EscapeGame.contentManager.Load<Texture2D>("dialog_no");
        }

        public DialogBox(string message)
        {
            active = true;
            needsDrawn = true;
            visible = true;
            // Not pausable, so it keeps ticking above the pause screen.
            canBePaused = false;

            boxPosition = new Vector2(EscapeGame.GAME_WIDTH / 2 - boxGraphic.Width / 2, EscapeGame.GAME_HEIGHT / 2 - boxGraphic.Height / 2);
            messagePosition = boxPosition + new Vector2(30, 25);
            // Subtracting 60 leaves 30 pixels on each side, matching the 30-pixel x offset of
            // messagePosition.
            this.message = EscapeGame.wrapText(message, EscapeGame.arialFont, boxGraphic.Width - 60);
            buttonManager = new ButtonManager();
            buttonManager.belongsToDialogBox = true;
        }

        public void createAsOk(string okCommand)
        {
            addButton(btnOkTexture, okCommand);
            show();
        }

        public void createAsYesNo(string yesCommand, string noCommand)
        {
            addButton(btnYesTexture, yesCommand);
            addButton(btnNoTexture, noCommand);
            show();
        }

        void addButton(Texture2D graphic, string command)
        {
            // Buttons stack 55 pixels apart, starting 100 pixels above the bottom of the box.
            // Example: a 300-high box at y 210 puts the first button's centre at 410 and the
            // second at 465.
            Button button = new Button(graphic, new Vector2(EscapeGame.GAME_WIDTH / 2, boxPosition.Y + boxGraphic.Height - 100 + buttonCount * 55), true);
            button.click = delegate { answer(command); };
            buttonManager.addButton(button);
            buttonCount++;
        }

        void show()
        {
            buttonManager.Activate();
            activeDialog = this;
            // Queued, so the dialog joins the tick and draw lists at the start of the next Update.
            EscapeGame.Game.tickQueue.Add(this);
            EscapeGame.Game.drawQueue.Add(this);
        }

        void answer(string command)
        {
            active = false;
            needsDrawn = false;
            activeDialog = null;
            // Keeps the click that answered the dialog from reaching the game this frame.
            EscapeGame.disableActionInput = true;

            // Any other command, including an empty one, only closes the dialog.
            switch (command)
            {
                case "EXITGAME":
                    EscapeGame.Game.Exit();
                    break;
                case "QUITFROMPAUSE":
                    EscapeGame.Game.unpauseGame();
                    EscapeGame.mainGame.exitToMenu();
                    break;
                case "PURCHASEGAME":
                    EscapeGame.mainMenu.forcePurchaseScreen = true;
                    EscapeGame.mainGame.exitToMenu();
                    break;
                case "RETURNCURSOR":
                    EscapeGame.cursor.visible = true;
                    EscapeGame.canBePaused = true;
                    break;
            }
        }

        public void Tick(GameTime gameTime)
        {
            buttonManager.Tick(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(EscapeGame.blackFill, EscapeGame.blackFillRect, Color.White * 0.5f);
            spriteBatch.Draw(boxGraphic, boxPosition, Color.White);
            spriteBatch.DrawString(EscapeGame.arialFont, message, messagePosition, Color.White);
            buttonManager.Draw(spriteBatch);
        }
    }
}
