/*
 * Keeps an ordered list of menu buttons and moves a highlight through it with up and down on the
 * gamepad, activating the highlighted button on confirmation. Activate resets the highlight to the
 * first button, and goToIndex is the one place that unhighlights the old button and highlights the
 * new one. While a dialog box is open, managers not owned by it skip their whole tick, so
 * background menus ignore input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace EscapeTheCar
{
	public class ButtonManager : Tickable, Drawable
	{			

		#region Fields
		private List<Button> buttons;
		private int buttonIndex;
		public bool belongsToDialogBox;
		#endregion

		#region Tickable Interface
		public bool active { get; set; }
		public bool needsDrawn { get; set; }
		public bool visible { get; set; }
		public bool canBePaused { get; set; }
		#endregion

		#region Constructors
		public ButtonManager()
		{
			active = true;
			needsDrawn = true;
			visible = true;
			canBePaused = true;
			buttons = new List<Button>();
		}
		#endregion

		#region Navigational Methods
		public void Activate()
		{
			//only do this stuff if there are buttons
			if (buttons.Count > 0)
			{
				//dehighlight all the buttons
				foreach (Button button in buttons)
				{
					button.dehighlight();
				}
				// Set before goToIndex so its dehighlight touches a valid slot even if the old
				// index is stale; here it just re-highlights button 0.
				buttonIndex = 0;
				goToIndex(0);
			}
		}
		public void goToIndex(int index)
		{
			// Out-of-range indexes are ignored, leaving the current highlight in place.
			if (index >= 0 && index < buttons.Count)
			{
				buttons[buttonIndex].dehighlight();
				buttonIndex = index;
				buttons[buttonIndex].highlight();
			}
		}
		#endregion

		public void addButton(Button button)
		{
			buttons.Add(button);
		}
		#region Tickable Interface
		public void Tick(GameTime gameTime)
		{			
			if (DialogBox.activeDialog != null && !belongsToDialogBox) return;
			
			foreach (Button button in buttons)
			{
				button.Tick(gameTime);
			}

			//if Up is pressed on the DPAD or the left thumbstick
			if (EscapeGame.singlePadPress(Buttons.DPadUp) || EscapeGame.singlePadPress(Buttons.LeftThumbstickUp))
			{
				// No wrapping: at the first button Up does nothing, and at the last one Down does
				// nothing.
				if (buttonIndex > 0)
				{
					goToIndex(buttonIndex - 1);
				}
				
			}
			//if Down is pressed on the DPAD or the left thumbstick
			if (EscapeGame.singlePadPress(Buttons.DPadDown) || EscapeGame.singlePadPress(Buttons.LeftThumbstickDown))
			{
				if (buttonIndex < buttons.Count - 1)
				{
					goToIndex(buttonIndex + 1);
				}
			}
			//if confirmation is pressed
			if (EscapeGame.singleConfirmationPress())
			{
				buttons[buttonIndex].Activate();
			}
		}

		#endregion
		#region Drawable Interface
		public void Draw(SpriteBatch spriteBatch)
		{
			foreach (Button button in buttons)
			{
				button.Draw(spriteBatch);
			}
		}
		#endregion

		#region Cleanup
		public void Cleanup()
		{
			foreach (Button button in buttons)
			{
				button.Cleanup();
			}
			buttons.Clear();
			// After this the manager must not be ticked, drawn or given buttons, as the list is
			// gone.
			buttons = null;
		}
		#endregion
	}
}
