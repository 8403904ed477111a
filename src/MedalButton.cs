/*
 * A Button that represents one medal. It draws the medal's name beside the icon at all times and
 * its description on a light strip while hovered. Medals the player lacks are shown faded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
    public class MedalButton : Button
    {
        public Medal associatedMedal;

        public Vector2 nameDrawPosition;
        public Vector2 descDrawPosition;
        public Vector2 descDrawOffset;
        public Vector2 descDrawOffset2;
        public Rectangle highlightRect;
        

        public MedalButton(Texture2D graphic, Vector2 desiredCenterPoint, bool useHighlightGraphic, Medal associatedMedal)
            : base(graphic, desiredCenterPoint, useHighlightGraphic)
        {
            this.associatedMedal = associatedMedal;
            // Name sits 50 px right of and 45 px above the icon centre; the description line is 50
            // px right, level with the centre.
            nameDrawPosition = desiredCenterPoint + new Vector2(50, -45);
            descDrawPosition = desiredCenterPoint + new Vector2(50, 0);
            descDrawOffset = descDrawPosition + new Vector2(1.5f, 1.5f);
            descDrawOffset2 = descDrawPosition + new Vector2(-1.5f, 1.5f);
            // Highlight strip is 700x28, starting one pixel below the description position.
            highlightRect = new Rectangle((int)descDrawPosition.X, (int)descDrawPosition.Y+1, 700, 28);

            if (!Medal.hasMedal(associatedMedal))
            {
                // Dims only the icon, because the base Draw applies alpha; the name text is drawn
                // opaque.
                alpha = .075f;
            }
        }

        public override void Tick(GameTime gameTime)
        {            
            base.Tick(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            spriteBatch.DrawString(EscapeGame.stencilFontLarge, associatedMedal.medalName, nameDrawPosition, Color.White);
            // The description appears only while hovered, in black over a 20% white strip.
            if (highlighted)
            {
                spriteBatch.Draw(EscapeGame.whiteFill, highlightRect, Color.White*0.2f);
                spriteBatch.DrawString(EscapeGame.arialFont, associatedMedal.medalDescription, descDrawPosition, Color.Black);
            }
        }
    }
}
