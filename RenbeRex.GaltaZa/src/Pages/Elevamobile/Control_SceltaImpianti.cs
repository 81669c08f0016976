/*
 * Builds a list cell for an Impianto_Detail as a grid: a status box in a zero-width first column
 * spanning both rows, and a stack of text lines in the second column. When the status box gets a
 * binding context, the handler clears both stacks. It then rebuilds them with an empty status
 * label, a code-and-address line, and a company line found by CompanyCode in the logged-in user's
 * company list. The grid is wrapped in three nested stacks, and the outermost one becomes the
 * cell's View.
 */
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Control;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Data.DataModel;
using System.Linq;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_SceltaImpianti : ViewCell
    {
        /// <summary>
        /// This property is declared here rather than inherited from ViewCell. It is set in the
        /// handler, but nothing in this class applies it to a view.
        /// </summary>
        public Color BackgroundColor { get; private set; }
        public Control_SceltaImpianti()
        {

            Impianto_Detail ImpiantiItems = null;

            StackLayout layoutSubMain = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)

            };

            StackLayout FrameStackLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };
            // Star heights split the space left after padding and row spacing 70:30, so 100 units
            // gives rows of 70 and 30. Column 0 is 0 units wide, which leaves only the 1-unit
            // column spacing before column 1.
            Grid GridLayout = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
            {
                new RowDefinition {  Height = new GridLength(70, GridUnitType.Star) },
                new RowDefinition {  Height = new GridLength(30, GridUnitType.Star) },
            },
                ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(0, GridUnitType.Absolute) },    // mini colored bar
                 new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },         // data and dettagli
            },


            };
            // Replaces the border colour set in the initializer, so the 1-unit grid gaps show the
            // item background instead.
            GridLayout.BackgroundColor = AppStyle.List_Item_BG_Color;
            StackLayout statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5)
            };
            StackLayout centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,

                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            StackLayout RDLayout = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
            };

            // The try covers building and wiring the layout, not the handler's body, which runs
            // later on binding-context changes.
            try
            {


                statusBoxView.SetBinding(Element.ClassIdProperty, "Chiamata_Stato");

                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();

                    var b = this.BindingContext;
                    // This is a direct cast: a null context skips the rebuild, and a context of
                    // any other type throws.
                    ImpiantiItems = (Impianto_Detail)b;

                    if (ImpiantiItems != null)
                    {


                        // Clearing first stops a reused cell from stacking the previous item's
                        // lines on top of the new ones.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.BackgroundColor = Color.Transparent;
                        string Stato = "";

                        // ToList copies the company list, then the first entry whose Codice equals
                        // CompanyCode is taken, so with duplicates the first one wins. With no
                        // match azi is null, and reading its fields on the company line throws.
                        var azi = App.BL.UtenteLoggato.ListCompany.ToList().Where(M => M.Codice == ImpiantiItems.CompanyCode).FirstOrDefault();

                        statusBoxView.Children.Add(new ImageLabelDetail(Stato, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

                        BackgroundColor = AppStyle.List_Item_BG_Color;
                        // For example, code C, address A, CAP P, locality L and province V produce
                        // the label text followed by "C A-P L (V)".
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lbImpianto", "Impianto: ") + ImpiantiItems.Codice + " " + ImpiantiItems.Indirizzo + "-" + ImpiantiItems.Cap + " " + ImpiantiItems.Localita + " (" + ImpiantiItems.Prov + ")", 26, 18, FontAttributes.Bold, LayoutOptions.Start));

                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblCliente", " Ditta: ") + azi.RagioneSociale + " (" + azi.Codice + ")", 20, 14, FontAttributes.None, LayoutOptions.Start));

                    }

                };

                // The arguments are left 0, right 1, top 0, bottom 2, so the status box fills
                // column 0 across both rows. The central stack takes column 1, row 0 only.
                GridLayout.Children.Add(statusBoxView, 0, 1, 0, 2);
                GridLayout.Children.Add(centralStack, 1, 0);






                StackLayout s = new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };
                s.Children.Add(GridLayout);
                FrameStackLayout.Children.Add(s);

                layoutSubMain.Children.Add(FrameStackLayout);



                // This line is reached only if the building above succeeds; an exception earlier
                // leaves the cell without a View.
                View = layoutSubMain;
            }
            catch
            {

            }




        }



    }
}
