/*
 * Shows an optional image next to an optional text label in one horizontal row. The image can be
 * given as a file name string, resolved through App.FileImageSource, or as raw bytes. The shorter
 * constructors chain to the full one and fill in the default font colour, a transparent background
 * and a layout alignment.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class ImageLabelDetail : ContentView
    {
        public ImageLabelDetail() { }
        public ImageLabelDetail(Object ImageFile, string Value, int imageHeightRequest, int ValueFontSize, FontAttributes valueFontAttribute, LayoutOptions layoutOptions) : this(ImageFile, Value, imageHeightRequest, ValueFontSize, valueFontAttribute, AppStyle.ImageLabelDetail_color, Color.Transparent, layoutOptions) { }
        public ImageLabelDetail(Object ImageFile, string Value, int imageHeightRequest, int ValueFontSize, FontAttributes valueFontAttribute, Color fontColor, LayoutOptions layoutOptions) : this(ImageFile, Value, imageHeightRequest, ValueFontSize, valueFontAttribute, fontColor, Color.Transparent, layoutOptions) { }
        /// <summary>
        /// The alignment and background are nullable because default parameter values must be
        /// compile-time constants, and non-default LayoutOptions and Color values are not. The
        /// other defaults are an icon height of 26 and a font size of 18, with null replaced by
        /// Start alignment and a transparent background.
        /// </summary>
        public ImageLabelDetail(Object ImageFile, string Value, int IconSize = 26, int fontSize = 18, FontAttributes style = FontAttributes.None, LayoutOptions? hAlign = null, Color? backgroundColor = null) : this(ImageFile, Value, IconSize, fontSize, style, AppStyle.ImageLabelDetail_color, backgroundColor ?? Color.Transparent, hAlign ?? LayoutOptions.Start) { }

        public ImageLabelDetail(Object ImageFile, string Value, int imageHeightRequest, int ValueFontSize, FontAttributes valueFontAttribute, Color fontColor, Color bgColor, LayoutOptions layoutOptions)
        {

            var image = new Image { HeightRequest = imageHeightRequest };

            // Any exception thrown while resolving the file name is swallowed, leaving an Image
            // with no source that is still added to the row below.
            if (ImageFile is string)
            {
                try
                {
                    image.Source = RenbeRex.GaltaZa.MasterDetail.App.FileImageSource(ImageFile.ToString());
                }
                catch { }
            }


            if (ImageFile is byte[])
            {

                // The factory creates a new MemoryStream over the array each time the source is
                // opened, so the image can be read more than once.
                image.Source = ImageSource.FromStream(() => new MemoryStream((byte[])ImageFile));
            }


            var img = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal, Padding = new Thickness(0, 0, 10, 0),
                Children = { image }
            };


            var container = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = layoutOptions,
                Padding = new Thickness(0, 0, 0, 1)
            }; //mettiamo la posizione centrala

            // The image slot is added for any non-null ImageFile, including an object that is
            // neither a string nor a byte array. In that case an empty Image and its right padding
            // of 10 still take up space.
            if (ImageFile != null) //evito la stack image se non è presente l'immagine
            {
                container.Children.Add(img);
            }
            var control = new Label
            {
                Text = Value,
                FontAttributes = valueFontAttribute,
                TextColor = fontColor,
                FontSize = ValueFontSize,
            };
            // Transparent acts as "not set": the label then keeps its default background rather
            // than being given one explicitly.
            if (bgColor != Color.Transparent)
            {
                control.BackgroundColor = bgColor;
            }

            // A null or empty Value adds no label, so with a null ImageFile as well the row ends
            // up empty.
            if (!string.IsNullOrEmpty(Value)) //evito la stack control se non è presente la descrizione
            {
                container.Children.Add(control);
            }

            Content = container;
        }

        public String Source { get; internal set; }



    }
}
