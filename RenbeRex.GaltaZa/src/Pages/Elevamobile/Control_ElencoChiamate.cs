/*
 * Builds a list cell for a Lista_Chiamate_Item that shows its state as a coloured strip and an
 * icon beside a column of text rows. The layout is created once in the constructor: a grey outer
 * stack, then borderStateRow, whose 5-unit left padding lets its background show as the state
 * strip, then a two-column grid with the status icon in a fixed 50-unit column and the text stack
 * in the star column. All content is rebuilt in the status box's BindingContextChanged handler. It
 * picks the icon and strip colour from Stato and StatoPerRisorsa, then appends text rows, adding
 * the optional ones only when their value is non-empty.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoChiamate : ViewCell
    {
        /// <summary>
        /// Set to the list item background colour only once an item is bound.
        /// </summary>
        public Xamarin.Forms.Color BackgroundColor { get; private set; }

        public Control_ElencoChiamate()
        {
            // Captured by the binding handler and reassigned on each binding change.
            BL.DataModel.Lista_Chiamate_Item Item = null;

            StackLayout stackContent = null;
            StackLayout centralStack = null;

            StackLayout statusBoxView = null;


            StackLayout BaseStackLayout = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };
            {
                // Its background is set for each item from the state. The 5-unit left padding
                // leaves that colour visible as a strip to the left of the grid.
                var borderStateRow = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(5, 0, 0, 0),
                };


                // Both rows are Auto, so the 70 and 30 passed to GridLength are ignored and each
                // row takes its content's height. Column 0 is a fixed 50 units for the state icon,
                // and column 1 takes the remaining width.
                var Border = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 1,
                    Padding = new Thickness(0, 1, 1, 1),
                    BackgroundColor = AppStyle.Chiamate_BorderColor,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions =
                        {
                            new RowDefinition { Height = new GridLength(70, GridUnitType.Auto)},
                            new RowDefinition { Height = new GridLength(30, GridUnitType.Auto) }
                        },


                    ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = new GridLength (50, GridUnitType.Absolute) },     //stato chiamata - colonna fissa a 50
                            new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) }   //contenuto chiamata
                        },

                };

                // Replaces the border colour set in the initializer, so the 1-unit padding and
                // spacing gaps are painted in the list background colour.
                Border.BackgroundColor = AppStyle.List_Item_BG_Color;

                // A padding of 5 inside the 50-unit column leaves 40 units of width for the icon.
                statusBoxView = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = 5
                };



                centralStack = new StackLayout()
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                };

                stackContent = new StackLayout()
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                };



                #region Binding (inserimento pallino)

                try
                {
                    // ClassId follows the bound item's Chiamata_Stato, the same value shown in the
                    // first text row.
                    statusBoxView.SetBinding(VisualElement.ClassIdProperty, "Chiamata_Stato");
                    // Every row below is built here when the binding context arrives. A null
                    // context adds nothing; the old rows are cleared and the transparent background is applied.
                    statusBoxView.BindingContextChanged += new EventHandler((sender, e) =>
                    {
                        // Calls the cell's own OnBindingContextChanged before reading
                        // BindingContext. The cast requires the context to be a
                        // Lista_Chiamate_Item or null.
                        OnBindingContextChanged();
                        var oItem = BindingContext;
                        Item = ((BL.DataModel.Lista_Chiamate_Item)oItem);
                        statusBoxView.BackgroundColor = Color.Transparent;
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        string image = "";
                        if (Item != null)
                        {
                            // Each listed state sets both the strip colour and the icon file. Any
                            // other state gets the default colour and keeps an empty icon name.
                            switch (Item.Stato)
                            {
                                case EnStatoChiamata.Chiusa:
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateChiuse_Color;
                                    image = "ico_stato_chiamata_chiusa.png";
                                    break;
                                case EnStatoChiamata.Accettata:
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateAccettate_Color;
                                    image = "ico_stato_chiamata_accettata.png";
                                    break;
                                case EnStatoChiamata.InEsecuzione:
                                    borderStateRow.BackgroundColor = AppStyle.Stato_InEsecuzione_Color;
                                    image = "ico_stato_chiamata_inesecuzione.png";
                                    break;
                                case EnStatoChiamata.Sospesa:
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
                                    image = "ico_stato_chiamata_sospesa.png";
                                    break;

                                case EnStatoChiamata.Aperta:
                                    image = "ico_stato_chiamata_non_assegnata.png";
                                    borderStateRow.BackgroundColor = AppStyle.Stato_NonAncoraAccettataDaAlcunTecnico_Color;
                                    break;
                                case EnStatoChiamata.Proposta:
                                    image = "ico_stato_chiamata_proposta.png";
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
                                    break;
                                case EnStatoChiamata.Restituita:
                                    image = "ico_stato_chiamata_restituita.png";
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateRestituite_Color;
                                    break;
                                default:
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDefault_Color;
                                    break;
                            }

                            // For Proposta, Restituita, Accettata, InEsecuzione and Sospesa, a
                            // StatoPerRisorsa of Partecipazione_Chiusa overrides the switch
                            // result. Example: an Accettata item with Partecipazione_Chiusa shows
                            // the closed-participation icon and the Proposta colour instead of the
                            // accepted ones. Chiusa and Aperta always keep the switch values.
                            if (Item.Stato == EnStatoChiamata.Proposta || Item.Stato == EnStatoChiamata.Restituita ||
                                Item.Stato == EnStatoChiamata.Accettata || Item.Stato == EnStatoChiamata.InEsecuzione ||
                                Item.Stato == EnStatoChiamata.Sospesa)
                            {
                                if (Item.StatoPerRisorsa == EnStatoChiamataRisorsa.Partecipazione_Chiusa)
                                {
                                    image = "ico_stato_chiamata_chiusa_partecipazione.png";
                                    borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
                                }
                            }

                            // The icon name goes in the first argument and the text is empty, so
                            // the status column shows only the image.
                            statusBoxView.Children.Add(new ImageLabelDetail(image, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

                            this.BackgroundColor = AppStyle.List_Item_BG_Color;
                            // First text row, larger and bold; every later row is appended below
                            // it in the order the code adds it.
                            centralStack.Children.Add(new ImageLabelDetail("", Item.Chiamata_Stato, 26, 18, FontAttributes.Bold, LayoutOptions.Start));

                            // At most one of the two state-specific notes appears: the rejection
                            // note for Restituita or the suspension note for Sospesa.
                            if(Item.Stato == EnStatoChiamata.Restituita)
                            {
                                // The rejection note is added when Chiamata_RisorsaAssegnata is
                                // non-empty, whatever Chiamata_NoteRifiuto itself holds.
                                if (!string.IsNullOrEmpty(Item.Chiamata_RisorsaAssegnata))
                                {
                                    centralStack.Children.Add(new ImageLabelDetail("", Item.Chiamata_NoteRifiuto, 20, 14, FontAttributes.Bold, LayoutOptions.Start));
                                }
                            }
                            else if (Item.Stato == EnStatoChiamata.Sospesa)
                            {
                                if (!string.IsNullOrEmpty(Item.NoteSospensione))
                                {
                                    // The label text and the suspension note are joined into one
                                    // string, passed as the value with an empty label argument.
                                    centralStack.Children.Add(new LabelValue_List(
                                        
                                        null, "", MasterDetail.App.BL.Get_LabelText(this, "lblNote_Sospensione", "Note sospensione: ") + Item.NoteSospensione, true));
                                }
                            }




                            // The description, motivation and opening-date rows are added every
                            // time, even when their text is empty. The disability line, when
                            // present, sits between the description and the motivation.
                            centralStack.Children.Add(new ImageLabelDetail("", Item.Impianto_Descrizione, 20, 14, FontAttributes.Bold, LayoutOptions.Start));
                            if(Item.Impianto_PresenzaDisabile)
                                centralStack.Children.Add(new ImageLabelDetail("", MasterDetail.App.BL.GetLabelText(this.ToString(), "lblPresenzaDisabile", "*** PRESENZA DISABILE"), 20, 14, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        
                            centralStack.Children.Add(new ImageLabelDetail("", Item.Chiamata_Motivazione, 20, 14, FontAttributes.None, LayoutOptions.Start));
                            centralStack.Children.Add(new ImageLabelDetail("", Item.Chiamata_DescrizioneDataApertura, 20, 14, FontAttributes.None, LayoutOptions.Start));

                            // From here on, each labelled row is added only when its value is
                            // neither null nor empty, so missing fields leave no blank rows. The
                            // order of the rows is fixed by the code.
                            if (!string.IsNullOrEmpty(Item.Cliente_NomeCompleto))
                            {
                                centralStack.Children.Add(new LabelValue_List(
                                    null, MasterDetail.App.BL.Get_LabelText(this, "lblCliente", "Cliente"), Item.Cliente_NomeCompleto));
                            }

                            if (!string.IsNullOrEmpty(Item.Impianto_TipoContratto))
                            {
                                centralStack.Children.Add(new LabelValue_List(
                                    null, MasterDetail.App.BL.Get_LabelText(this, "LblTipoContratto", "Tipo contratto"), Item.Impianto_TipoContratto));
                            }

                            if (!string.IsNullOrEmpty(Item.Impianto_Matricola))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                                    MasterDetail.App.BL.Get_LabelText(this, "LblMatricola", "Matricola"), Item.Impianto_Matricola));
                            }
                            if (!string.IsNullOrEmpty(Item.Impianto_CodFabbr))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                                    MasterDetail.App.BL.Get_LabelText(this, "LblCodFabbr", "Cod. fabbr."), Item.Impianto_CodFabbr));
                            }
                        
                        
                            if (!string.IsNullOrEmpty(Item.Chiamata_DataProxVisitaManutenzioneDescrizione))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                                    MasterDetail.App.BL.Get_LabelText(this, "LblProxVisManut", "Prossima visita manutenzione"), Item.Chiamata_DataProxVisitaManutenzioneDescrizione));
                            }

                            if (!string.IsNullOrEmpty(Item.Chiamata_RisorsaPerManutenzione))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                        MasterDetail.App.BL.Get_LabelText(this, "LblRisorsaPerManut", "Risorsa per manutenzione"), Item.Chiamata_RisorsaPerManutenzione));
                            }

                            if (!string.IsNullOrEmpty(Item.Chiamata_GiorniTraVisite))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                                    MasterDetail.App.BL.Get_LabelText(this, "LblGiorniTraVisite", "Giorni tra visite"), Item.Chiamata_GiorniTraVisite));
                            }

                            if (!string.IsNullOrEmpty(Item.Chiamata_NoteGiro))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                        MasterDetail.App.BL.Get_LabelText(this, "LblNoteGiro", "Note Giro"), Item.Chiamata_NoteGiro));
                            }

                            if (!string.IsNullOrEmpty(Item.Chiamata_DataProxVisitaSemestrale))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                        MasterDetail.App.BL.Get_LabelText(this, "LblProxVisSemetrale", "Data prossima visita semestrale"), Item.Chiamata_DataProxVisitaSemestrale));
                            }

                            if (!string.IsNullOrEmpty(Item.Ente_Descrizione))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                        MasterDetail.App.BL.Get_LabelText(this, "LblEnte", "Ente"), Item.Ente_Descrizione));
                            }

                            if (!string.IsNullOrEmpty(Item.DataProxVisitaIspettiva_Descrizione))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                        MasterDetail.App.BL.Get_LabelText(this, "LblProxVisitaIspettiva", "Prossima visita Ispettiva"), Item.DataProxVisitaIspettiva_Descrizione));
                            }

                            if (!string.IsNullOrEmpty(Item.Chiamata_DataUltimaVisitaManutenzione))
                            {
                                centralStack.Children.Add(new LabelValue_List("",
                                    MasterDetail.App.BL.Get_LabelText(this, "LblUltimaVisitaManutenzione", "Ultima visita manutenzione"), Item.Chiamata_DataUltimaVisitaManutenzione));
                            }

                            // Item.PostIt must not be null. Each entry adds its own row, with the
                            // same PostIt label and the entry's FullText as value.
                            if(Item.PostIt.Count >0)
                            { 
                                foreach (var postIt in Item.PostIt)
                                {
                                    centralStack.Children.Add(
                                        new LabelValue_List("",
                                        MasterDetail.App.BL.Get_LabelText(this, "LblPostIt", "PostIt"), postIt.FullText, true));
                                }
                            }
               
                        }
                    });
                    // Children.Add with left 0, right 1, top 0 and bottom 2 puts the status box in
                    // column 0, spanning both rows. centralStack goes to column 1, row 0, which
                    // leaves column 1 of row 1 empty.
                    Border.Children.Add(statusBoxView, 0, 1, 0, 2);
                    Border.Children.Add(centralStack, 1, 0);

                    var StackAcapo = new StackLayout()
                    {
                        Spacing = 0,
                        Padding = new Thickness(0, 0, 0, 0)
                    };
                    StackAcapo.Children.Add(Border);

                    borderStateRow.Children.Add(StackAcapo);


                    BaseStackLayout.Children.Add(borderStateRow);
                    // The view is assigned once the tree is complete; the handler attached above
                    // fills it only when a context is bound later.
                    this.View = BaseStackLayout;
                }
                catch
                {
                }
                #endregion
            }
        }
    }
}
