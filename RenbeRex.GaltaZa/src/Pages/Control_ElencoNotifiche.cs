/*
 * Builds a list cell that shows one notification: an icon chosen by notification type on the left,
 * and text lines for title, text, optional system text and time received on the right. The layout
 * nests Main, then borderStateRow, then a wrapper stack, then MainGrid, and is created once in the
 * constructor. The content is filled in later by a BindingContextChanged handler on the icon
 * stack, which casts the cell's BindingContext to Notify and rebuilds the icon and text lines each
 * time it runs. The handler also colours the cell to mark notifications that were never viewed or
 * are unread.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Xamarin.Forms;
using ImageCircle.Forms.Plugin.Abstractions;


namespace RenbeRex.GaltaZa.Pages
{
    public class Control_ElencoNotifiche : ViewCell
    {
        /// <summary>
        /// Has a private setter and is set to List_Item_BG_Color each time the handler fills the
        /// cell.
        /// </summary>
        new public Xamarin.Forms.Color BackgroundColor { get; private set; }

        public Control_ElencoNotifiche()
        {

            var Main = new StackLayout
            {
                BackgroundColor = Xamarin.Forms.Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };

            // Its 5-unit left padding leaves a strip beside the grid, so the row's background
            // colour shows there as a side marker.
            var borderStateRow = new StackLayout() { Spacing = 0, Padding = new Thickness(5, 0, 0, 0) };


            // Row heights split 70:30 by star sizing. Column 0 is a fixed 70 units for the icon,
            // and column 1 takes the remaining width.
            var MainGrid = new Grid
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition {Height = new GridLength (70, GridUnitType.Star)},
					new RowDefinition {Height = new GridLength (30, GridUnitType.Star)}
				},
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength (70, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) }
				}
            };
            // This replaces the border colour set just above. The 1-unit spacings and padding show
            // this colour between the cells.
            MainGrid.BackgroundColor = AppStyle.List_Item_BG_Color;

            StackLayout statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 5)
            };


            StackLayout centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };


            StackLayout Fleft = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0)
            };


            try
            {
                // ClassId is bound to the "Chiamata_Stato" path of the binding context.
                statusBoxView.SetBinding(ClassIdProperty, "Chiamata_Stato");
                // Everything is built here on each context change; the old icons and lines are
                // cleared first.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();

                    // This reads the cell's own BindingContext, not the stack's. A context that is
                    // not a Notify makes the cast throw.
                    Notify tmp = (Notify)BindingContext;

                    if (tmp != null)
                    {
                        // The cell can be bound again, so the old icon and text are removed to
                        // stop lines from piling up.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.BackgroundColor = Xamarin.Forms.Color.Transparent;

                        string ImgType = "";

                        // Several types share the same call icon. A type with no case here leaves
                        // ImgType empty, and the icon is then built with an empty image name.
                        switch (tmp.TipoNotifica)
                        {
                            case EnTipoNotifica.ChiamateMancate:
                                ImgType = "ico_Notifica_chiamataMancataRisposta.png";
                                break;
                            case EnTipoNotifica.Chiamate_90Minuti:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.Chiamate_180Minuti:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.VisiteManutenzioniOltre60Minuti:
                                ImgType = "ico_Notifiche_VisitaManutenzione.png";
                                break;
                            case EnTipoNotifica.Chiamata_Esclusa:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.Chiamata_inForse:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.Chiamata_Bloccata:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.Chiamata:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.VisitaManutenzione:
                                ImgType = "ico_Notifiche_VisitaManutenzione.png";
                                break;
                            case EnTipoNotifica.ChiamataAggiornata:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                            case EnTipoNotifica.ApertaVerificaManuale:
                                ImgType = "ico_Notifica_chiamata.png";
                                break;
                        }

                        // A null DateLastViewGritter marks a notification that was never viewed
                        // and colours the side strip. This handler never sets the strip back to
                        // another colour.
                        if(!tmp.DateLastViewGritter.HasValue)
                        {
                            borderStateRow.BackgroundColor = AppStyle.Notifica_NonVista;
                        }

                        // The icon goes in with empty text. The numbers 100 and 18 are passed on
                        // to ImageLabelDetail as they are.
                        statusBoxView.Children.Add(new ImageLabelDetail(ImgType,"", 100, 18, FontAttributes.Bold, LayoutOptions.Start));

                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        //CLIENTE
                        centralStack.Children.Add(new ImageLabelDetail("", tmp.Title, (26), 18, FontAttributes.Bold, LayoutOptions.Start));

                        // INDIRIZZO
                        centralStack.Children.Add(new ImageLabelDetail("", tmp.Text, (20), 14, FontAttributes.None, LayoutOptions.Start));

                        //IMPIANTO
                        if (tmp.Text_Impianto != null)
                        {
                            // This line is added only when Text_Impianto is not null, so a cell
                            // has three or four text lines.
                            centralStack.Children.Add(new ImageLabelDetail("", tmp.Text_Impianto, (20), 14, FontAttributes.None, LayoutOptions.Start));
                        }

                        centralStack.Children.Add(new ImageLabelDetail("", tmp.TempoRicevutaNotifica, (20), 14, FontAttributes.None, LayoutOptions.Start));




                        // For unread items the child stacks are made transparent so the light-blue
                        // grid background shows across the whole row. Letto must have a value
                        // here, because .Value is read directly.
                        if (!tmp.Letto.Value)
                        {
                            centralStack.BackgroundColor = Xamarin.Forms.Color.Transparent;
                            statusBoxView.BackgroundColor = Xamarin.Forms.Color.Transparent;
                            MainGrid.BackgroundColor = Xamarin.Forms.Color.FromHex("#b3cdef");

                        }
                    }
                }; 

                // Spans column 0 and both rows (left 0, right 1, top 0, bottom 2). The text stack
                // fills only row 0 of column 1.
                MainGrid.Children.Add(statusBoxView, 0, 1, 0, 2);
                MainGrid.Children.Add(centralStack, 1, 0);

                var gridStackLayout = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    Children = { MainGrid }
                };
                borderStateRow.Children.Add(gridStackLayout);
                Main.Children.Add(borderStateRow);
                // Any exception while building the layout is caught by the empty catch below. In
                // that case View is not assigned.
                View = Main;
             
            }
            catch { };

        }

    }

}
