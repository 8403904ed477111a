/*
 * Fades a full-screen purchase image in and out, loading it through the main menu's content
 * manager. Show starts a fade-in, or jumps straight to full opacity, and Hide starts a fade-out.
 * Tick moves screenAlpha by 0.07 per tick, clamped to 0..1, so a full fade takes 15 ticks. Input
 * is read only at full opacity: cancel hides the screen, and confirm opens the marketplace or asks
 * for an account that can buy. If the game leaves trial mode while the screen is shown, it resets
 * and calls the main menu's initMenu2.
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
  public class PurchaseScreen : Tickable, Drawable
  {
    public Texture2D purchaseScreenGraphic;
    public float screenAlpha;
    public bool display;
    #region Tickable and Drawable properties

    public bool active { get; set; }

    public bool needsDrawn { get; set; }

    public bool visible { get; set; }

    public bool canBePaused { get; set; }

    #endregion


    public PurchaseScreen()
    {
      active = true;
      needsDrawn = true;
      visible = false;
      canBePaused = true;

      purchaseScreenGraphic = EscapeGame.mainMenu.content.Load<Texture2D>("purchase_screen");
      screenAlpha = 0;

    }

    public virtual void Tick( GameTime gameTime )
    {
      // An open dialog freezes both the fade and input.
      if (DialogBox.activeDialog != null)
        return;
      if (display == true)
        screenAlpha += 0.07f;
      else
        screenAlpha -= 0.07f;
      screenAlpha = MathHelper.Clamp(screenAlpha, 0, 1);

      if (screenAlpha == 1)
      {
        if (EscapeGame.singleCancelPress())
        {
          display = false;
        }
        else if (EscapeGame.singleConfirmationPress())
        {
          SignedInGamer sg = Gamer.SignedInGamers[EscapeGame.activePlayer];
          // No signed-in gamer, or one without purchase privileges, gets a message instead of the
          // marketplace.
          if (sg == null || !sg.Privileges.AllowPurchaseContent)
          {
            DialogBox db = new DialogBox("Please sign in to an account that can purchase content!");
            db.createAsOk("");
          }
          else
            Guide.ShowMarketplace(EscapeGame.activePlayer);
        }
      }
      else
        if (screenAlpha == 0)
        {
          // Reached after a fade-out ends. Right after a non-instant Show, alpha is already 0.07
          // here, so the screen is not hidden.
          visible = false;
        }

      // Checked every tick while displayed, so a purchase completed in the marketplace closes the
      // screen at once, without a fade.
      if (display == true && Guide.IsTrialMode == false)
      {
        display = false;
        screenAlpha = 0;
        EscapeGame.mainMenu.initMenu2();
      }

      

    }

    public virtual void Draw( SpriteBatch spriteBatch )
    {
      spriteBatch.Draw(purchaseScreenGraphic, Vector2.Zero, Color.White * screenAlpha);
    }

    public void Show( bool instantly )
    {
      visible = true;
      display = true;
      if (instantly == true)
        screenAlpha = 1;
    }

    public void Hide()
    {
      display = false;
    }


    public virtual void Cleanup()
    {
      active = false;
      needsDrawn = false;
    }
  }
}
