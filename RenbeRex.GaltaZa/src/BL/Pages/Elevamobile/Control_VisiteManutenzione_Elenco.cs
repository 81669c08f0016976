/*
 * Builds a list cell that shows one maintenance visit: a colored left stripe and a status icon for
 * the visit's state, next to a stack of text rows with the plant, client, contract and visit
 * dates. The constructor only assembles an empty layout tree. All content is created in a
 * BindingContextChanged handler. That handler reads the cell's binding context as a visit item,
 * clears the previous rows and builds them again, so a reused cell shows only its current item.
 * Captions come from App.BL.Get_LabelText with built-in default texts. Two next-visit description
 * fields on the item are written back while the cell renders.
 */
using System;

using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public class Control_VisiteManutenzione_Elenco : ViewCell
    {

        /// <summary>
        /// Assigned only inside the binding handler, to AppStyle.List_Item_BG_Color, and only once
        /// a non-null item is bound; the setter is private.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        public Control_VisiteManutenzione_Elenco()
        {
            // Outermost container. Its 2-unit bottom padding lets the grey #ececec background show
            // as a thin separator between consecutive cells.
            StackLayout backgroundStack = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };
            
            // The 5-unit left padding leaves a strip of this layout's own background visible
            // beside the grid. The handler sets that background from the visit state, which makes
            // the colored state stripe.
            var borderStateRow = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };

            // Both rows use Auto, so each is sized by its content. Column 0 is a fixed 50 units
            // for the status icon, and column 1, the only star column, takes all the remaining
            // width.
            Grid rigaDettaglio = new Grid
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                    {
                        new RowDefinition { Height= new GridLength(70, GridUnitType.Auto) },
                        new RowDefinition { Height= new GridLength(30, GridUnitType.Auto) }
                    },
                ColumnDefinitions =
                    {
                        new ColumnDefinition { Width= new GridLength(50) },
                        new ColumnDefinition { Width= new GridLength(2, GridUnitType.Star)}
                    }              
            };

            // Replaces the border color set in the initializer above, so the grid is drawn in the
            // list item background.
            rigaDettaglio.BackgroundColor = AppStyle.List_Item_BG_Color;
            StackLayout statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5)               
            };            

            // Captured by the handler closure and reassigned on every binding change; it is not
            // read outside the handler.
            BL.DataModel.Lista_VisitaManutenzione_Item visitaItem = null;

            StackLayout centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // Guards only the construction of the layout. The handler body runs later, when the
            // context changes, so it runs outside this try.
            try
            {
                #region STATI
                statusBoxView.SetBinding(Element.ClassIdProperty, "Chiamata_Stato");

                // Fires when the box inherits a new context from the cell. The handler reads the
                // cell's own BindingContext, not the sender's.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();
                    var visitaItem2 = BindingContext;
                    // A null context leaves visitaItem null, so the cell stays blank after the
                    // clears below. A context of any other type makes this cast throw.
                    visitaItem = (RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Item)visitaItem2;
                    statusBoxView.BackgroundColor = Color.Transparent;
                    // Clearing both stacks first stops rows from piling up when the cell is reused
                    // for another item.
                    statusBoxView.Children.Clear();
                    centralStack.Children.Clear();

                    string img = "";

                    if (visitaItem != null)
                    {
                        // Picks the base icon and stripe color from the visit state. Any state
                        // other than the three listed gets the proposed icon and the to-accept
                        // color.
                        switch (visitaItem.Stato)
                        {
                            case BL.DataModel.EnStatoVisitaManutenzione.Chiuso:
                                {
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateChiuse_Color;
                                    img = "ico_stato_visita_chiusa.png";
                                    break;
                                }
                            case BL.DataModel.EnStatoVisitaManutenzione.InEsecuzione:
                                {
                                    borderStateRow.BackgroundColor = AppStyle.Stato_InEsecuzione_Color;
                                    img = "ico_stato_visita_inesecuzione.png";
                                    break;
                                }
                            case BL.DataModel.EnStatoVisitaManutenzione.Sospeso:
                                {
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
                                    img = "ico_stato_visita_sospesa.png";
                                    break;
                                }
                            default:
                                {
                                    img = "ico_stato_visita_proposta.png";
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
                                    break;
                                }
                        }


                        // For an open visit, the resource state overrides the base look. For
                        // example, a visit InEsecuzione with StatoVisitaRisorsa Sospeso ends with
                        // the suspended icon and color, and a resource state of Chiuso gives the
                        // closed-participation icon with the to-accept color. Closed visits keep
                        // their base look.
                        if (visitaItem.Stato == BL.DataModel.EnStatoVisitaManutenzione.InEsecuzione ||
                            visitaItem.Stato == BL.DataModel.EnStatoVisitaManutenzione.Sospeso)
                        {
                            if (visitaItem.StatoVisitaRisorsa == BL.DataModel.EnStatoVisitaManutenzioneRisorsa.Chiuso)
                            {
                                img = "ico_stato_visita_chiusa_partecipazione.png";
                                borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
                            }
                            if (visitaItem.StatoVisitaRisorsa == BL.DataModel.EnStatoVisitaManutenzioneRisorsa.Sospeso)
                            {
                                img = "ico_stato_visita_sospesa.png";
                                borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
                            }
                        }

                        // The icon is created with empty text and placed in the status box, which
                        // is empty again after each rebinding.
                        statusBoxView.Children.Add(new ImageLabelDetail(img, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));


                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        #endregion


                        // The headline shows the resource-specific state description whenever that
                        // state is not Empty; otherwise it shows the visit's own state
                        // description.
                        if (visitaItem.StatoVisitaRisorsa != BL.DataModel.EnStatoVisitaManutenzioneRisorsa.Empty)
                        {
                            centralStack.Children.Add(new ImageLabelDetail("", visitaItem.StatoVisitaManutenzioneRisorsa_description, 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        }
                        else
                        {
                            centralStack.Children.Add(new ImageLabelDetail("", visitaItem.StatoVisitaManutenzione_description, 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        }
                        centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Impianto_Descrizione, 20, 14, FontAttributes.Bold, LayoutOptions.Start));
                        centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Visita_Tipo_ToString, 26, 18, FontAttributes.Bold, LayoutOptions.Start));

                        if (visitaItem.Visita_Data.HasValue)
                        {
                            // The localized template's [DATAVISITA] placeholder is replaced by the
                            // date in day/month/year form with slashes. The row is skipped when
                            // the visit has no date.
                            centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblDataVisita", "Data visita: [DATAVISITA]").Replace("[DATAVISITA]", visitaItem.Visita_Data.Value.ToString("dd/MM/yyyy")), 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        }

                        if (!string.IsNullOrEmpty(visitaItem.NoteSospensione))
                        {
                            // Suspension notes use the highlighted row style,
                            // AppStyle.RigaEvidenziata with black text, and appear only when the
                            // notes are non-empty.
                            centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblNoteSospensione", "Note sospensione: [NOTESOSPENSIONE]").Replace("[NOTESOSPENSIONE]", visitaItem.NoteSospensione), 26, 18, FontAttributes.None, Color.Black, AppStyle.RigaEvidenziata, LayoutOptions.Start));
                        }

                        // The warning row is added only when the flag compares equal to true.
                        if (visitaItem.Impianto_PresenzaDisabile == true)
                        {
                            centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "LblPresenzaDisabile", "***PRESENZA DISABILE***"), 26, 15, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        }


                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCliente", "Cliente"), visitaItem.Cliente_NomeCompleto));
                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblTipoContratto", "Tipo Contratto"), visitaItem.Impianto_TipoContratto));

                        if (visitaItem.DataProxVisitaManutenzione != null)
                        {
                            // Writes the formatted date into the item itself. When the date is
                            // null the description keeps whatever value it already had, and the
                            // next row shows that value.
                            visitaItem.DataProxVisitaManutenzioneDescrizione = ((DateTime)visitaItem.DataProxVisitaManutenzione).ToString("dd-MM-yyyy");
                        }
                       
                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblProssimaVisitaManutenzioneProgrammata", "Prossima visita manutenzione programmata:"), visitaItem.DataProxVisitaManutenzioneDescrizione));
                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiorniTraVisite", "Giorni Tra Visite:"), visitaItem.GiorniTraVisite));

                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lablMatricola", "Matricola"), visitaItem.Impianto_Matricola));
                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCodFabbr", "Cod Fabbr:"), visitaItem.Impianto_CodFabbr));
                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "LblGiro", "Giro:"), visitaItem.DescrizioneGiroAutomatico));

                        // This fills in the description shown just below. It uses dashes, unlike
                        // the slashes of the visit date.
                        if (visitaItem.DataProxVisitaSemestrale != null)
                        {
                            visitaItem.DataProxVisitaSemestraleDescrizione = ((DateTime)visitaItem.DataProxVisitaSemestrale).ToString("dd-MM-yyyy");
                        }

                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataProxVisitaSem", "Data Prox Visita Sem:"), visitaItem.DataProxVisitaSemestraleDescrizione));
                        centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataUltimaVisitaMan", "Data Ultima Visita Man:"), visitaItem.DataUltimaVisitaManutenzione));
                    }
                };

                // Spans column 0 over both rows (left 0, right 1, top 0, bottom 2), so the icon is
                // centered against the cell's full height.
                rigaDettaglio.Children.Add(statusBoxView, 0, 1, 0, 2);
                // Placed in column 1, row 0; the second row of this column stays empty.
                rigaDettaglio.Children.Add(centralStack, 1, 0);

                StackLayout stack = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    Children =
                    {
                        rigaDettaglio
                    }
                };

                // The stripe layout wraps the grid, so only its 5-unit left padding shows the
                // state color.
                borderStateRow.Children.Add(stack);
                
                backgroundStack.Children.Add(borderStateRow);

                // Set only after the whole tree is assembled; the handler later changes only the
                // children of the status box and the central stack.
                View = backgroundStack;
            }
            catch
            {

            }
        }
    }
}
