/*
 * Runs one play session: the constructor loads textures and sounds through its own ContentManager.
 * It then builds items, combinations, the inventory and the scene manager, opens the front scene
 * and starts looping ambience. Much of the session state is static, including content,
 * sceneManager, inventory, sounds, progress flags, message state and actionsTaken, so scenes reach
 * it through MainGame without a reference. Each Tick advances the play timer and message fade,
 * ticks the current scene or the item view, handles cancel presses and ticks the inventory. All of
 * that is skipped once the game is won or while a dialog is open. Cleanup unloads content and
 * tears down scenes and inventory.
 */
using System;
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
public class MainGame : Tickable, Drawable
{
  #region Tickable and Drawable properties

  public bool active { get; set; }

  public bool needsDrawn { get; set; }

  public bool visible { get; set; }

  public bool canBePaused { get; set; }

  #endregion


  /// <summary>
  /// Milliseconds a timed message stays fully visible before it starts to fade.
  /// </summary>
  private const int MESSAGE_WAIT_TIME = 3500;

	public static ContentManager content;
	private Texture2D inventoryLabel;
	private Vector2 inventoryLabelPosition;
  private Vector2 messageLocation;
  /// <summary>
  /// Opacity applied when drawing displayMessage: set to 1 by showMessage and lowered by 0.1 per
  /// tick during the fade.
  /// </summary>
  private static float messageAlpha;
  /// <summary>
  /// When true the message never times out and stays until the next showMessage call replaces it.
  /// </summary>
  private static bool freezeMessage;
  /// <summary>
  /// Slide-in offset added to messageLocation; set to 25 when a message appears and shrunk toward 0
  /// each tick.
  /// </summary>
  private static Vector2 messageLocationOffset;
  public static string displayMessage;
  public static bool showingCreationMessage;
  /// <summary>
  /// Remaining milliseconds before a timed message fades; it can dip below 0 before being reset to
  /// 0.
  /// </summary>
  private static int messageTimer;

  public EndScreen endScreen;

  /// <summary>
  /// Player action counter, reset per session and incremented from several classes.
  /// </summary>
  public static int actionsTaken;

  private int seconds;
  /// <summary>
  /// Seconds-within-minute from the previous tick, compared to play the tick sound once per second.
  /// </summary>
  private int prevSeconds;
  private int minutes;
  private int hours;
  public string timerDisplay;
  public TimeSpan timer;
  Vector2 timerPosition;
  SoundEffect sfxTick;

	public static SoundEffect sfxAirhorn, sfxBash, sfxClick, sfxRip, sfxTone1, sfxTone2, sfxUnlock;
	

	
	public static SceneManager sceneManager;
	public static Inventory inventory;
  public Item itemBeingViewed;
  public MovementArea viewCloseArea;

  public SoundEffect ambience;
  public SoundEffectInstance ambienceInstance;

  /// <summary>
  /// Progress flags shared with the scenes; the constructor resets all of them to false so each
  /// session starts fresh.
  /// </summary>
  public static bool accessedTrunk;
  public static bool properWiring;
  public static bool carOn;
  public static bool trunkUnlocked;
  public static bool gameWon;

