/*
 * A settings row with a caption, OFF and ON labels on either side of a Switch, and a Toggled event
 * that re-raises the switch's own event with this view as the sender.
 */
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
	public class SettingsSwitchView : ContentView
	{
		Switch toggle;

		public event EventHandler<ToggledEventArgs> Toggled;

		public bool IsToggeled
		{
			get { return toggle.IsToggled; }
			set { toggle.IsToggled = value; }
		}

		public SettingsSwitchView(string labelText)
		{
			// Must run before the layout is built, because the Children initializer below adds the
			// toggle field.
			CreateToggle();

			StackLayout stackLayout = new StackLayout()
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Fill,
				Spacing = 10,
				Padding = new Thickness(0, 5),
				Children = {
					new Label { Style = AppStyle.SettingSwitchLabelStyle, Text = labelText },
					new Label { HorizontalOptions = LayoutOptions.EndAndExpand, Style = AppStyle.SettingSwitchInstructionStyle, Text="OFF" },
					toggle,
					new Label { Style = AppStyle.SettingSwitchInstructionStyle, Text="ON" }
				}
			};

			this.Content = stackLayout;
		}


		void CreateToggle()
		{
			toggle = new Switch();
			// Re-raises the event with this view as the sender, so handlers see the settings row
			// and not the inner Switch. The event arguments are passed on unchanged.
			toggle.Toggled += (sender, e) => {
				if (Toggled != null)
					Toggled(this, e);
			};
		}
	}
}
