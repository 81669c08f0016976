/*
 * Builds a page that stacks a header, a picker listing the keys of the supplied dictionary and a
 * 150 by 150 box; the picker's selection handler works on the box view captured in its closure.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class Page_Picker : ContentPage
    {
        /// <summary>
        /// Keeps the dictionary passed to the constructor; only its keys are read, to fill the
        /// picker.
        /// </summary>
        Dictionary<string, string> listData;
        public Page_Picker(Dictionary<string, string> list)
        {
            listData = list;
            StackLayout stackLayout;
            Label header = new Label
            {
                Text = "Picker",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center
            };

            // Set up the color picker and BoxView.
            Picker picker = new Picker
            {
                Title = "Color",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Each key becomes one picker item in the dictionary's enumeration order, so
            // SelectedIndex counts positions in that order.
            foreach (var item in listData.Keys)
            {
                picker.Items.Add(item);
            };

            var boxView = new BoxView
            {
                WidthRequest = 150,
                HeightRequest = 150,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            picker.SelectedIndexChanged += (sender, args) =>
            {
                // SelectedIndex is -1 when nothing is selected, and the box then returns to the
                // default color.
                if (picker.SelectedIndex == -1)
                {
                    boxView.Color = Color.Default;
                }
                else
                {
                    string colorName = picker.Items[picker.SelectedIndex];
                };
            };

            // Set Padding.
            Padding = new Thickness(10, Device.OnPlatform(20, 0, 0), 10, 5);
            // Children render top to bottom in the order listed: header, picker, box.
            stackLayout = new StackLayout
            {
                Children =
                {
                    header,
                    picker,
                    boxView
                }
            };

            // Build the page.
            Content = stackLayout;
        }
    }
}
