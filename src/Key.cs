/*
 * An invisible hotspot on a keypad: clicking it with an empty hand plays a tone, appends this
 * key's character to its keypad and counts an action.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace EscapeTheCar
{
	public class Key : CursorArea
	{
		public char value;
		public Keypad keypad;

		public Key(Scene scene, int x, int y, int width, int height, char value, Keypad pad)
			: base(scene, x, y, width, height)
		{
			hitbox = new Rectangle(x, y, width, height);
			keypad = pad;
			this.value = value;
		}

		#region Tickable Interface
		public override void Tick(GameTime gameTime)
		{
			base.Tick(gameTime);

		}

		#endregion

		#region Cursor Methods
		public override void cursorActivate()
		{
			if (EscapeGame.cursor.state == Cursor.NEUTRAL)
			{
				MainGame.sfxTone1.Play();
				keypad.addCharacter(value);
				MainGame.actionsTaken++;
			}
			// Focus is dropped after every activation, whether or not a character was added.
			hasCursorFocus = false;
		}
		public override void cursorOver()
		{

		}
		public override void cursorOut()
		{

		}
		#endregion
		#region Drawable interface
		public override void Draw(SpriteBatch spriteBatch)
		{
			//invisible
		}
		#endregion

		public void Cleanup()
		{
			// After this, an empty-handed click would fail on the missing keypad.
			keypad = null;
		}

	}
}
