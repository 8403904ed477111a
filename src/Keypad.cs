/*
 * Builds a clickable code keypad: the constructor lays out fifteen character keys and the Clear
 * and Enter button rectangles. Tick forwards ticks to each Key and handles clicks on Clear and
 * Enter, and Draw prints the entry. The entered text lives in outputString, capped at MAX_CHARS.
 * addCharacter appends to it, clear empties it, and enter compares it with "E40". A match opens
 * the trunk scene, or offers a purchase in trial mode; anything else shows "ERR". Cleanup releases
 * the keys, and after that the keypad cannot be ticked or drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
  public class Keypad : Tickable, Drawable
  {
    #region Tickable and Drawable properties

    public bool active { get; set; }

    public bool needsDrawn { get; set; }

    public bool visible { get; set; }

    public bool canBePaused { get; set; }

    #endregion

    /// <summary>
    /// Upper bound on outputString length; addCharacter drops any character once this many are
    /// entered.
    /// </summary>
    public const int MAX_CHARS = 8;
    public Vector2 outputPosition;
    public Vector2 keysPosition;
    public int keySize;
    public int horizontalSpacing;
    public int verticalSpacing;
    public string outputString;
    public List<Key> keys;
    public char[] keyValues;
    public Rectangle clearButtonRect, enterButtonRect;

    public Keypad( int keySize, int horizontalSpacing, int verticalSpacing, Vector2 outputPosition, Vector2 keysPosition )
    {
      active = true;
      needsDrawn = true;
      visible = true;
      canBePaused = true;

      this.keySize = keySize;
      this.horizontalSpacing = horizontalSpacing;
      this.verticalSpacing = verticalSpacing;

      this.outputPosition = outputPosition;
      this.keysPosition = keysPosition;

      // Both buttons sit in grid column 2, Clear on row 3 and Enter on row 4, each two keys plus
      // one spacing plus 10 pixels wide; with keySize 50 and horizontalSpacing 10, Clear starts
      // 120 pixels right of the grid origin and is 120 wide.
      clearButtonRect = new Rectangle( (int)keysPosition.X + ( keySize * 2 ) + ( horizontalSpacing * 2 ), (int)keysPosition.Y + ( keySize * 3 ) + ( verticalSpacing * 3 ), ( keySize * 2 ) + horizontalSpacing + 10, keySize );
      enterButtonRect = new Rectangle( (int)keysPosition.X + ( keySize * 2 ) + ( horizontalSpacing * 2 ), (int)keysPosition.Y + ( keySize * 4 ) + ( verticalSpacing * 4 ), ( keySize * 2 ) + horizontalSpacing + 10, keySize );

      outputString = "";
      keys = new List<Key>();

      // Row-major key labels; the loop below places them as rows of 4, 4, 4, 2 and 1.
      keyValues = new char[] { 'A', '1', '2', '3', 'B', '4', '5', '6', 'C', '7', '8', '9', 'D', '0', 'E' };

      int horizontalCount = 0;
      int horizontalMax = 4;
      int verticalCount = 0;
      // keysPosition here is the Vector2 parameter, a copy, so moving it across the grid leaves
      // the field stored above at the grid origin.
      int startingXPosition = (int)keysPosition.X;

      for ( int i = 0; i < keyValues.Length; i++ )
      {
        keys.Add( new Key( null, (int)keysPosition.X, (int)keysPosition.Y, keySize, keySize, keyValues[i], this ) );

        horizontalCount++;

        keysPosition.X += keySize + horizontalSpacing;

        // Trace: after A 1 2 3, B 4 5 6 and C 7 8 9, the third wrap sets a row width of 2 for D 0,
        // and the fourth wrap sets 1 for E, leaving the right-hand columns of those rows free for
        // Clear and Enter.
        if ( horizontalCount == horizontalMax )
        {
          verticalCount++;
          keysPosition.Y += keySize + verticalSpacing;
          keysPosition.X = startingXPosition;

          horizontalCount = 0;

          if ( verticalCount == 3 )
            horizontalMax = 2;
          else if ( verticalCount == 4 )
            horizontalMax = 1;
        }
      }
      
    }

    public virtual void Tick( GameTime gameTime )
    {
      for ( int i = 0; i < keys.Count; i++ )
      {
        keys[i].Tick( gameTime );
      }

      // Buttons react only to a fresh action press with a neutral cursor, so a click while the
      // cursor is in any other state, such as carrying an item, does nothing here.
      if ( EscapeGame.singleActionPress() == true && EscapeGame.cursor.state == Cursor.NEUTRAL )
      {
        if ( enterButtonRect.Contains( (int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y ) )
        {
          // Enter is tested first, but the two rectangles lie on different rows, so one press
          // triggers at most one of them.
          enter();
        }
        else if ( clearButtonRect.Contains( (int)EscapeGame.cursor.position.X, (int)EscapeGame.cursor.position.Y ) )
        {
          clear();
          // A wrong Enter counts as an action inside enter() itself, so only Clear is counted
          // here.
          MainGame.actionsTaken++;
        }
      }
    }

    public void addCharacter( char character )
    {
      // After a wrong code the next key wipes "ERR" before appending, so Clear is not needed
      // first; this also plays the clear tone.
      if ( outputString == "ERR" ) //very easy to clear out the warning this way
        clear();
      if ( outputString.Length < MAX_CHARS ) //MAX
      {
        outputString += character;
      }
    }

    public void clear()
    {
      outputString = "";
      MainGame.sfxTone1.Play();
    }

    public void enter()
    {
      // Only the exact, case-sensitive string "E40" is accepted; any other entry, including an
      // empty one, shows "ERR".
      if ( outputString == "E40" )
      {
        // In trial mode the cursor is hidden and pausing blocked while the yes/no dialog is up;
        // the two strings are handed to the dialog for its two answers.
        if ( Guide.IsTrialMode == true )
        {
          EscapeGame.cursor.visible = false;
          EscapeGame.canBePaused = false;
          DialogBox db = new DialogBox( "Purchase full game to access the trunk?" );
          db.createAsYesNo( "PURCHASEGAME", "RETURNCURSOR" );
        }
        else
        {
          // accessedTrunk makes the back-seat scene go straight to the trunk from now on instead
          // of back to this keypad.
          MainGame.accessedTrunk = true;
          MainGame.sceneManager.gotoScene( 12 );
          MainGame.sfxUnlock.Play();
        }
      }
      else
      {
        // The error text replaces the entry and is wiped by the next addCharacter call.
        outputString = "ERR";
        MainGame.sfxTone2.Play();
        MainGame.actionsTaken++;
      }
    }

    public virtual void Draw( SpriteBatch spriteBatch )
    {
      spriteBatch.DrawString( EscapeGame.digitalReadoutFont, outputString, outputPosition, Color.Green );

      if ( EscapeGame.SHOW_EXAMINE_RECTS == true )
      {
        for ( int i = 0; i < keys.Count; i++ )
        {
          spriteBatch.Draw( EscapeGame.redFill, keys[i].hitbox, Color.White * 0.2f );
        }
        spriteBatch.Draw( EscapeGame.redFill, enterButtonRect, Color.White * 0.2f );
        spriteBatch.Draw( EscapeGame.redFill, clearButtonRect, Color.White * 0.2f );
      }  
    }

    /// <summary>
    /// Tick and Draw both loop over keys, so neither may run after this.
    /// </summary>
    public virtual void Cleanup()
    {
      for ( int i = 0; i < keys.Count; i++ )
      {
        keys[i].Cleanup();
      }
      keys.Clear();
      keys = null;
      keyValues = null;
    }

  }
}
