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
			ID = 3;
			this.manager = manager;
		}

		public override void init()
		{
      movementAreas.Add( new MovementArea( this, 0, 0, 100, SceneManager.sceneRect.Height, 1, 1 ) );
      movementAreas.Add( new MovementArea( this, (int)SceneManager.sceneRect.Width - 100, 0, 100, SceneManager.sceneRect.Height, 2, 2 ) );
      movementAreas.Add( new MovementArea( this, (int)450, 570, 165, 66, 5, 0 ) );
      movementAreas.Add( new MovementArea( this, 120, SceneManager.sceneRect.Height - 70, (int)300, 70, 7, 4 ) );
      movementAreas.Add( new MovementArea( this, SceneManager.sceneRect.Width - (420), SceneManager.sceneRect.Height - 70, 300, 70, 7, 4 ) );
      movementAreas.Add( new MovementArea( this, 120, 0, 810, 70, 8, 3 ) );

      examineAreas.Add( new ExamineArea( this, 90, 50, 870, 200, 0 ) );

      cushion = new Cushion( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height );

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
          if ( EscapeGame.cursor.state == 0 && cushion.cushionState == 5 )
          {
            if ( MainGame.accessedTrunk == true )
              MainGame.sceneManager.gotoScene( 12 );
            else
              MainGame.sceneManager.gotoScene( 11 );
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