	public MainGame()
	{
    active = true;
    needsDrawn = true;
    canBePaused = true;
    visible = true;

    seconds = hours = minutes = prevSeconds = 0;

		// Cleanup disposes and nulls the static content, so each session creates a new manager;
		// everything loaded below depends on it.
		content = new ContentManager( EscapeGame.services );
		content.RootDirectory = "Content";

		inventoryLabel = content.Load<Texture2D>( "inventory" );
		inventoryLabelPosition = new Vector2( EscapeGame.rectTitlesafe.X + 10, EscapeGame.rectTitlesafe.Y);
		
		Item.createItems( content );
		ItemCombination.createCombinations();

		inventory = new Inventory( (int)inventoryLabelPosition.X, (int)inventoryLabelPosition.Y + 25, content );

    
    sfxTick = content.Load<SoundEffect>("Audio/singletick");
    sfxAirhorn = content.Load<SoundEffect>("Audio/airhorn");
		sfxBash = content.Load<SoundEffect>("Audio/bash");
		sfxClick = content.Load<SoundEffect>("Audio/click");
		sfxRip = content.Load<SoundEffect>("Audio/rip");
    sfxTone1 = content.Load<SoundEffect>("Audio/tone1");
    sfxTone2 = content.Load<SoundEffect>("Audio/tone2");
    sfxUnlock = content.Load<SoundEffect>("Audio/unlock");

    ambience = content.Load<SoundEffect>( "Audio/ambience" );
    // A SoundEffectInstance is used because it can loop; it is played at the end of the
    // constructor and stopped by exitToMenu or winGame.
    ambienceInstance = ambience.CreateInstance();
    ambienceInstance.IsLooped = true;

    timerPosition = new Vector2( EscapeGame.rectTitlesafe.X + 10, EscapeGame.rectTitlesafe.Bottom - 70 );
    timer = TimeSpan.FromSeconds( 0 );

    timerDisplay = "";

		sceneManager = new SceneManager( content );
		sceneManager.prepareScenes();
    sceneManager.gotoScene( Scene.FRONT );
    

    // Must follow timerPosition: messages go on the timer's row, 7 pixels lower, starting 10
    // pixels into the scene area.
    messageLocation = new Vector2( SceneManager.sceneRect.X + 10, timerPosition.Y + 7 );
    messageLocationOffset = new Vector2( 0, 0 );
    displayMessage = "";
    messageTimer = 0;
    showingCreationMessage = false;

    itemBeingViewed = null;
    // Covers the whole scene area with destination CANCEL_VIEWABLE, so while an item is viewed a
    // click anywhere closes the view. Its scene is null because that destination never uses
    // parentScene.
    viewCloseArea = new MovementArea( null, 0, 0, SceneManager.sceneRect.Width, SceneManager.sceneRect.Height, Scene.CANCEL_VIEWABLE, Cursor.NEUTRAL );

    

    EscapeGame.cursor.position.X = (EscapeGame.GAME_WIDTH / 2);
    EscapeGame.cursor.position.Y = (EscapeGame.GAME_HEIGHT / 2);
    EscapeGame.cursor.visible = true;

    accessedTrunk = false;
    properWiring = false;
    carOn = false;
    trunkUnlocked = false;
    gameWon = false;
    // Tick reads EscapeGame.saveFile.playTickSfx, so a save file must exist before the first tick.
    if ( EscapeGame.saveFile == null )
      EscapeGame.Game.createNewSaveFile();
    actionsTaken = 0;

    ambienceInstance.Play();
	}

  public void Tick( GameTime gameTime )
  {
    // Winning or an open dialog freezes everything below, including the timer, message fade, scene
    // input and inventory.
    if ( gameWon == true || DialogBox.activeDialog != null )
    {
      
    }
    else
    {
      timer = timer.Add( gameTime.ElapsedGameTime );
      // Whole seconds are split into h:m:s. Example: 3725.4 s gives hours 1 (125 left), minutes 2
      // (5 left), shown as "01:02:05". Values of 10 or more get no leading zero, so 100 or more
      // hours show three digits.
      seconds = (int)timer.TotalSeconds;

      hours = (int)Math.Floor( seconds / 3600f );
      seconds -= hours * 3600;
      minutes = (int)Math.Floor( seconds / 60f );
      seconds -= minutes * 60;
      timerDisplay = ( hours < 10 ? "0" + hours.ToString( System.Globalization.CultureInfo.InvariantCulture ) : hours.ToString( System.Globalization.CultureInfo.InvariantCulture ) )
        + ":" + ( minutes < 10 ? "0" + minutes.ToString( System.Globalization.CultureInfo.InvariantCulture ) : minutes.ToString( System.Globalization.CultureInfo.InvariantCulture ) )
        + ":" + ( seconds < 10 ? "0" + seconds.ToString( System.Globalization.CultureInfo.InvariantCulture ) : seconds.ToString( System.Globalization.CultureInfo.InvariantCulture ) );

      // seconds is now the seconds-within-minute, but it still changes on every whole second, 59
      // to 0 included.
      if ( prevSeconds != seconds && EscapeGame.saveFile.playTickSfx )
        sfxTick.Play( 0.5f, 0, 0 );

      prevSeconds = seconds;

      if ( messageTimer > 0 )
        messageTimer -= (int)gameTime.ElapsedGameTime.TotalMilliseconds;

      // Frozen messages skip both the countdown and the fade.
      if ( freezeMessage == false )
      {
        if ( messageTimer <= 0 )
        {
          messageTimer = 0;
          messageLocationOffset.X = 0;
          if ( messageAlpha > 0 )
          {
            // The fade takes 10 ticks from full opacity; at 0 the text and creation flag are
            // cleared so Draw stops printing it.
            messageAlpha -= 0.1f;
            if ( messageAlpha <= 0 )
            {
              messageAlpha = 0;
              displayMessage = "";
              showingCreationMessage = false;
            }
          }
        }
      }

      // Decay: 25, 18.75, 14.06 and so on, until the value is 0.1 or below and snaps to 0, about
      // 20 ticks after a message appears.
      if ( messageLocationOffset.X > 0.1 )
        messageLocationOffset.X *= 0.75f;
      else
        messageLocationOffset.X = 0;

      // While an item is viewed the scene is not ticked; only viewCloseArea receives input.
      if ( itemBeingViewed == null )
        sceneManager.currentScene.Tick( gameTime );
      else
      {
        viewCloseArea.Tick( gameTime );
      }

      if ( EscapeGame.singleCancelPress() ) 
      {
        // Cancel while carrying an item only removes it from the cursor and clears the message,
        // without leaving the scene.
        if ( EscapeGame.cursor.state == Cursor.CARRYING_ITEM ) //combining!!
        {
          showMessage( "", false );
          EscapeGame.cursor.removeItem();
        }
        else
        {
          if ( itemBeingViewed == null )
          {
            // Otherwise cancel steps back from the current scene, or closes the item view if one
            // is open.
            sceneManager.currentScene.backUp();
          }
          else
          {
            closeItemView();
          }
        }
      }
      inventory.Tick( gameTime );
    }
  }

