/*
 * Builds the list row for a LettureIdriche_Condominio in the meter-reading lists: a grey outer
 * stack, a coloured left strip, and a two-column grid whose text column shows the code and company
 * name, address, postal code and meter totals. The constructor builds the view tree once and hooks
 * BindingContextChanged on the status box. Each time the cell is bound, that handler clears the
 * old children and asks MasterDetail.App.BL.DataContext for the total and read meter counts for
 * the item's Codice. It then picks the strip colour from those counts and adds new
 * ImageLabelDetail labels. The layout objects belong to the cell and are captured by the handler,
 * so every rebinding of a recycled cell reuses them.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Control;

namespace RenbeRex.GaltaZa.Pages.LettureContatori
{
    public class Control_ElencoCondomini : ViewCell
    {
        /// <summary>
        /// Declared here with a private setter, and set to AppStyle.List_Item_BG_Color whenever a
        /// non-null item is bound; the layouts below take their colours from AppStyle directly.
        /// </summary>
        public Xamarin.Forms.Color BackgroundColor { get; private set; }

        public Control_ElencoCondomini()
        {
            // Outermost layout: its grey background shows only through the 2-unit bottom padding,
            // which draws a separator line under each row.
            StackLayout ViewColumn_1 = new StackLayout()
            {
                BackgroundColor = Xamarin.Forms.Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2),
            };

            //border outer state row
            StackLayout borderStateRow = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };
            
            //riga della griglia con bordo unico per tutte le celle
            Grid rowGrid = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(70,GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(30,GridUnitType.Auto)},
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0,GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(2,GridUnitType.Star) }
                }
            };
            // Replaces the border colour given in the initializer, so the grid's 1-unit padding
            // and spacing show the item background rather than a border.
            rowGrid.BackgroundColor = AppStyle.List_Item_BG_Color;

            //status box
            StackLayout statusBoxView = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5)
            };

            // Captured by the binding handler and reassigned on each binding; it stays null until
            // the first bind.
            LettureIdriche_Condominio condominioItem = null;

            //******************************************************

            //***MIDDLE  *****
            
            //******************************************************

            StackLayout centralStack = new StackLayout()
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            //******************************************************

            StackLayout Priorita = new StackLayout()
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0)
            };

            try
            {
                // Binds ClassId to the Chiamata_Stato property of whatever object becomes the
                // binding context; nothing else in this class reads ClassId.
                statusBoxView.SetBinding(Xamarin.Forms.Element.ClassIdProperty, "Chiamata_Stato", BindingMode.Default, null);
                // The status box inherits the cell's binding context once it is in the View tree,
                // so this handler runs on every bind and rebind of the cell. It runs after the
                // constructor has returned, so the try block below does not cover it.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();

                    //Get datasource
                    object rowData = BindingContext;
                    // A null context casts to null and skips the block below; a context of any
                    // other type throws here.
                    condominioItem = (LettureIdriche_Condominio)rowData;

                    //Reset
                    statusBoxView.BackgroundColor = Xamarin.Forms.Color.Transparent;
                    // Clearing happens before the null check, so a null context leaves the row
                    // empty while the strip keeps the previous item's colour.
                    statusBoxView.Children.Clear();
                    centralStack.Children.Clear();

                    string StateText = "";


                    if ((Object)condominioItem != null)
                    {
                        // Both counts are queried from the data layer on every bind, keyed by the
                        // item's Codice, so the row reflects current reading progress whenever the
                        // list redraws it.
                        int TotContatoriCount = MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.Get_ContatoriCount(condominioItem.Codice);

                        int TotContatoriLettiCount = MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.Get_ContatoriLettiCount(condominioItem.Codice);

                        // Example: 10 meters with 0 read takes the first branch, 10 with 4 read
                        // the second, and 10 with 10 read the third. A building with 0 meters also
                        // has 0 read and takes the first branch, and a read count above the total
                        // falls through to the third.
                        if (TotContatoriLettiCount == 0)
                        {
                            //rosso
                            borderStateRow.BackgroundColor = AppStyle.Stato_Condominio_NessunContatoreLetto_Color;
                        }
                        else if (TotContatoriCount > TotContatoriLettiCount)
                        {
                            //arancio
                            borderStateRow.BackgroundColor = AppStyle.Stato_Condominio_ContatoriParzialmenteLetti_Color;
                        }
                        else
                        {
                            //verde
                            borderStateRow.BackgroundColor = AppStyle.Stato_Montaggi_TuttiContatoriLetti_Color;
                        }

                        // Children are cleared at reset, so a rebound cell shows only the current
                        // building's labels.
                        statusBoxView.Children.Add(
                            new ImageLabelDetail(
                            StateText,
                            "",
                            45, //image size
                            18, //text size
                            FontAttributes.Bold,
                            LayoutOptions.CenterAndExpand //text position alias vertical alignment
                            ));

                        BackgroundColor = AppStyle.List_Item_BG_Color;



                        // Title line: Codice 12 and RagioneSociale ABC give "12 - ABC".
                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "",
                            string.Format("{0} - {1}", condominioItem.Codice, condominioItem.RagioneSociale),
                            26, //image size
                            18, //text size
                            FontAttributes.Bold,
                            LayoutOptions.Start //text position alias vertical alignment
                            ));

                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "", condominioItem.Indirizzo, 20, 14, FontAttributes.None, LayoutOptions.Start));

                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "", condominioItem.Cap.ToString(), 20, 14, FontAttributes.None, LayoutOptions.Start));

                        // With 10 meters and 4 read, this shows "Contatori totali (letti): 10
                        // (4)".
                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "", string.Format("Contatori totali (letti): {0} ({1})", TotContatoriCount, TotContatoriLettiCount), 20, 14, FontAttributes.None, LayoutOptions.Start));
                    }
                };
                
                // Places the box in column 0 spanning both rows (left 0, right 1, top 0, bottom
                // 2); that column is 0 wide here, so the status box takes no horizontal space.
                rowGrid.Children.Add(statusBoxView, 0, 1, 0, 2);

                // Text column, first row only; the second row holds nothing but the span of the
                // status box.
                rowGrid.Children.Add(centralStack, 1, 0);

                //******************************************************

                StackLayout rowCell = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(0,0,0,0),
                };
               
                rowCell.Children.Add(rowGrid);

                // The 5-unit left padding of borderStateRow leaves a strip of its background
                // beside the grid, and that strip shows the colour chosen in the handler.
                borderStateRow.Children.Add(rowCell);

                ViewColumn_1.Children.Add(borderStateRow);

               
                // Assigned last, after the whole tree is assembled.
                View = ViewColumn_1;
            }
            catch
            {
            }
        }

    }
}
