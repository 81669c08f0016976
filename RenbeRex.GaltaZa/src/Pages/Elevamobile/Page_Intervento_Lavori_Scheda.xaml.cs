/*
 * Shows a modal form for adding, editing or deleting one work entry linked to an intervention (a
 * call, a maintenance visit, a repair or an inspection visit), with the kind chosen by an
 * EnTipo_InterventiLavori value. The constructor casts the intervention object to the detail type
 * that the kind implies and takes its company code. OnInit then builds the search box and notes
 * box, fills them from any existing entry, and sets the title and subtitle; pageModalBase must
 * already be assigned by then, because a subtitle is written to it whenever an intervention detail
 * is set. Picking a search result rebuilds the bottom menu through OnLoad. The menu's Nuovo, Salva
 * and Elimina items send the current choice through App.BL.Client.client_Interventi and close the
 * modal. Text holding $, * or ? sends saving to a substitution popup instead, and the text that
 * popup returns replaces the selection's text.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Lavoro = RenbeRex.GaltaZa.BL.DataModel.Lavoro;
using Lavoro_Componenti = RenbeRex.GaltaZa.BL.DataModel.Lavoro_Componenti;
using Lavoro_Prescritto = RenbeRex.GaltaZa.BL.DataModel.Lavoro_Prescritto;
using FamigliaLavoro = RenbeRex.GaltaZa.BL.DataModel.FamigliaLavoro;


namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Intervento_Lavori_Scheda : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        #region Property

        /// <summary>
        /// Rebuilt from scratch on every GetControlMenuItems call, so it only reflects the page
        /// state at the last menu rebuild.
        /// </summary>
        List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> listaMenuItem;
        TextBoxSearch TxtLavoro;
        Control.TextBox TxtNote;
        /// <summary>
        /// True only when the constructor got neither a lavoro nor a component. It decides whether
        /// the menu offers Nuovo or Salva plus Elimina.
        /// </summary>
        bool isNew;
        /// <summary>
        /// Company code copied from the intervention detail and passed to the server search in
        /// TxtLavoro_binding. It stays null for kinds the constructor's switch does not handle.
        /// </summary>
        public string ditta { get; set; }

        EnTipo_InterventiLavori TipoIntervento { get; set; }

        public ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaDetail { get; set; }
        public RiparazioneDetail riparazioneDetail { get; set; }
        public VisitaIspettivaDetail VisitaIspettivaDetail { get; set; }
        /// <summary>
        /// Existing entry being edited. Its LvDatL and LvNRig are the keys that Salva and Elimina
        /// send to the server.
        /// </summary>
        public Lavoro lavoroDetail { get; set; }
        /// <summary>
        /// Assigned by the constructor only for the Riparazioni kind. It is keyed by Sequenza, with
        /// a null date sent in place of LvDatL.
        /// </summary>
        public Lavoro_Componenti LavoroComponenti { get; set; }
        public Lavoro_Prescritto LavoroPrescritto { get; set; }


        LabelValue_Detail lblLavoro { get; set; }

        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Popup opened by ApriPaginaSostituzioni; each call overwrites it with the newly returned
        /// modal.
        /// </summary>
        public ModalPage pageModalSostituzioni { get; set; }

        #endregion

        #region Init

        /// <summary>
        /// intervento must be the detail type that matches tipo, or the cast throws
        /// InvalidCastException. For example, tipo LavoriEseguiti_Riparazioni with lavoro null and
        /// a non-null lavoroComponente leaves isNew false, so the page edits that component.
        /// </summary>
        public Page_Intervento_Lavori_Scheda(EnTipo_InterventiLavori tipo, object intervento, Lavoro lavoro, Lavoro_Componenti lavoroComponente)
        {
            this.InitializeComponent();

            TipoIntervento = tipo;

            // Exactly one detail field is filled per kind. The server calls later pass all four,
            // leaving the other three null.
            switch (tipo)
            {
                case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                    chiamataDetail = (ChiamataDetail)intervento;
                    ditta = chiamataDetail.CompanyCode;

                    break;

                case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                    visitaDetail = (VisitaManutenzioneDetail)intervento;
                    ditta = visitaDetail.CompanyCode;
                    break;
                case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                    riparazioneDetail = (RiparazioneDetail)intervento;
                    ditta = riparazioneDetail.CompanyCode;
                    LavoroComponenti = lavoroComponente;
                    break;

                case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                    VisitaIspettivaDetail = (VisitaIspettivaDetail)intervento;
                    ditta = VisitaIspettivaDetail.CompanyCode;
                    break;

                default:
                    break;
            }
            // Stored for every kind, so a non-null lavoro marks edit mode even for kinds that
            // ignore lavoroComponente.
            lavoroDetail = lavoro;
            if (lavoroDetail == null && lavoroComponente == null)
            {
                isNew = true;
            }

        }

        public void OnInit()
        {

            // Sets the title and the search page name per kind. Repairs share the executed-work
            // labels and search page with calls and maintenance visits.
            switch (TipoIntervento)
            {
                case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                    this.Title = App.BL.Get_LabelText(this, "Title_Chiamate_LavoriEseguiti", "AGGIUNTA LAVORO ESEGUITO");
                    TxtLavoro = new TextBoxSearch(false,
                        App.BL.Get_LabelText(this, "Txt_chiamata_lavoro_eseguito", "Lavoro"), "", "SearchPage_ricercaLavori", "Selezionare lavoro eseguito");
                    break;
                case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                    this.Title = App.BL.Get_LabelText(this, "Title_Chiamate_LavoriSuggeriti", "AGGIUNTA LAVORO SUGGERITO");
                    TxtLavoro = new TextBoxSearch(false,
                        App.BL.Get_LabelText(this, "Txt_chiamata_lavoro_suggerito", "Lavoro"), "", "SearchPage_ricercaLavoriSuggeriti", "Selezionare lavoro suggerito");
                    break;

                case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                    this.Title = App.BL.Get_LabelText(this, "Title_VisiteIspettive_LavoriPrescritti", "AGGIUNTA LAVORO PRESCRITTO");
                    TxtLavoro = new TextBoxSearch(false,
                        App.BL.Get_LabelText(this, "Txt_VisiteIspettive_LavoriPrescritti", "Lavoro"), "", "SearchPage_ricercaLavoriPrescritti", "Selezionare lavoro prescritto");
                    break;

                default:
                    break;
            }

            // Each subtitle lookup uses its own placeholder as the default text, then substitutes
            // the site's full address. If a localized label lacks the placeholder, the label is
            // shown unchanged.
            if (chiamataDetail != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_chiamata", "{chiamata.Impianto.IndirizzoCompleto}")
                                                           .Replace("{chiamata.Impianto.IndirizzoCompleto}", chiamataDetail.Impianto.IndirizzoCompleto);
            }
            if (visitaDetail != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_visitaManutenzione", "{visita.Impianto.IndirizzoCompleto}")
                                                           .Replace("{visita.Impianto.IndirizzoCompleto}", visitaDetail.Impianto.IndirizzoCompleto);
            }
            if (riparazioneDetail != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Riparazione", "{riparazioneDetail.Impianto.IndirizzoCompleto}")
                                                           .Replace("{riparazioneDetail.Impianto.IndirizzoCompleto}", riparazioneDetail.Impianto.IndirizzoCompleto);
            }

            if (VisitaIspettivaDetail != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitleVisitaIspettiva", "{VisitaIspettivaDetail.Impianto.IndirizzoCompleto}")
                                                           .Replace("{VisitaIspettivaDetail.Impianto.IndirizzoCompleto}", VisitaIspettivaDetail.Impianto.IndirizzoCompleto);
            }

            // binding supplies the result list for the typed text, and selectedItem reacts to a
            // pick. Both must be attached before the box is shown.
            TxtLavoro.binding += TxtLavoro_binding;
            TxtLavoro.selectedItem += TxtLavoro_selectedItem;

            // Both label lookups use the key TxtNote, with the defaults "Note" and an empty
            // string.
            TxtNote = new Control.TextBox(App.BL.Get_LabelText(this, "TxtNote", "Note"), "", App.BL.Get_LabelText(this, "TxtNote", ""), Color.Gray);

            // Prefills an existing entry. Source is the entry's Famiglia object, which Salva later
            // casts to FamigliaLavoro, and Value is left unset.
            if (lavoroDetail != null)
            {
                TxtLavoro.Text = lavoroDetail.DescrizioneSinteticaConSostituzioni;
                TxtLavoro.SelectedValue = new PageSearch_ListItem()
                {
                    Source = lavoroDetail.Famiglia
                    ,
                    Text = lavoroDetail.DescrizioneSinteticaConSostituzioni
                };
                TxtNote.Text = lavoroDetail.Note;
            }
            if (LavoroComponenti != null)
            {
                TxtLavoro.Text = LavoroComponenti.DescrizioneSintetica;
                // For components, Source holds FamigliaComponente and Value holds the component
                // code, which Salva sends as they are; after a new pick Source is a FamigliaLavoro
                // and Salva sends its CodeFamiglia and Code.
                TxtLavoro.SelectedValue = new PageSearch_ListItem()
                {
                    Source = LavoroComponenti.FamigliaComponente
                                           ,
                    Value = LavoroComponenti.CodiceComponente
                                      ,
                    Text = LavoroComponenti.DescrizioneSintetica
                };
                TxtNote.Text = LavoroComponenti.Note;
            }

            // For a prescribed entry, the box shows the summary with substitutions, while the
            // selection's Text holds the family description, and Value holds the family code.
            if (LavoroPrescritto != null)
            {
                TxtLavoro.Text = LavoroPrescritto.DescrizioneSinteticaConSostituzioni;
                TxtLavoro.SelectedValue = new PageSearch_ListItem()
                {
                    Source = LavoroPrescritto.Famiglia
                    ,
                    Value = LavoroPrescritto.Famiglia.Code
                                      ,
                    Text = LavoroPrescritto.Famiglia.Descrizione
                };
                TxtNote.Text = LavoroPrescritto.Note;
            }
            // Added only after prefilling, so both controls appear with their starting values, the
            // search box above the notes.
            ContentInput.Children.Add(TxtLavoro);
            ContentInput.Children.Add(TxtNote);

            // Attached last, after the control is in the layout. The handler opens the
            // substitution popup as the search closes.
            TxtLavoro.itemSelectedClose += TxtLavoro_itemSelectedClose;
        }

        /// <summary>
        /// Copies the picked text into the box, sets Loading false when that text holds placeholder
        /// characters and true otherwise, then rebuilds the menu so the Sostituzione item's Enabled
        /// state follows the new text.
        /// </summary>
        private void TxtLavoro_selectedItem(PageSearch_ListItem item, object source)
        {
            TxtLavoro.Text = item.Text;

            if (IsSostituzioni)
            {
                TxtLavoro.Loading = false;
            }
            else
            {
                TxtLavoro.Loading = true;
            }
            OnLoad();
        }

        /// <summary>
        /// When the search closes on an item whose text holds $, * or ?, this opens the
        /// substitution popup straight away. For other items it does nothing.
        /// </summary>
        private void TxtLavoro_itemSelectedClose(PageSearch_ListItem item, object source)
        {
            if (IsSostituzioni)
            {
                TxtLavoro.Loading = false;
                ApriPaginaSostituzioni();
            }
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
        }

        /// <summary>
        /// Queries the server with the company code, an empty second argument, the typed text and
        /// the page kind. For example, CodeFamiglia "A", Code "12" and Descrizione "Pulizia" give
        /// Value "A_12" and Text "Pulizia (A-12) ", including the trailing space.
        /// </summary>
        private List<PageSearch_ListItem> TxtLavoro_binding(string text)
        {
            List<FamigliaLavoro> lst =
                App.BL.Client.client_Interventi.Get_Elenco_LavoriEseguiti(ditta, "", text, TipoIntervento);

            List<PageSearch_ListItem> lstout = new List<PageSearch_ListItem>();
            foreach (FamigliaLavoro l in lst)
            {
                lstout.Add(new PageSearch_ListItem()
                {
                    Source = l
                    ,
                    Value = l.CodeFamiglia + "_" + l.Code
                    ,
                    Text = l.Descrizione
                                     + " (" + l.CodeFamiglia + "-" + l.Code + ") "
                });
            }
            return lstout;
        }

        /// <summary>
        /// Builds a fresh menu on each call. The tap handler reads the page fields at tap time, not
        /// at build time.
        /// </summary>
        public void LoadControlMenu()
        {
            var menu = new Chiamata_ControlMenu(GetControlMenuItems());
            menu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                // Operazione is cast back to EnOperazioniLavoroEseguito to pick the action.
                switch ((EnOperazioniLavoroEseguito)e.Item.Operazione)
                {
                    case EnOperazioniLavoroEseguito.Nuovo:
                        // While the text holds placeholders, Nuovo only opens the popup. Its close
                        // handler updates the text and rebuilds the menu, so adding takes another
                        // tap.
                        if (IsSostituzioni)
                        {
                            ApriPaginaSostituzioni();
                        }
                        else
                        {
                            if (TxtLavoro.SelectedValue != null)
                            {
                                // Source is cast to FamigliaLavoro, which is what
                                // TxtLavoro_binding puts in each item. The item's Text, with its
                                // codes in parentheses, is sent as the description.
                                var lavoro = (FamigliaLavoro)TxtLavoro.SelectedValue.Source;
                                App.BL.Client.client_Interventi.Lavori_Aggiungi(chiamataDetail, visitaDetail
                                                                              , lavoro.CodeFamiglia, lavoro.Code
                                                                              , TxtLavoro.SelectedValue.Text
                                                                              , TxtNote.Text, TipoIntervento, riparazioneDetail, VisitaIspettivaDetail
                                                                           );
                                pageModalBase.Close();
                            }
                            else
                            {
                                // Shown when nothing has been picked; the modal stays open.
                                App.displayAlert(App.BL.GetLabelText(this.ToString(), "Msg_Aggiungi_Lavori_Title", "Immessi dati non validi."),
                                                 App.BL.GetLabelText(this.ToString(), "Msg_Aggiungi_Lavori_Body", "Selezionare il lavoro."),
                                                 "Cancel");
                            }
                        }
                        break;
                    case EnOperazioniLavoroEseguito.Elimina:
                        // Deletes by the entry's LvDatL and LvNRig, or for a component by a null
                        // date and its Sequenza. If both are set, both calls run, and the modal
                        // closes either way.
                        if (lavoroDetail != null)
                        {
                            App.BL.Client.client_Interventi.Lavori_Elimina(chiamataDetail, visitaDetail,
                                                          lavoroDetail.LvDatL, lavoroDetail.LvNRig, TipoIntervento, riparazioneDetail, VisitaIspettivaDetail
                                                          );
                        }

                        if (LavoroComponenti != null)
                        {
                            App.BL.Client.client_Interventi.Lavori_Elimina(chiamataDetail, visitaDetail,
                                                          null, LavoroComponenti.Sequenza, TipoIntervento, riparazioneDetail, VisitaIspettivaDetail
                                                          );
                        }

                        pageModalBase.Close();
                        break;
                    case EnOperazioniLavoroEseguito.Salva:
                        // Same placeholder rule as Nuovo: no save happens while $, * or ? remain
                        // in the text.
                        if (IsSostituzioni)
                        {
                            ApriPaginaSostituzioni();
                        }
                        else
                        {
                            if (lavoroDetail != null)
                            {
                                // Sends the existing row keys together with the family and code of
                                // the current selection, so picking a different work item rewrites
                                // that row.
                                App.BL.Client.client_Interventi.Lavori_Salva(chiamataDetail, visitaDetail, lavoroDetail.LvDatL, lavoroDetail.LvNRig
                                                              , ((FamigliaLavoro)TxtLavoro.SelectedValue.Source).CodeFamiglia, ((FamigliaLavoro)TxtLavoro.SelectedValue.Source).Code
                                                              , TxtLavoro.SelectedValue.Text
                                                              , TxtNote.Text, TipoIntervento, riparazioneDetail, VisitaIspettivaDetail
                                                              );
                            }

                            if (LavoroComponenti != null)
                            {
                                App.BL.Client.client_Interventi.Lavori_Salva(chiamataDetail, visitaDetail, null, LavoroComponenti.Sequenza
                                                              , TxtLavoro.SelectedValue.Source is FamigliaLavoro famSel ? famSel.CodeFamiglia : TxtLavoro.SelectedValue.Source.ToString()
                                                              , TxtLavoro.SelectedValue.Source is FamigliaLavoro famSelCod ? famSelCod.Code : TxtLavoro.SelectedValue.Value
                                                              , TxtLavoro.SelectedValue.Text
                                                              , TxtNote.Text, TipoIntervento, riparazioneDetail, VisitaIspettivaDetail
                                                              );
                            }
                            // Reached only when there are no placeholders, after both possible
                            // saves have run.
                            pageModalBase.Close();
                        }
                        break;
                    case EnOperazioniLavoroEseguito.Sostituzione:
                        // Opens the popup directly. The item may be shown with Enabled false by
                        // GetControlMenuItems.
                        ApriPaginaSostituzioni();
                        break;
                    default:
                        break;
                }
            };
            // Clearing first keeps exactly one menu in the bar across repeated rebuilds.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(menu);
        }

        /// <summary>
        /// Requires a current selection. A component pre-filled in OnInit has its family code as
        /// Source, so its family, code and description are put into a FamigliaLavoro here.
        /// </summary>
        public void ApriPaginaSostituzioni()
        {
            var lavoro = TxtLavoro.SelectedValue.Source is FamigliaLavoro famSel ? famSel
                : new FamigliaLavoro() { CodeFamiglia = TxtLavoro.SelectedValue.Source.ToString(), Code = TxtLavoro.SelectedValue.Value, Descrizione = TxtLavoro.SelectedValue.Text };

            // The popup gets the family, code and description to work on.
            var page = new Page_Intervento_Lavori_Sostituzione(lavoro);

            pageModalSostituzioni = RootPage.NavigateToPopup(page, false);
            // Removing the handler before adding it keeps a single subscription, even if the same
            // modal instance is returned again.
            pageModalSostituzioni.OnClose -= PageModalSostituzioni_OnClose;
            pageModalSostituzioni.OnClose += PageModalSostituzioni_OnClose;
        }


        /// <summary>
        /// A non-null result, converted with ToString, replaces both the selection's text and the
        /// box text, while the family and code stay as they were. The menu is then rebuilt, so a
        /// text with no placeholders left lets Nuovo or Salva save it. A null result changes
        /// nothing.
        /// </summary>
        private void PageModalSostituzioni_OnClose(object param, bool saved, Action callback)
        {
            if (param != null)
            {
                TxtLavoro.SelectedValue.Text = param.ToString();
                TxtLavoro.Text = param.ToString();
                OnLoad();
            }
        }

        /// <summary>
        /// True when the text holds even one $, * or ? character. For example, "Sostituire ?? mm"
        /// gives true and "Sostituire 10 mm" gives false.
        /// </summary>
        public bool IsSostituzioni
        {
            get
            {
                if (TxtLavoro.Text.Contains("$") || TxtLavoro.Text.Contains("*") || TxtLavoro.Text.Contains("?"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A new entry gets Nuovo plus Sostituzione, and an existing one gets Salva, Elimina and
        /// Sostituzione. Sostituzione is always listed, and only its Enabled flag varies with the
        /// text.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            listaMenuItem = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            if (isNew)
            {
                listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniLavoroEseguito.Nuovo,
                    Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Nuovo.ToString(), "Aggiungi")
                });
                // Before OnInit, TxtLavoro is null, and the new-entry menu then holds only Nuovo.
                if (TxtLavoro != null)
                {
                    // Here only "??", "**" or "$" enable Sostituzione. For example, "A?B" makes
                    // IsSostituzioni true, so Nuovo opens the popup, yet this item stays disabled.
                    if (TxtLavoro.Text.Contains("??") || TxtLavoro.Text.Contains("**") || TxtLavoro.Text.Contains("$"))
                    {
                        listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                        {
                            BackgroundColor = Color.Transparent,
                            IconImage = "ico_sostituzione_caratteri_speciali.png",
                            Operazione = EnOperazioniLavoroEseguito.Sostituzione,
                            Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Sostituzione.ToString(), "Sostituzione"),
                            Enabled = true
                        });
                    }
                    else
                    {
                        listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                        {
                            BackgroundColor = Color.Transparent,
                            IconImage = "ico_sostituzione_caratteri_speciali.png",
                            Operazione = EnOperazioniLavoroEseguito.Sostituzione,
                            Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Sostituzione.ToString(), "Sostituzione"),
                            Enabled = false
                        });
                    }
                }
            }
            else
            {
                listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniLavoroEseguito.Salva,
                    Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Salva.ToString(), "Salva")
                });
                listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_elimina.png",
                    Operazione = EnOperazioniLavoroEseguito.Elimina,
                    Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Elimina.ToString(), "Elimina")
                });
                // For existing entries, the enabled state follows IsSostituzioni directly, so a
                // single ? or * is enough.
                if (IsSostituzioni)
                {
                    listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_sostituzione_caratteri_speciali.png",
                        Operazione = EnOperazioniLavoroEseguito.Sostituzione,
                        Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Sostituzione.ToString(), "Sostituzione"),
                        Enabled = true
                    });
                }
                else
                {
                    listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_sostituzione_caratteri_speciali.png",
                        Operazione = EnOperazioniLavoroEseguito.Sostituzione,
                        Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Sostituzione.ToString(), "Sostituzione"),
                        Enabled = false
                    });
                }
            }
            return listaMenuItem;
        }

        /// <summary>
        /// Called after a pick and after the substitution popup returns a result, so the menu
        /// matches the current text.
        /// </summary>
        public void OnLoad()
        {
            LoadControlMenu();
        }

        #endregion

    }
}
