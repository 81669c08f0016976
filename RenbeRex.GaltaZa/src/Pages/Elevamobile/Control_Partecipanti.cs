/*
 * Builds a list cell for one Risorsa: a circular photo, a line bound to Descrizione and a trailing
 * image, placed side by side in a horizontal stack that becomes the cell's View. The photo's
 * Source is bound to the Photo path. A handler on the image's binding-context change reads the
 * cell's item and sets the source from its byte array, or from a bundled blank profile image when
 * the item has none.
 */
using RenbeRex.GaltaZa.Control;
using ImageCircle.Forms.Plugin.Abstractions;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Data.DataModel;
using Xamarin.Forms;
using System.IO;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_Partecipanti : ViewCell
    {
        public Color BackgroundColor { get; private set; }

        public Control_Partecipanti()
        {
            var vetProfileImage = new CircleImage
            {
                BorderColor = AppStyle.ImageBorderColor,
                BorderThickness = 2,
                HeightRequest = 50,
                WidthRequest = 50,
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };



            vetProfileImage.SetBinding(Image.SourceProperty, "Photo");


            // Captured by the handler closure below and overwritten on each binding-context
            // change, so it holds the item most recently bound to the cell.
            Risorsa Item = null;



            // Build the page.
            var layoutAll = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding =new Thickness( 10,0,0,0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // The try covers only attaching the handler, and the handler's body runs later,
            // outside this catch.
            try
            {
                vetProfileImage.SetBinding(Element.ClassIdProperty, "Photo");
                // Children inherit the cell's binding context, so this fires when the cell is
                // bound or rebound. The handler reads the cell's BindingContext, not the sender's.
                vetProfileImage.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();


                    var b = this.BindingContext;
                    // This is a direct cast: a null context leaves Item null and skips the update,
                    // and a context of any other type throws.
                    Item = (Risorsa)b;




                    if (Item != null)
                    {


                        if (Item.Photo != null)
                        {

                            // The factory reads the captured Item when the stream is opened, not
                            // at this point, and returns a new MemoryStream over the byte array on
                            // each call.
                            vetProfileImage.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(Item.Photo));
                        }
                        else
                        {
                            // The string converts implicitly to a file image source, so an item
                            // without a photo shows the placeholder instead of the previous item's
                            // picture.
                            vetProfileImage.Source = "user_profile_blank.png";
                        }
                    }

                };
            }
            catch
            {
            }

            var lbDescrizione = new Label
            {
                FontFamily = "HelveticaNeue-Medium",
                FontSize = 18,
                TextColor = Color.Black,


            };
            lbDescrizione.SetBinding(Label.TextProperty, "Descrizione");

            var lblTipologia = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                TextColor = Color.FromHex("#666"),

            };



            StackLayout infoLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            infoLayout.Children.Add(lbDescrizione);


            // The image is right-aligned and 12 units high, and this constructor assigns it no
            // source.
            var imageEsCol = new Image { HorizontalOptions = LayoutOptions.End, HeightRequest = 12 };



            var imgLayout = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,  // Layouts the photos side-by-side
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            imgLayout.Children.Add(vetProfileImage);
            imgLayout.Children.Add(infoLayout);
            imgLayout.Children.Add(imageEsCol);



            // This replaces the earlier StackLayout, so that layout's background colour and left
            // padding never reach the cell.
            layoutAll = imgLayout;





            // Build the 'above the fold' content.
            View = layoutAll;






            /* SECONDARY INFO INITIALIZATION */

            // Create an image view for the secondary info.
            var secondaryInfoImg = new Image
            {
                HeightRequest = 200,
                WidthRequest = 200,
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };



            // Build the 'below the fold' content.
            StackLayout secondaryInfoLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)

            };




        }






    }
}
