/*
 * Plays the intro song over two full-screen images and hands over to the main menu when the song
 * is nearly over. The first image sits on top of the second and, from the song's midpoint on,
 * fades out a little each tick to reveal the second. The screen owns its own ContentManager, so
 * Cleanup frees everything it loaded before the main menu is shown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace EscapeTheCar
{
    class IntroScreen : Tickable, Drawable
    {
        private Texture2D screen1, screen2;
        private Song introSong;

        private ContentManager content;

        private float imageAlpha;
        float songMiddle, songEnd;

        //Tickable and Drawable interfaces
        public bool active { get; set; }
        public bool needsDrawn { get; set; }
        public bool visible { get; set; }
        public bool canBePaused { get; set; }

        public IntroScreen()
        {
            active = true;
            needsDrawn = true;
            visible = true;
            canBePaused = true;

            content = new ContentManager(EscapeGame.services);
            content.RootDirectory = "Content";

            imageAlpha = 1.0f;

            screen1 = content.Load<Texture2D>("screen1");
            screen2 = content.Load<Texture2D>("screen2");

            introSong = content.Load<Song>("Audio/themeintro_mp3");

            // Both thresholds are in milliseconds of play position; the end is taken at 99% of the
            // duration, so a 100,000 ms song hands over at 99,000 ms.
            songMiddle = (float)introSong.Duration.TotalMilliseconds / 2.0f;
            songEnd = (float)(introSong.Duration.TotalMilliseconds * 0.99);

            MediaPlayer.Play(introSong);
        }

        #region Tickable Interface
        public void Tick(GameTime gameTime)
        {
            if (MediaPlayer.PlayPosition.TotalMilliseconds > songMiddle && imageAlpha > 0.0f )
            {
                // Per tick, not per second: starting at 1.0 it takes 34 ticks to pass zero, ending
                // near -0.02, which Draw clamps.
                imageAlpha -= 0.03f;
            }

            if (MediaPlayer.PlayPosition.TotalMilliseconds >= songEnd)
            {
                Cleanup();
                EscapeGame.Game.DisplayMainMenu(true);
            }

        }


        #endregion

        #region Drawable interface
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(screen2, Vector2.Zero, Color.White);
            spriteBatch.Draw(screen1, Vector2.Zero, Color.White * MathHelper.Clamp(imageAlpha, 0.0f, 1.0f));
        }

        #endregion

        #region Cleanup Methods
        public void Cleanup()
        {
            // Playback stops before the song is disposed.
            MediaPlayer.Stop();
            introSong.Dispose();

            screen1.Dispose();
            screen2.Dispose();

            content.Unload();
            content.Dispose();
            content = null;

            active = false;
            needsDrawn = false;

        }
        #endregion

    }
}
