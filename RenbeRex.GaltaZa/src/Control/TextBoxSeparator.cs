/*
 * Builds a titled row of equal-width Entry boxes for input split into fixed-length segments. Each
 * box has a black border, and its TextChanged handler limits it to NumberCharacter characters.
 * Value reads the boxes in order as an array padded with spaces to that length, and writes an
 * array back in the same order.
 */
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class TextBoxSeparator : ContentView
    {
        private Entry Entry;
        private int CountCharacter;
        string TotalCharacter = "";
        private int NumberCharacter;
        private StackLayout stkTextBox;
        private int MaxCarattereConsentito;
        /// <summary>
        /// Assigns value[i] to each wrapper's Entry in layout order. A null array changes nothing,
        /// and a shorter array leaves the remaining boxes untouched.
        /// </summary>
        public String[] Value
        {
            get { return Get_ValueText(); }

            set
            {
                int iCount = 0;
                foreach (var View in stkTextBox.Children)
                    foreach (var ViewChild in (View as StackLayout).Children)
                        if (ViewChild is Entry && value != null && iCount < value.Length)
                            ((Entry)ViewChild).Text = value[iCount++];
            }
        }

        private int NumberTextBox;

        /// <summary>
        /// Placeholder must be at least numberCharacter long, because each box shows its first
        /// numberCharacter characters through Substring. Box width scales with segment length, so 4
        /// characters give a WidthRequest of 100.
        /// </summary>
        public TextBoxSeparator(int numberTextBox, int numberCharacter, Keyboard keyboard, string Placeholder, string Title)
        {
            NumberCharacter = numberCharacter;
            NumberTextBox = numberTextBox;

            MaxCarattereConsentito = Title.Length;
            stkTextBox = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(1, 1, 1, 1)
            };

            for (int i = 1; i <= NumberTextBox; i++)
            {
                var entryBox = new Entry()
                {
                    Keyboard = keyboard,
                    Placeholder = Placeholder.Substring(0, numberCharacter),
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Fill,
                    PlaceholderColor = Color.LightGray,
                    Margin = new Thickness(1, 1, 1, 1),
                    TextColor = Color.Black,
                    WidthRequest = 25 * NumberCharacter,
                    HeightRequest = 50
                };
                entryBox.TextChanged += Entry_TextChanged;

                // The black wrapper around the white entry acts as its border. Value and
                // Get_ValueText expect each child of stkTextBox to be such a StackLayout holding
                // the Entry.
                var FrameWrap = new StackLayout
                {
                    BackgroundColor = Color.Black,
                    Margin = new Thickness(1, 1, 1, 1),
                    Children =
                    {
                        entryBox
                    }
                };
                stkTextBox.Children.Add(FrameWrap);
            }

            var mainStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                Children =
                {
                    new Label()
                    {
                        LineBreakMode = LineBreakMode.CharacterWrap,
                        TextColor = Color.Black,
                        Text =Title+": ",
                    },
                    stkTextBox
                }
            };
            this.Content = mainStack;
        }

        /// <summary>
        /// Drops the last character while the text is longer than NumberCharacter. Setting Text
        /// raises TextChanged again, so a longer paste is trimmed one character per call; with 2,
        /// pasting "12345" ends as "12".
        /// </summary>
        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != null && e.NewTextValue.Length > NumberCharacter)
            {
                (sender as Entry).Text = e.NewTextValue.Remove(e.NewTextValue.Length - 1);
                CountCharacter--;
            }
        }

        /// <summary>
        /// Null text becomes empty and shorter text is padded with spaces on the right, so with 3
        /// characters "7" yields "7  ". The array has one slot per box.
        /// </summary>
        private string[] Get_ValueText()
        {
            string[] returnValue = null;

            returnValue = new string[NumberTextBox];
            int iCount = 0;
            foreach (var View in stkTextBox.Children)
            {
                foreach (var ViewChild in (View as StackLayout).Children)
                {
                    if (ViewChild is Entry)
                    {
                        var entry = (Entry)ViewChild;
                        returnValue[iCount] = entry.Text ?? "";
                        if (returnValue[iCount].Length < NumberCharacter)
                        {
                            returnValue[iCount] = returnValue[iCount].PadRight(NumberCharacter, ' ');
                        }
                        iCount += 1;
                    }
                }
            }
            return returnValue;
        }
    }

}
