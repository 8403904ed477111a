/*
 * A console scene that zooms out to the front view. A 250-pixel strip on the left leads back to
 * FRONT, and a Console spanning the scene is ticked and drawn over the background.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace EscapeTheCar
{
	class Scene4 : Scene
	{
    private Console console;

    public Scene4( SceneManager manager )
			:base()
		{
			this.ID = CONSOLE;
      this.zoomOutScene = FRONT;
			this.manager = manager;
		}

		public override void init()
		{
      movementAreas.Add( new MovementArea( this, 0, 0, 250, SceneManager.sceneRect.Height, FRONT, Cursor.MOVE_BACK ) );

      console = new Console( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height );

			base.init();
		}
    
		public override void Tick( GameTime gameTime )
		{
      console.Tick( gameTime );

			base.Tick( gameTime );
		}

		public override void Draw( SpriteBatch spriteBatch )
		{
			spriteBatch.Draw( sceneBG, SceneManager.sceneRect, Color.White );
      
      console.Draw( spriteBatch );

			base.Draw( spriteBatch );
		}

    public override void Cleanup()
    {
      // Base cleanup runs first, then the console and its flashlight pickup reference are dropped.
      base.Cleanup();
      
      console.flashlightPickup = null;
      console = null;

    }
	}
}