  /// <summary>
  /// Order sets layering: inventory, label and timer, then the scene, the viewed item over the
  /// scene area, the message, and debug cursor coordinates on top. Draw still runs after the game
  /// is won.
  /// </summary>
  public void Draw( SpriteBatch spriteBatch )
  {
    inventory.Draw( spriteBatch );

    spriteBatch.Draw( inventoryLabel, inventoryLabelPosition, Color.White );
    spriteBatch.DrawString( EscapeGame.stencilFont, timerDisplay, timerPosition, Color.White );

    sceneManager.currentScene.Draw( spriteBatch );

    if ( itemBeingViewed != null )
    {
      spriteBatch.Draw( itemBeingViewed.viewableGraphic, SceneManager.sceneRect, Color.White );
    }

    if ( displayMessage != "" )
      spriteBatch.DrawString( EscapeGame.arialFont, displayMessage, messageLocation + messageLocationOffset, Color.White * messageAlpha );

    if ( EscapeGame.SHOW_CURSOR_POSITION == true )
    {
      // Debug coordinates are relative to the scene area's top-left corner.
      int x = (int)EscapeGame.cursor.position.X - SceneManager.sceneRect.X;
      int y = (int)EscapeGame.cursor.position.Y - SceneManager.sceneRect.Y;
      spriteBatch.DrawString( EscapeGame.arialFont, x + ", " + y, EscapeGame.memoryReadoutPosition, Color.White );
    }
  }

  public void viewItem( Item inItem )
  {
    // Non-viewable items are ignored and not counted as an action.
    if ( inItem.viewable == true )
    {
      itemBeingViewed = inItem;
      MainGame.actionsTaken++;
    }
    
  }

  public void closeItemView()
  {
    itemBeingViewed = null;
    MainGame.actionsTaken++;
  }

  /// <summary>
  /// Without activateTimer the message stays until the next call; with it the message lasts
  /// MESSAGE_WAIT_TIME milliseconds, then fades.
  /// </summary>
  public static void showMessage( string msg, bool activateTimer = false )
  {
    messageAlpha = 1;
    displayMessage = msg;
    messageLocationOffset.X = 25;
    freezeMessage = !activateTimer;
    showingCreationMessage = false;
    if ( activateTimer == true )
    {
      messageTimer = MESSAGE_WAIT_TIME;
    }
  }

  public void exitToMenu()
  {
    // Must come before Cleanup, which disposes ambienceInstance.
    ambienceInstance.Stop();
    Cleanup();
    EscapeGame.Game.DisplayMainMenu( false );
  }


  public void winGame()
  {
    ambienceInstance.Stop();
    // The end screen joins the game's tick and draw queues; this session keeps drawing, but its
    // Tick does nothing once gameWon is set.
    EscapeGame.canBePaused = false;
    gameWon = true;
    EscapeGame.cursor.visible = false;
    endScreen = new EndScreen();
    EscapeGame.Game.tickQueue.Add( endScreen );
    EscapeGame.Game.drawQueue.Add( endScreen );
    
    
    
  }

  public void Cleanup()
  {
    // Everything loaded through content is unloaded here, so nothing from this session may be
    // drawn or played afterward.
    MainGame.content.Unload();
    MainGame.content.Dispose();
    MainGame.content = null;

    active = false;
    needsDrawn = false;

    EscapeGame.cursor.visible = false;
    EscapeGame.cursor.removeItem();
    itemBeingViewed = null;

    ambienceInstance.Dispose();
    sceneManager.Cleanup();

    inventory.Cleanup();
    inventory = null;


    sceneManager = null;

		if ( endScreen != null )
			endScreen.Cleanup();
  }
}
}
