/*
 * Builds a list cell for a nearby-installation item as one horizontal row: a stack with a distance
 * label, a detail stack and a thin divider on the left, and an image on the right. The distance
 * label uses an ordinary binding, while the detail stack is rebuilt in code each time the image's
 * binding context changes. The rebuild reads the cell's BindingContext as a
 * Lista_ImpiantiVicini_Item and picks one of two row layouts by the runtime type of its
 * Intervento. Every caption comes from App.BL, with an Italian fallback string.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ListaImpiantiVicini : ViewCell
    {
        public Color BackgroundColor { get; private set; }

        public Control_ListaImpiantiVicini()
        {
            // Captured by the BindingContextChanged closure and reassigned on every change, so it
            // always holds the item most recently bound to this cell.
            Lista_ImpiantiVicini_Item Item = null;

            // Target of all generated detail rows; the handler empties and refills it, and a left
            // padding of 10 indents the rows against the distance label.
            var centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // A 2-unit-high stack used as a divider; infoStack adds it last, so it sits under each
            // item's rows.
            var Linea = new StackLayout
            {
                BackgroundColor = Color.Black,
                HeightRequest = 2,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // The image inherits the cell's binding context once it is part of View, and its
            // BindingContextChanged event drives the detail rebuild below.
            var imgMaps = new Image() { HorizontalOptions = LayoutOptions.End, HeightRequest = 12 };
            try
            {
                // ClassIdProperty is the static Element.ClassIdProperty reached through the
                // CircleImage type, so this binds the image's ClassId to the item's Indirizzo.
                imgMaps.SetBinding(ImageCircle.Forms.Plugin.Abstractions.CircleImage.ClassIdProperty, "Indirizzo");
                // Rows are cleared first, so a recycled cell shows only the current item's rows.
                imgMaps.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();

                    var BindingContext = this.BindingContext;
                    // A direct cast: a context of any other type throws InvalidCastException
                    // inside the handler. A null context skips the block below, so the rows
                    // already in centralStack stay.
                    Item = (Lista_ImpiantiVicini_Item)BindingContext;

                    if (Item != null)
                    {
                        centralStack.Children.Clear();
                        // Maintenance-visit layout: two bold header lines (description at 20/14,
                        // visit type at 26/18), followed by eight captioned rows added whether or
                        // not their values are empty.
                        if (Item.Intervento is Lista_VisitaManutenzione_Item)
                        {
                            Lista_VisitaManutenzione_Item _Item = (Lista_VisitaManutenzione_Item)Item.Intervento;

                            centralStack.Children.Add(new ImageLabelDetail("", _Item.Impianto_Descrizione, 20, 14, FontAttributes.Bold, LayoutOptions.Start));
                            //Tipo
                            centralStack.Children.Add(new ImageLabelDetail("", _Item.Visita_Tipo_ToString, 26, 18, FontAttributes.Bold, LayoutOptions.Start));

                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCliente", "Cliente"), _Item.Cliente_NomeCompleto));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblTipoContratto", "Tipo Contratto"), _Item.Impianto_TipoContratto));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblProssimaVisitaManutenzione", "Prossima visita manutenzione programmata: "), _Item.DataProxVisitaManutenzioneDescrizione));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiroTraVisite", "Giorni Tra Visite:"), _Item.GiorniTraVisite));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblMatricola", "Matricola:"), _Item.Impianto_Matricola));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCodFabbricazione", "Cod Fabbr:"), _Item.Impianto_CodFabbr));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataProxVisitaSemetrale", "Data Prox Visita Sem:"), _Item.DataProxVisitaSemestraleDescrizione));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataUltimaVisitaManutenzione", "Data Ultima Visita Man:"), _Item.DataUltimaVisitaManutenzione));
                            // Ends the handler here, so the route-visit check below is never
                            // evaluated for this item.
                            return;
                        }

                        //GIRO ZENTENIA
                        if (Item.Intervento is BL.DataModel.Lista_VisitaManutenzione_Giro_Item)
                        {
                            // Empty defaults: with no scheduled year the header becomes the visit
                            // type followed by two trailing spaces.
                            string MeseCalendario = "";
                            string AnnoCalendario = "";

                            BL.DataModel.Lista_VisitaManutenzione_Giro_Item _Item = (BL.DataModel.Lista_VisitaManutenzione_Giro_Item)Item.Intervento;

                            centralStack.Children.Add(new ImageLabelDetail("", _Item.Impianto_Descrizione, 26, 18, FontAttributes.Bold, LayoutOptions.Start));

                            // A year above zero marks a scheduled next visit. The month must be
                            // 1–12 or the DateTime constructor throws ArgumentOutOfRangeException;
                            // month 3, for example, gives the current culture's full name for the
                            // third month.
                            if (_Item.annoProssimaVisita > 0)
                            {
                                // "MMMM" yields the full month name and "yyyy" the four-digit
                                // year, both formatted with the current culture.
                                MeseCalendario = new DateTime(_Item.annoProssimaVisita, _Item.meseProssimaVisita, 1).ToString("MMMM");
                                AnnoCalendario = new DateTime(_Item.annoProssimaVisita, _Item.meseProssimaVisita, 1).ToString("yyyy");
                            }

                            // Header text is type, month and year joined by single spaces.
                            centralStack.Children.Add(new ImageLabelDetail("", _Item.Visita_Tipo_ToString + " " + MeseCalendario + " " + AnnoCalendario, 26, 18, FontAttributes.Bold, LayoutOptions.Start));

                            if (_Item.Impianto_PresenzaDisabile == true)
                            {
                                // This row uses the string overload GetLabelText, keyed by the
                                // cell's ToString(), unlike the Get_LabelText(this, …) calls
                                // around it. It is centred rather than start-aligned.
                                centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText((this).ToString(), "lblPresenzaDisabile", "***PRESENZA DISABILE***"), 20, 14, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                            }

                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCliente", "Cliente"), _Item.Cliente_NomeCompleto, LineBreakMode.WordWrap));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblTipoContratto", "Tipo Contratto"), _Item.Impianto_TipoContratto, LineBreakMode.WordWrap));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblProssimaVisitaManutenzioneProgrammata", "Prossima visita manutenzione programmata:"), _Item.DataProxVisitaManutenzioneDescrizione, LineBreakMode.WordWrap));
                            // Optional rows like this one are skipped when the value is null or
                            // empty; the unconditional rows appear even with empty values.
                            if (!string.IsNullOrEmpty(_Item.GiorniTraVisite)) { centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiorniTraVisite", "Giorni Tra Visite:"), _Item.GiorniTraVisite)); }
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblMatricola", "Matricola:"), _Item.Impianto_Matricola));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCodFabbr", "Cod Fabbr:"), _Item.Impianto_CodFabbr));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiro", "Giro:"), _Item.DescrizioneGiroAutomatico));
                            if (!string.IsNullOrEmpty(_Item.NotePerChiamatista))
                            {
                                centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblNotePerChiamatista", "Note per chiamatista:"), _Item.NotePerChiamatista, LineBreakMode.WordWrap));
                            }
                            if (!string.IsNullOrEmpty(_Item.Impianto_PossessoreChiavi))
                            {
                                centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblPossessoreChiavi", "Chiavi presso"), _Item.Impianto_PossessoreChiavi, LineBreakMode.WordWrap));
                            }
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataProxVisitaSem", "Data Prox Visita Sem:"), _Item.DataProxVisitaSemestraleDescrizione, LineBreakMode.WordWrap));
                            centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataUltimaVisitaMan", "Data Ultima Visita Man:"), _Item.DataUltimaVisitaManutenzione, LineBreakMode.WordWrap));
                            if (!string.IsNullOrEmpty(_Item.NoteGiroAutomatico))
                            {
                                centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiroVisitaNoteImpiantoGiro", "Note impianto giro automatico:"), _Item.NoteGiroAutomatico, LineBreakMode.WordWrap));
                            }
                            if (!string.IsNullOrEmpty(_Item.PostIt))
                            {
                                // Trailing whitespace is trimmed from the note, and this overload
                                // also takes a flag and a transparent color.
                                centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblpostit", "postit:"), _Item.PostIt.TrimEnd(), true, LineBreakMode.WordWrap, Color.Transparent));
                            }
                            // The token is replaced with the count: PreventiviCount 3 turns the
                            // fallback into "Presenti preventivi n.3". The caption argument is
                            // empty, so only the value text is shown.
                            if (_Item.PreventiviCount > 0)
                            {
                                centralStack.Children.Add(new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lbl_Preventivicount", "Presenti preventivi n.[PREVENTIVI_NUMERO]").Replace("[PREVENTIVI_NUMERO]", _Item.PreventiviCount.ToString()), true));
                            }
                            if (_Item.OrdiniCount > 0)
                            {
                                centralStack.Children.Add(new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblOrdiniCount", "Presenti ordini n.[ORDINI_NUMERO]").Replace("[ORDINI_NUMERO]", _Item.OrdiniCount.ToString()), true));
                            }
                        }
                    }
                };
            }
            catch
            {

            }
            var DistanzaLabel = new Label
            {
                BackgroundColor = Color.FromHex("#fcff00"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                TextColor = Color.FromHex("#000000")
            };
            // The binding's format string renders Distanza with two decimals and a "km" suffix:
            // 1.5 becomes "1.50km  ", using the current culture's decimal separator.
            DistanzaLabel.SetBinding(Label.TextProperty, new Binding("Distanza", BindingMode.Default, null, null, "{0:0.00}km  "));
            var GiorniVisitaSemestrale = new Label { FontSize = 12, TextColor = Color.Gray };
            GiorniVisitaSemestrale.SetBinding(Label.TextProperty, "GiorniVisitaSemestrale");
            var GiorniTraVisite = new Label { FontSize = 12, TextColor = Color.Gray };
            GiorniTraVisite.SetBinding(Label.TextProperty, "GiorniTraVisite");
            // Horizontal row that holds only the distance label.
            var infodistanza = new StackLayout() { Orientation = StackOrientation.Horizontal };

            infodistanza.Children.Add(DistanzaLabel);

            // Children are added in order: distance row, detail rows, divider.
            var infoStack = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            infoStack.Children.Add(infodistanza);
            infoStack.Children.Add(centralStack);
            infoStack.Children.Add(Linea);

            // set the View
            this.View = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children = {
                    infoStack,
                    imgMaps
                }
            };
        }



    }
}
