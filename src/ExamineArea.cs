using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    /// <summary>
    /// hovering turns the cursor into the examine cursor, and clicking jumps to destinationScene.
    /// </summary>
    public class ExamineArea : CursorArea
    {
        public int destinationScene;

        public ExamineArea(Scene scene, int x, int y, int width, int height, int destinationScene)
            : base(scene, x, y, width, height)
        {
            this.destinationScene = destinationScene;
        }

        public override void Tick(GameTime gameTime)
        {
            //an item in hand is never swapped for the examine cursor
            if (EscapeGame.cursor.isInMovementState() == false && EscapeGame.cursor.state != Cursor.EXAMINE)
                return;
            // hover checks in base.Tick run only while the cursor is moving or is already the
            // examine cursor.
            base.Tick(gameTime);
        }

        public override void cursorActivate()
        {
            parentScene.manager.gotoScene(destinationScene);
            // after the scene switch, this area drops focus and action input is disabled.
            hasCursorFocus = false;
            EscapeGame.disableActionInput = true;
        }

        public override void cursorOver()
        {
            EscapeGame.cursor.state = Cursor.EXAMINE;
        }

        public override void cursorOut()
        {
            // leaving always resets to NEUTRAL, not to whatever state came before the hover.
            EscapeGame.cursor.state = Cursor.NEUTRAL;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // this tinted rectangle is the area's only drawing.
            if (EscapeGame.SHOW_EXAMINE_RECTS == true)
                spriteBatch.Draw(EscapeGame.redFill, hitbox, Color.White * 0.2f);
        }
    }
}
