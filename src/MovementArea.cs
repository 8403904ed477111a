/*
 * A clickable region of a scene that changes scene, or closes the item view, when activated. While
 * hovered it sets the cursor to its own state, and back to neutral when left. The base CursorArea
 * is ticked only while the cursor is in a movement state, so these areas do nothing while it is in
 * other states, such as carrying an item.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace EscapeTheCar
{
  public class MovementArea : CursorArea
  {
    public int destinationScene;
    public int cursorState;

    public MovementArea( Scene scene, int x, int y, int width, int height, int destinationScene, int cursorState )
      : base( scene, x, y, width, height )
    {
      this.destinationScene = destinationScene;
      this.cursorState = cursorState;
    }

    public override void Tick( GameTime gameTime )
    {
      if ( EscapeGame.cursor.isInMovementState() == false )
        return;
      base.Tick( gameTime );
    }

    public override void cursorActivate()
    {
      // CANCEL_VIEWABLE closes the item view instead of moving, so an area with that destination
      // may have a null parentScene.
      if ( destinationScene == Scene.CANCEL_VIEWABLE )
      {
        EscapeGame.mainGame.closeItemView();
      }
      else
        parentScene.manager.gotoScene( destinationScene );
      hasCursorFocus = false;
      // Clears hover focus and sets the game-wide flag that disables action input.
      EscapeGame.disableActionInput = true;
    }

    public override void cursorOver()
    {
      EscapeGame.cursor.state = cursorState;
    }

    public override void cursorOut()
    {
      EscapeGame.cursor.state = Cursor.NEUTRAL;
    }

    public override void Draw( SpriteBatch spriteBatch )
    {
      if ( EscapeGame.SHOW_MOVEMENT_RECTS == true )
        spriteBatch.Draw( EscapeGame.blueFill, hitbox, Color.White * 0.2f );
    }
  }
}
