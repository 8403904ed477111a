using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
    //one of the wires under the dash: CLOSED (whole, as found), OPEN (cut) or TAPED
    public class Wire : CursorArea
    {
        public string color;
        public int wireState;

        public Texture2D graphicWhole;
        public Texture2D graphicCut;
        public Texture2D graphicTaped;

        public Wire(Scene scene, int x, int y, int width, int height, string color)
            : base(scene, x, y, width, height)
        {
            this.color = color;
            graphicWhole = EscapeGame.getTexture("Scenes and Items/wire_" + color, MainGame.content);
            graphicCut = EscapeGame.getTexture("Scenes and Items/wire_" + color + "_cut", MainGame.content);
            graphicTaped = EscapeGame.getTexture("Scenes and Items/wire_" + color + "_taped", MainGame.content);
            collisionType = PIXEL;
            setWireState(CLOSED);
        }

        public void setWireState(int newState)
        {
            wireState = newState;
            if (wireState == OPEN)
                pixelCollisionTexture = graphicCut;
            else if (wireState == TAPED)
                pixelCollisionTexture = graphicTaped;
            else
                pixelCollisionTexture = graphicWhole;
        }

        public override void cursorActivate()
        {
            int previousState = wireState;
            if (EscapeGame.cursor.attachedItem == Item.KNIFE)
            {
                if (wireState != OPEN)
                {
                    setWireState(OPEN);
                    MainGame.sfxRip.Play();
                }
            }
            else if (EscapeGame.cursor.attachedItem == Item.TAPE)
            {
                if (wireState == OPEN)
                    setWireState(TAPED);
                else
                    MainGame.showMessage("The " + color + " wire isn't cut", true);
            }
            else if (EscapeGame.cursor.state == Cursor.NEUTRAL)
            {
                if (wireState == OPEN)
                    MainGame.showMessage("The " + color + " wire has been cut", true);
                else if (wireState == TAPED)
                    MainGame.showMessage("The " + color + " wire has been taped", true);
                else
                    MainGame.showMessage("The " + color + " wire is intact", true);
            }

            if (wireState != previousState)
            {
                MainGame.actionsTaken++;
                ((Scene13)parentScene).checkWires();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(pixelCollisionTexture, hitbox, Color.White);
        }
    }
}
