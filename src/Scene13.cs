/*
 * A wiring puzzle scene that zooms out to the pedals. It holds seven Wire objects of different
 * colors, each spanning the whole scene area, and a strip along the bottom that leads back to
 * PEDALS. Wires are drawn in list order over the background and ticked in reverse, so the wire
 * drawn last is ticked first. checkWires writes MainGame.properWiring from the combined states of
 * all seven wires.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace EscapeTheCar
{
	class Scene13 : Scene
	{

    public List<Wire> wires;
    public Wire redWire, greenWire, whiteWire, yellowWire, grayWire, blueWire, purpleWire;
		
		
		public Scene13( SceneManager manager )
			:base()
		{
			this.ID = WIRES;
      this.zoomOutScene = PEDALS;
			this.manager = manager;
		}

		public override void init()
		{
      // The bottom 75 pixels of the scene lead back to the pedals with the move-back cursor.
      movementAreas.Add( new MovementArea( this, 0, SceneManager.sceneRect.Height - 75, SceneManager.sceneRect.Width, 75, PEDALS, Cursor.MOVE_BACK ) );

      wires = new List<Wire>();
      redWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "red" );
      blueWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "blue" );
      greenWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "green" );
      whiteWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "white" );
      yellowWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "yellow" );
      grayWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "gray" );
      purpleWire = new Wire( this, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, "purple" );

      wires.Add( redWire );
      wires.Add( blueWire );
      wires.Add( greenWire );
      wires.Add( whiteWire );
      wires.Add( yellowWire );
      wires.Add( grayWire );
      wires.Add( purpleWire );

			base.init();
		}
    
    /// <summary>
    /// properWiring is true only when red, blue, gray and green are taped and white, yellow and
    /// purple are open. Any other combination, even one wire out of place, sets it back to false,
    /// so the flag reflects the latest states either way.
    /// </summary>
    public void checkWires()
    {
      if ( redWire.wireState == Wire.TAPED && 
        blueWire.wireState == Wire.TAPED && 
        grayWire.wireState == Wire.TAPED && 
        greenWire.wireState == Wire.TAPED && 
        whiteWire.wireState == Wire.OPEN &&
        yellowWire.wireState == Wire.OPEN &&
        purpleWire.wireState == Wire.OPEN )
      {
        MainGame.properWiring = true;
      }
      else
        MainGame.properWiring = false;
    }

    public override void Tick( GameTime gameTime )
    {
      // Reverse of draw order: the wire drawn on top is ticked first.
      for ( int i = wires.Count - 1; i >= 0; i-- )
      {
        wires[i].Tick( gameTime );
      }

      base.Tick( gameTime );
    }

    public override void Draw( SpriteBatch spriteBatch )
    {
      spriteBatch.Draw( sceneBG, SceneManager.sceneRect, Color.White );

      for ( int i = 0; i < wires.Count; i++ )
      {
        wires[i].Draw( spriteBatch );
      }
      
      base.Draw( spriteBatch );
    }

    public override void Cleanup()
    {
      // Only the list is dropped; the individual wire fields still refer to their wires.
      wires.Clear();
      wires = null;

      base.Cleanup();
    }
	}
}
