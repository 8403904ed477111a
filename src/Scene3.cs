/*
 * Back-seat scene: strips on the left, right, bottom and top edges lead to neighbouring scenes. An
 * area near the bottom opens the ashtray, and the upper area can be examined back to the front
 * view. A Cushion spans the scene. Once it is removed, clicking the space behind it with a neutral
 * cursor opens the keypad, or the trunk once the keypad has been solved.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace EscapeTheCar
{
	class Scene3 : Scene
	{
    public Cushion cushion;
    public Rectangle behindCushion;

    
    public Scene3( SceneManager manager )
			:base()
		{
			ID = BACK;
			this.manager = manager;
		}

		public override void init()
		{
      movementAreas.Add( new MovementArea( this, 0, 0, 100, SceneManager.sceneRect.Height, PASSENGER_SIDE, Cursor.MOVE_LEFT ) );
      movementAreas.Add( new MovementArea( this, SceneManager.sceneRect.Width - 100, 0, 100, SceneManager.sceneRect.Height, DRIVER_SIDE, Cursor.MOVE_RIGHT ) );
      movementAreas.Add( new MovementArea( this, 450, 570, 165, 66, ASHTRAY, Cursor.NEUTRAL ) );
      // Two separate floor strips on the bottom edge, 300 pixels wide, lead down, leaving the
      // bottom centre to the ashtray area.
      movementAreas.Add( new MovementArea( this, 120, SceneManager.sceneRect.Height - 70, 300, 70, FLOOR, Cursor.MOVE_DOWN ) );
      movementAreas.Add( new MovementArea( this, SceneManager.sceneRect.Width - 420, SceneManager.sceneRect.Height - 70, 300, 70, FLOOR, Cursor.MOVE_DOWN ) );
      movementAreas.Add( new MovementArea( this, 120, 0, 810, 70, CEILING, Cursor.MOVE_UP ) );

      examineAreas.Add( new ExamineArea( this, 90, 50, 870, 200, FRONT ) );

      cushion = new Cushion( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height );

      // Offset by the scene area's position because it is tested directly against the cursor's
      // screen position.
      behindCushion = new Rectangle( SceneManager.sceneRect.X + 440, SceneManager.sceneRect.Y + 250, 170, 250 );

			base.init();
		}
    
		public override void Tick( GameTime gameTime )
		{
      cushion.Tick( gameTime );

      if ( EscapeGame.singleActionPress() == true )
      {
        if ( behindCushion.Contains( (int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y ) )
        {
          // Both conditions must hold: a neutral cursor, so a carried item doesn't trigger the
          // move, and the cushion in its removed state.
          if ( EscapeGame.cursor.state == Cursor.NEUTRAL && cushion.cushionState == Cushion.REMOVED )
          {
            // Once the keypad sets accessedTrunk, the code is never asked for again.
            if ( MainGame.accessedTrunk == true )
              MainGame.sceneManager.gotoScene( TRUNK );
            else
              MainGame.sceneManager.gotoScene( NUMPAD );
          }
        }
      }
			base.Tick( gameTime );
		}

		public override void Draw( SpriteBatch spriteBatch )
		{
			spriteBatch.Draw( sceneBG, SceneManager.sceneRect, Color.White );
      cushion.Draw( spriteBatch );

      if ( EscapeGame.SHOW_MOVEMENT_RECTS == true )
      {
        spriteBatch.Draw( EscapeGame.blueFill, behindCushion, Color.White * 0.2f );         
      }
			base.Draw( spriteBatch );
		}

    public override void Cleanup()
    {
      cushion = null;

      base.Cleanup();
    }
	}
}
