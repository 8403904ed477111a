using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
  //shown over the car once it has been escaped: the time, the actions taken and the medals won
  public class EndScreen : Tickable, Drawable
  {
    #region Tickable and Drawable properties

    public bool active { get; set; }

    public bool needsDrawn { get; set; }

    public bool visible { get; set; }

    public bool canBePaused { get; set; }

    #endregion

    public List<Medal> medalsWon;
    public string timeText;
    public string actionsText;

    public EndScreen()
    {
      active = true;
      needsDrawn = true;
      visible = true;
      canBePaused = false;

      // Truncated to whole seconds, so 119.9 s counts as 119 and still wins MAKE_HASTE. All
      // thresholds below are strict.
      int seconds = (int)EscapeGame.mainGame.timer.TotalSeconds;
      timeText = "Time: " + EscapeGame.mainGame.timerDisplay;
      actionsText = "Actions: " + MainGame.actionsTaken;

      medalsWon = new List<Medal>();
      // Exactly one of these two is always awarded, depending on classicMode.
      awardMedal( EscapeGame.classicMode ? Medal.SOMETHINGS_DIFFERENT : Medal.FREEDOM );
      if ( seconds < 120 )
        awardMedal( Medal.MAKE_HASTE );
      if ( seconds < 60 )
        awardMedal( Medal.SPEED_RUN );
      if ( MainGame.actionsTaken < 62 )
        awardMedal( Medal.EFFICIENT );

      // The best time is compared in whole seconds but stored with the exact display string.
      if ( seconds < EscapeGame.saveFile.bestTime )
      {
        EscapeGame.saveFile.bestTime = seconds;
        EscapeGame.saveFile.bestTimeDisplay = EscapeGame.mainGame.timerDisplay;
      }
      // Saving happens in the constructor, once for each EndScreen built.
      EscapeGame.Game.saveGame();
    }

    public void awardMedal( Medal medal )
    {
      // A medal already held is not added to the save again, but it is still shown.
      if ( !Medal.hasMedal( medal ) )
        EscapeGame.saveFile.medalsCollected.Add( medal.medalID );
      medalsWon.Add( medal );
    }

    public void Tick( GameTime gameTime )
    {
      if ( EscapeGame.singleConfirmationPress() )
        EscapeGame.showLoadScreen( LoadScreen.MAIN_MENU );
    }

    public void Draw( SpriteBatch spriteBatch )
    {
      spriteBatch.Draw( EscapeGame.blackFill, EscapeGame.blackFillRect, Color.White * 0.85f );

      Vector2 position = new Vector2( 400, 120 );
      spriteBatch.DrawString( EscapeGame.stencilFontLarge, "You escaped the car!", position, Color.White );
      position.Y += 70;
      spriteBatch.DrawString( EscapeGame.stencilFont, timeText, position, Color.White );
      position.Y += 40;
      spriteBatch.DrawString( EscapeGame.stencilFont, actionsText, position, Color.White );
      position.Y += 60;

      foreach ( Medal medal in medalsWon )
      {
        spriteBatch.Draw( medal.graphic, position, null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0 );
        spriteBatch.DrawString( EscapeGame.stencilFont, medal.medalName, position + new Vector2( 60, 8 ), Color.White );
        position.Y += 55;
      }
    }

    public void Cleanup()
    {
      active = false;
      needsDrawn = false;
    }
  }
}
