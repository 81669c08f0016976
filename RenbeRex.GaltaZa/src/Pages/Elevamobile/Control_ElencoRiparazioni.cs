/*
 * Defines two list cells that build a fixed layout once and refill it each time a list item is
 * bound. In each, a grey outer stack holds a stripe row whose 5-unit left padding shows its colour
 * as a band beside a two-column grid. Content goes into a central stack in the grid's top-right
 * cell. A BindingContextChanged handler on the left-hand status stack reads the cell's
 * BindingContext, clears the central stack and adds one row per available field. Labels come from
 * App.BL with built-in fallback texts, and bracketed placeholders are replaced with item values.
 */
using System;

using Xamarin.Forms;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.ZenteniaMobile.Model;
using Lavoro = RenbeRex.GaltaZa.BL.DataModel.Lavoro;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    /// <summary>
    /// Repair list cell: a per-state icon sits in a 50-unit left column, and the repair details sit
    /// to its right.
    /// </summary>
    public class Control_ElencoRiparazioni : ViewCell
    {
        /// <summary>
        /// Assigned List_Item_BG_Color each time a non-null item is bound. Nothing else in this
        /// class reads it.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        public Control_ElencoRiparazioni()
        {

            // The 2-unit bottom padding lets this grey background show as a thin separator under
            // each row.
            var globalStackLayout = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };

            // Only the 5-unit left padding of this stack is uncovered, so its background, set per
            // state in the handler, appears as a coloured band at the row's left edge.
            var borderStateRow = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0),
            };

            // Column 0 has a fixed width of 50 for the status icon, and column 1 takes the
            // remaining width. Rows divide the height 70:30.
            var tableViewItem = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                                        {
                                            new RowDefinition { Height = new GridLength(70 , GridUnitType.Star) } ,
                                            new RowDefinition { Height = new GridLength(30, GridUnitType.Star) }
                                        },
                ColumnDefinitions =
                                        {
                                            new ColumnDefinition { Width = new GridLength(50 , GridUnitType.Absolute) },
                                            new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                                        }
            };

            // This overrides the initializer's Chiamate_BorderColor, so the 1-unit padding and
            // spacing gaps show the list item colour.
            tableViewItem.BackgroundColor = AppStyle.List_Item_BG_Color;


            var statusBoxView = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5)
            };

            // Captured by the handler below. It holds the item bound most recently.
            Lista_Riparazioni_Item riparazioneItem = null;

            var centralStack = new StackLayout()
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };


            // The try covers only the construction. Any exception here is discarded, and if it
            // happens before View is assigned the cell has no content. The handler runs later,
            // outside this try.
            try
            {

                // Binds ClassId to the bound object's Chiamata_Stato property path.
                statusBoxView.SetBinding(Element.ClassIdProperty, "Chiamata_Stato");


                // Fires when statusBoxView's context changes. That happens when the cell's context
                // flows down after View is assigned, and again each time the list reuses the cell
                // for another item.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();

                    // Reads the cell's own BindingContext through the captured instance, not the
                    // sender's.
                    var item = BindingContext;

                    // This is a direct cast, so the context must be a Lista_Riparazioni_Item or
                    // null. Any other type throws InvalidCastException inside the handler.
                    riparazioneItem = (Lista_Riparazioni_Item)item;

                    statusBoxView.BackgroundColor = Color.Transparent;

                    string imageSource = "";

                    // When the context is null, the previous item's content is left in place.
                    if (riparazioneItem != null)
                    {
                        // Both stacks are cleared before rebuilding, so a reused cell does not
                        // keep rows from the item it showed before.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        // The first switch picks the stripe colour and icon. For nd, imageSource
                        // stays empty. A Stato outside these cases keeps the stripe colour from
                        // the previous binding.
                        switch (riparazioneItem.Stato)
                        {
                            case EnStatoRiparazione.Daeseguire:
                                borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateAccettate_Color;
                                imageSource = "ico_stato_chiamata_accettata.png";
                                break;
                            case EnStatoRiparazione.Inesecuzione:
                                borderStateRow.BackgroundColor = AppStyle.Stato_InEsecuzione_Color;
                                imageSource = "ico_stato_chiamata_inesecuzione.png";
                                break;
                            case EnStatoRiparazione.Sospesa:
                                borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
                                imageSource = "ico_stato_chiamata_sospesa.png";
                                break;
                            case EnStatoRiparazione.Terminata:
                                borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateChiuse_Color;
                                imageSource = "ico_stato_chiamata_chiusa.png";
                                break;
                            case EnStatoRiparazione.nd:
                                borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDefault_Color;
                                break;
                        }

                        // Exactly one status entry goes into the left column, including for nd,
                        // where it has no image.
                        statusBoxView.Children.Add(new ImageLabelDetail(imageSource, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));



                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        // The second switch adds the localized state name as the first line. Each
                        // key comes with the fallback text used by GetLabelText.
                        switch (riparazioneItem.Stato)
                        {
                            case EnStatoRiparazione.nd:
                                centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "StatoRiparazione_NonDefinita", "Non definita"), 26, 18, FontAttributes.Bold , LayoutOptions.Start));
                                break;
                            case EnStatoRiparazione.Daeseguire:
                                centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "StatoRiparazione_DaEseguire", "Da Eseguire"), 26, 18, FontAttributes.Bold , LayoutOptions.Start));
                                break;
                            case EnStatoRiparazione.Inesecuzione:
                                centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "StatoRiparazione_InEsecuzione", "In Esecuzione"), 26, 18, FontAttributes.Bold , LayoutOptions.Start));
                                break;
                            case EnStatoRiparazione.Sospesa:
                                centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "StatoRiparazione_Sospesa", "Sospesa"), 26, 18, FontAttributes.Bold , LayoutOptions.Start));
                                break;
                            case EnStatoRiparazione.Terminata:
                                centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "StatoRiparazione_Terminata", "Terminata"), 26, 18, FontAttributes.Bold , LayoutOptions.Start));
                                break;
                        }


                        // The template's placeholders are replaced one by one. For example,
                        // CodiceTipo "R", descrizione "Guasto", numero 12 and data "D" turn the
                        // fallback template into "R- Guasto N. 12 del D".
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_CONTROL_ELENCO", "[RIPARAZIONE_ELENCO_CODICETIPO]- [RIPARAZIONE_ELENCO_DESCRIZIONETIPO] N. [RIPARAZIONE_ELENCO_NUMERO] del [RIPARAZIONE_ELENCO_DATA]")
                            .Replace("[RIPARAZIONE_ELENCO_CODICETIPO]", riparazioneItem.Riparazione_CodiceTipo)
                            .Replace("[RIPARAZIONE_ELENCO_DESCRIZIONETIPO]", riparazioneItem.Riparazione_Descrizione)
                            .Replace("[RIPARAZIONE_ELENCO_NUMERO]", riparazioneItem.Riparazione_Numero.ToString())
                            .Replace("[RIPARAZIONE_ELENCO_DATA]", riparazioneItem.Riparazione_Data), 26, 16, FontAttributes.Bold, LayoutOptions.Start));


                        // Impianto is dereferenced without a null check, so every bound item needs
                        // a non-null Impianto. Otherwise the handler throws
                        // NullReferenceException.
                        if (riparazioneItem.Impianto.PresenzaDisabile)
                        {
                            centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_PRESENZA_DISABILE", "***PRESENZA DISABILE***"), 26, 14, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        }


                        // Code and description are joined with a single space. This line is always
                        // added, even when both are empty.
                        centralStack.Children.Add(new ImageLabelDetail("", riparazioneItem.Impianto_Codice + " " + riparazioneItem.Impianto_Descrizione, 26, 14, FontAttributes.None, LayoutOptions.Start));

                        // Each optional field below gets a label/value row only when it is
                        // non-empty. The rows keep this fixed order, so the cell height varies
                        // with how many fields an item has.
                        if (!String.IsNullOrEmpty(riparazioneItem.Impianto_TipoContratto))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_TIPO_CONTRATTO", "Tipo contratto"), riparazioneItem.Impianto_TipoContratto, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }

                        if (!String.IsNullOrEmpty(riparazioneItem.Impianto_Matricola))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_MATRI", "Matr"), riparazioneItem.Impianto_Matricola, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }


                        if (!String.IsNullOrEmpty(riparazioneItem.Impianto_CodFabbr))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_COD_FABBR", "Cod. fabbr"), riparazioneItem.Impianto_CodFabbr, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }

                        if (!String.IsNullOrEmpty(riparazioneItem.ProxVisitaManuProg))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_PROSSIMA_VISITAMANU", "Prossima visita manutenzione"), riparazioneItem.ProxVisitaManuProg, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }

                        if (!String.IsNullOrEmpty(riparazioneItem.ProxVisitaSemestrale))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_PROSSIMAVISITA_SEME", "Prossima visita semestrale"), riparazioneItem.ProxVisitaSemestrale, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }

                        if (!String.IsNullOrEmpty(riparazioneItem.Ente))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE__ENTE", "Ente"), riparazioneItem.Ente, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }

                        if (!String.IsNullOrEmpty(riparazioneItem.ProxVisitaIspettiva))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_VISITA_ISPETTIVA", "Prossima visita ispettiva"), riparazioneItem.ProxVisitaIspettiva, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }

                        if (!String.IsNullOrEmpty(riparazioneItem.UltimaVisitaManutenzione))
                        {
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_ULTIMAVISITAMANU", "Ultima visita manutenzione"), riparazioneItem.UltimaVisitaManutenzione, false, LineBreakMode.TailTruncation, Color.Transparent));
                        }


                        // The "Lavori" header is added only with at least one work entry. A null
                        // or empty list adds neither the header nor bullets.
                        if (riparazioneItem.Lavoro != null && riparazioneItem.Lavoro.Count > 0)
                        {
                            centralStack.Children.Add(new ImageLabelDetail(null, App.BL.GetLabelText(this.ToString(), "RIPARAZIONE_LAVORI", "Lavori"), 26, 14, FontAttributes.None, LayoutOptions.Start));

                            foreach (Lavoro lavoro in riparazioneItem.Lavoro)
                            {
                                // Each work entry becomes its own line, prefixed with "- ".
                                centralStack.Children.Add(new ImageLabelDetail("", "- " + lavoro.DescrizioneSinteticaConSostituzioni, 26, 14, FontAttributes.None, LayoutOptions.Start));
                            }
                        }
                    }
                };

                // The arguments are left, right, top and bottom. The status stack fills column 0
                // across rows 0 and 1.
                tableViewItem.Children.Add(statusBoxView, 0, 1, 0, 2);
                // The details go in column 1 of row 0, the 70-star row. Row 1 of column 1 stays
                // empty.
                tableViewItem.Children.Add(centralStack, 1, 0);


                
                // The grid sits inside this stack, which in turn sits inside the stripe row.
                var pi = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                };

                pi.Children.Add(tableViewItem);
                borderStateRow.Children.Add(pi);

                globalStackLayout.Children.Add(borderStateRow);


                // Assigning View connects the tree to the cell. The central stack's rows are
                // filled only later, by the handler.
                View = globalStackLayout;

            }
            catch { }
        }
    }
    /// <summary>
    /// Time-entry cell for TempiRisorse items. It uses the same layout as the repair cell, but its
    /// status column has zero width and its stripe colour is fixed.
    /// </summary>
    public class Control_ElencoTempi : ViewCell
    {
        /// <summary>
        /// Assigned List_Item_BG_Color on each non-null binding. Nothing else in this class reads
        /// it.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        public Control_ElencoTempi()
        {

            var globalStackLayout = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };

            var borderStateRow = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0),
            };

            // Column 0 is 0 units wide, so the status stack takes no width. ColumnSpacing still
            // leaves a 1-unit gap before the content.
            var tableViewItem = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                                        {
                                            new RowDefinition { Height = new GridLength(70 , GridUnitType.Star) } ,
                                            new RowDefinition { Height = new GridLength(30, GridUnitType.Star) }
                                        },
                ColumnDefinitions =
                                        {
                                            new ColumnDefinition { Width = new GridLength(0 , GridUnitType.Absolute) },
                                            new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                                        }
            };

            tableViewItem.BackgroundColor = AppStyle.List_Item_BG_Color;


            // No children are ever added to this stack. Its role here is to raise the
            // BindingContextChanged event that rebuilds the content.
            var statusBoxView = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };

            // Captured by the handler below.
            TempiRisorse tempiRisorsa = null;

            var centralStack = new StackLayout()
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(3, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };


            // Construction exceptions are discarded here, just as in the repair cell. The handler
            // runs outside this try.
            try
            {

                // ClassId is bound to the same Chiamata_Stato path as in the repair cell.
                statusBoxView.SetBinding(Element.ClassIdProperty, "Chiamata_Stato");


                // Runs on each binding or reuse of the cell, after View is assigned.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();

                    var item = BindingContext;

                    // A direct cast, so the context must be a TempiRisorse or null.
                    tempiRisorsa = (TempiRisorse)item;

                    statusBoxView.BackgroundColor = Color.Transparent;
                    

                    if (tempiRisorsa != null)
                    {
                        // Every entry gets the same stripe colour, whatever its content.
                        borderStateRow.BackgroundColor = AppStyle.Tempi_Esempio;
                        // Only the central stack is cleared, because the status stack never holds
                        // anything.
                        centralStack.Children.Clear();

                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        // The activity or absence description appears first, and only when one is
                        // attached.
                        if (tempiRisorsa.AttivitaEAssenze != null)
                        {
                            centralStack.Children.Add(new LabelDetail(tempiRisorsa.AttivitaEAssenze.TaDescrizione, 18, FontAttributes.Bold, LayoutOptions.Start));
                        }
                        // "HH" and "mm" already give two-digit strings. The "00" format does not
                        // change string arguments. For example, a start of 8:05, an end of 9:30
                        // and a DurataMovimento of 85 give "Ora inizio dalle 08:05 alle 09:30.
                        // Tot.85 min." A null DataFine leaves the end time empty.
                        centralStack.Children.Add(new LabelDetail(App.BL.Get_LabelText(this, "Tempi_elenco_Lavoro", "Ora inizio dalle [ORA_INIZIO] alle [ORA_FINE]. Tot.[TOTALE_MOVIMENTO] min.").Replace("[ORA_INIZIO]", String.Format("{0:00}:{1:00}", tempiRisorsa.DataInizio.ToString("HH"), tempiRisorsa.DataInizio.ToString("mm"))).Replace("[ORA_FINE]", tempiRisorsa.DataFine.HasValue ? tempiRisorsa.DataFine.Value.ToString(@"HH\:mm") : "").Replace("[TOTALE_MOVIMENTO]", tempiRisorsa.DurataMovimento.ToString()), 14, FontAttributes.None, LayoutOptions.Start));
                        // The work type text is always added, right after the time line.
                        centralStack.Children.Add(new LabelDetail(tempiRisorsa.TipoLavoro_string, 14, FontAttributes.Bold, LayoutOptions.Start));
                        // The address line is added only when an Impianto is attached.
                        if (tempiRisorsa.Impianto != null)
                        {
                            // The search text includes the leading space, so the space goes along
                            // with the placeholder. An address A turns the fallback text into
                            // "Impianto:A".
                            centralStack.Children.Add(new LabelDetail(App.BL.Get_LabelText(this, "Tempi_ele_Impianti", "Impianto: [IMPIANTO_INDIRIZZO]").Replace(" [IMPIANTO_INDIRIZZO]", tempiRisorsa.Impianto.IndirizzoCompleto.ToString()), 14, FontAttributes.None, LayoutOptions.Start));
                        }

                    }
                };

                // The same placement as the repair cell, but column 0 has zero width here.
                tableViewItem.Children.Add(statusBoxView, 0, 1, 0, 2);
                tableViewItem.Children.Add(centralStack, 1, 0);



                var pi = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                };

                pi.Children.Add(tableViewItem);
                borderStateRow.Children.Add(pi);

                globalStackLayout.Children.Add(borderStateRow);


                // The central stack stays empty until the handler runs for a non-null
                // TempiRisorse.
                View = globalStackLayout;

            }
            catch { }
        }
    }

}
