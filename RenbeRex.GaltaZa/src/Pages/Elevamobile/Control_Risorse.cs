/*
 * Lays out a list cell as a vertical stack with no spacing on the list-item background: an
 * 18-point black description over a 12-point bold grey code.
 */
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    /// <summary>
    /// A list cell for one resource: the description, then the code. It expects a Risorsa as
    /// binding context.
    /// </summary>
    public class Control_Risorse : ViewCell
    {
        public Control_Risorse()
        {
            var lbDescrizione = new Label
            {
                FontFamily = "HelveticaNeue-Medium",
                FontSize = 18,
                TextColor = Color.Black,
            };
            // Bindings go by property name, so any binding context with Descrizione and Id fills
            // the cell; a missing property leaves its label blank instead of throwing.
            lbDescrizione.SetBinding(Label.TextProperty, "Descrizione");

            var lblCodice = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                TextColor = Color.FromHex("#666"),
            };
            lblCodice.SetBinding(Label.TextProperty, "Id");

            View = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 5, 10, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { lbDescrizione, lblCodice }
            };
        }
    }
}
