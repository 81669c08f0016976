/*
 * Builds a list cell that shows one past job record as a coloured left strip beside a stack of
 * text labels. The constructor builds the layout tree once: masterStack holds borderStateRow,
 * which wraps a grid holding statusBoxView and centralStack. The content is filled in later, each
 * time statusBoxView's binding context changes. The handler then casts the cell's BindingContext
 * to Lista_Intervento_Item, picks the strip colour from its job type and rebuilds the labels from
 * its fields. Section headings come from App.BL.GetLabelText, with an Italian fallback text.
 */
using Xamarin.Forms;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Control;
using AppControl = RenbeRex.GaltaZa.Control;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
	/// <summary>
	/// The bound item must be a Lista_Intervento_Item, because the handler casts BindingContext to
	/// that type without a check.
	/// </summary>
	public class Control_Elenco_StoricoInterventi : ViewCell
    {
        /// <summary>
        /// Private setter, so only this cell changes it; the handler resets it to
        /// AppStyle.List_Item_BG_Color on every rebind.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        public Control_Elenco_StoricoInterventi()
        {
            // The grey background shows through the 2-unit bottom padding as a separator line
            // between cells.
            var masterStack = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };
            // The 5-unit left padding leaves a strip of this stack's own background visible at the
            // left edge; the handler colours that background by job type.
            var borderStateRow = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5,0,0,0)
            };
            // The first column has an absolute width of 0, so statusBoxView placed there takes no
            // width and centralStack in the star-sized column gets all of it.
            var viewCellItemGrid = new Grid
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = (double)1,
                ColumnSpacing = (double)1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = new GridLength(70, GridUnitType.Auto)
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(30, GridUnitType.Auto)
                    }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width =  new GridLength(0, GridUnitType.Absolute)
                    },
                    new ColumnDefinition
                    {
                        Width =  new GridLength(2, GridUnitType.Star)
                    },
                }
            };
            // Replaces the border colour set in the initializer, so the 1-unit padding and spacing
            // show the item background instead of AppStyle.Chiamata_BorderColor.
            viewCellItemGrid.BackgroundColor = AppStyle.List_Item_BG_Color;
            // Holds no visible content; its BindingContextChanged event drives the refresh of the
            // whole cell.
            var statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5)
            };
            // Refilled by the handler with one LabelDetail per shown field; zero spacing stacks
            // the labels tightly.
            var centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };
            var centralStackNote = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0),          
            };
            // Captured by the handler closure and replaced with the current item on each rebind.
            Lista_Intervento_Item Intervento = null;
            try
            {
                // ClassId carries the item's Chiamata_Stato value on the view without displaying
                // it.
                statusBoxView.SetBinding(ClassIdProperty, "Chiamata_Stato");
                // Each time the binding context changes, centralStack is cleared and refilled with
                // the labels of the current job.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();
                    var item = BindingContext;
                    Intervento = (Lista_Intervento_Item)item;
                    // Colours are reset first, so a reused cell does not keep values from its
                    // previous item.
                    statusBoxView.BackgroundColor = Color.Transparent;
                    BackgroundColor = AppStyle.List_Item_BG_Color;
                    // A job type not listed here leaves the strip colour from the previous binding
                    // unchanged.
                    switch (Intervento.TipoIntervento)
                    {
                        case ZenteniaMobile.Model.EnTipologiaInterventi.Chiamata:
                            borderStateRow.BackgroundColor = Color.FromHex("#43ade1");
                            break;
                        case ZenteniaMobile.Model.EnTipologiaInterventi.Manutenzione:
                            borderStateRow.BackgroundColor = Color.FromHex("#35e780");
                            break;
                        case ZenteniaMobile.Model.EnTipologiaInterventi.VerificaPeriodica:
                            borderStateRow.BackgroundColor = Color.FromHex("#FF7F50");
                            break;
                        case ZenteniaMobile.Model.EnTipologiaInterventi.VisitaIspettivva:
                            borderStateRow.BackgroundColor = Color.FromHex("#eaf620");
                            break;
                    }
                    // Clearing first keeps labels from piling up when a cell is reused for another
                    // item.
                    centralStack.Children.Clear();
                    // The description is always added, in large bold text, even when it is empty.
                    centralStack.Children.Add(new AppControl.LabelDetail(Intervento.Descrizione, 18, FontAttributes.Bold));

                    // Each optional field gets a label only when it is neither null nor empty, in
                    // the fixed order DataApertura_String, EsitoVisitaIspettiva_string, Ente,
                    // Nomeingegnere, Note, DataChiusura_String, DescrizioneChiusura.
                    if (!string.IsNullOrEmpty(Intervento.DataApertura_String))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.DataApertura_String, 14, FontAttributes.Bold));
                    }
                    if (!string.IsNullOrEmpty(Intervento.EsitoVisitaIspettiva_string))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.EsitoVisitaIspettiva_string));
                    }
                    if (!string.IsNullOrEmpty(Intervento.Ente))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.Ente));
                    }
                    if (!string.IsNullOrEmpty(Intervento.Nomeingegnere))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.Nomeingegnere));
                    }
                    if (!string.IsNullOrEmpty(Intervento.Note))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.Note));
                    }
                    if (!string.IsNullOrEmpty(Intervento.DataChiusura_String))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.DataChiusura_String));
                    }
                    if (!string.IsNullOrEmpty(Intervento.DescrizioneChiusura))
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail(Intervento.DescrizioneChiusura));
                    }


                    // The heading is added once, before the first entry, and the flag is checked
                    // before the empty test. So {"", "A"} yields the heading then "- A", and an
                    // all-empty list still shows the heading.
                    var first = true;
                    if (Intervento.LavoriEseguiti != null)
                    {
                        foreach (var item2 in Intervento.LavoriEseguiti)
                        {
                            if (first)
                            {
                                // Inspection visits title the list with the prescribed-work key,
                                // and all other types use the performed-work key.
                                if (Intervento.TipoIntervento == ZenteniaMobile.Model.EnTipologiaInterventi.VisitaIspettivva)
                                {
                                    centralStack.Children.Add(new AppControl.LabelDetail(global::RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "StoricoInterventi_Lista_LavoriPrescritti_Chiamata", "Lavori prescritti: "), 14, FontAttributes.Bold));
                                }
                                    else
                                {
                                    centralStack.Children.Add(new AppControl.LabelDetail(global::RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "StoricoInterventi_Lista_LavoriEseguiti_Chiamata", "Lavori eseguiti: "), 14, FontAttributes.Bold));
                                    }
                                
                            }
                            first = false;
                            if (!string.IsNullOrEmpty(item2))
                            {
                                centralStack.Children.Add(new AppControl.LabelDetail("- " + item2));
                            }
                        }
                    }

                    // This heading is always added, so an empty Risorse list shows the heading
                    // alone; its entries are not filtered for empty strings.
                    centralStack.Children.Add(new AppControl.LabelDetail(global::RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "StoricoInterventi_Lista_Risorse_Chiamata", "Risorse: "), 14, FontAttributes.Bold));
                    foreach (var item3 in Intervento.Risorse)
                    {
                        centralStack.Children.Add(new AppControl.LabelDetail("- " + item3));
                    }

                };
                // statusBoxView spans column 0 and both rows (left 0, right 1, top 0, bottom 2),
                // so it sits in the zero-width column.
                viewCellItemGrid.Children.Add(statusBoxView, 0, 1, 0, 2);
                // centralStack goes in column 1, row 0; nothing is placed in row 1.
                viewCellItemGrid.Children.Add(centralStack, 1, 0);
                borderStateRow.Children.Add(new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    Children =
                    {
                        viewCellItemGrid
                    }
                });
                // Nesting order sets the look: the grey outer stack, then the coloured strip, then
                // the grid with its item background.
                masterStack.Children.Add(borderStateRow);
                // Assigning View is the last step in the try, so the cell shows masterStack only
                // if every earlier step completed.
                View = masterStack;
            }
            catch
            {
            }
        }
    }
}
