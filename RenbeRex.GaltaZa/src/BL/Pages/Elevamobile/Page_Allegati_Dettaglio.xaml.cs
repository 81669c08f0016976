/*
 * Shows one document attachment of a service call, a maintenance visit or an inspection visit as a
 * note field and an image made from the document's bytes, and lets the user add, update or delete
 * that attachment remotely. The caller builds the page with whichever contexts apply, assigns
 * pageModalBase, and then calls OnInit, which creates the image control and a loading placeholder.
 * It then calls OnLoad, which creates the note box and swaps in the real content. Unless the page
 * is read-only, a menu offers Aggiungi for a new document or Salva and Elimina for an existing
 * one. Its tap handler sends the request for every non-null context and then closes the modal
 * page.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using Plugin.Media;
using Plugin.Media.Abstractions;
using RenbeRex.GaltaZa.Base;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Allegati_Dettaglio : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Created in OnLoad, not in OnInit; the Nuovo and Salva handlers read its text into
        /// documento.Note, so they rely on OnLoad having run.
        /// </summary>
        RenbeRex.GaltaZa.Control.TextBox TxtNote;
        /// <summary>
        /// Created in OnInit but only given a source in OnLoad, so OnInit must run before OnLoad.
        /// </summary>
        Image imgAllegato;

        /// <summary>
        /// Fixed once in the constructor; it chooses between the single Aggiungi entry and the
        /// Salva/Elimina pair in GetControlMenuItems.
        /// </summary>
        bool isNew;

        #region NavigationData

        /// <summary>
        /// The attachment on screen; its Note is overwritten from the note box before any add or
        /// save, and the same instance is handed back through Close.
        /// </summary>
        public DocumentoAllegato documento { get; set; }

        public ChiamataDetail chiamataDetail { get; set; }

        public VisitaManutenzioneDetail visitaDetail { get; set; }

        public ZenteniaMobile.Model.VisitaIspettivaDetail VisitaIspettivaDetail { get; set; }

        /// <summary>
        /// Modal host that receives the plant address as subtitle and closes the page; it must be
        /// assigned before OnInit when any context is set.
        /// </summary>
        public ModalPage pageModalBase { get; set; }


        #endregion

        #region Read only

        /// <summary>
        /// When true, no menu is built and the note box is disabled, so nothing can be sent.
        /// </summary>
        private bool ReadOnly { get; set; }

        #endregion

        #region Contructor

        public Page_Allegati_Dettaglio(ChiamataDetail chiamata, VisitaManutenzioneDetail visita, ZenteniaMobile.Model.VisitaIspettivaDetail visitaIspettivaDetail, DocumentoAllegato documento, bool readOnly)
        {
            InitializeComponent();
            this.documento = documento;
            this.chiamataDetail = chiamata;
            this.VisitaIspettivaDetail = visitaIspettivaDetail;
            this.visitaDetail = visita;
            // A null document or one whose Id is null or "" counts as new; any non-empty Id, for
            // example "17", means the attachment already exists remotely.
            this.isNew = this.documento == null || String.IsNullOrEmpty(documento.Id);
            
	        ReadOnly = readOnly;
        }

        #endregion

        #region IPageModal

        #region OnInit

        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;

            this.Title = App.BL.Get_LabelText(this, "Title", "Allegati");

            if (!ReadOnly)
            {
                LoadControlMenu();
            }

            // Two thirds of the screen height: for a screen height of 900, this gives 900 - 300 =
            // 600.
            imgAllegato = new Image { HeightRequest = App.ScreenHeight - (App.ScreenHeight / 3), Aspect = Aspect.AspectFill, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            

            // The three checks run in order, so when several contexts are set, the last one wins:
            // the inspection visit's address replaces the call's, which replaces the maintenance
            // visit's.
            if (visitaDetail != null)
            {
                pageModalBase.subTitlePage = visitaDetail.Impianto.IndirizzoCompleto;
            }

            if (chiamataDetail != null)
            {
                pageModalBase.subTitlePage = chiamataDetail.Impianto.IndirizzoCompleto;
            }

            if( VisitaIspettivaDetail != null )
            {
                pageModalBase.subTitlePage = VisitaIspettivaDetail.Impianto.IndirizzoCompleto;
            }

            Content.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // This placeholder stays visible until OnLoad replaces scrollContent.Content, which it
            // does only under its own condition.
            scrollContent.Content = new StackLayout { Padding = new Thickness(5, 0, 5, 0), Children = { RootPage.InitLoading() } };
        }


        #endregion

        #region LoadControlMenu

        public void LoadControlMenu()
        {
            // Each call builds a fresh control with its own tap handler; the handler reads the
            // fields when tapped, not when it is built.
            RenbeRex.GaltaZa.Control.Chiamata_ControlMenu control = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(GetControlMenuItems());

            control.Tapped += (sender, e) =>
            {
                switch ((EnOperazioniAllegati)e.Item.Operazione)
                {
                    case EnOperazioniAllegati.Nuovo:
                        {
                            // With no document, Aggiungi does nothing and the page stays open.
                            if (documento == null)
                                break;
                            //Visita manutenzione
                            documento.Note = TxtNote.Text;
                            if (visitaDetail != null)
                            {
                                // Each context repeats the same order: upload the document, take
                                // the key returned by StartUploadDocument, remove the local copy
                                // by Id, and then register the attachment with that key so the
                                // record points at the uploaded file.
                                App.BL.Client.client_Document.UploadAsynk(documento);
                                String keyDoc = App.BL.Client.client_Document.StartUploadDocument();
                                App.BL.Client.client_Document.RemoveDocument(documento.Id);
                                App.BL.Client.client_Interventi.VisitaManutenzione_Allegati_Aggiungi(visitaDetail.CompanyCode,
                                    visitaDetail.Impianto.Codice, visitaDetail.DataVisita,
                                    visitaDetail.TipoVisita, documento.Note, documento.FileName, keyDoc);
                            }

                            //Chiamata
                            if (chiamataDetail != null)
                            {
                                App.BL.Client.client_Document.UploadAsynk(documento);
                                String keyDoc = App.BL.Client.client_Document.StartUploadDocument();
                                App.BL.Client.client_Document.RemoveDocument(documento.Id);
                                App.BL.Client.client_Interventi.Chiamata_Allegati_Aggiungi(chiamataDetail.CompanyCode,
                                    chiamataDetail.Anno, chiamataDetail.Progressivo, documento.Note, documento.FileName, keyDoc);
                            }

                            // The inspection-visit call takes the file name before the note,
                            // unlike the maintenance-visit and call versions, so keep the argument
                            // order when editing.
                            if( VisitaIspettivaDetail != null )
                            {
                                App.BL.Client.client_Document.UploadAsynk(documento);
                                String keyDoc = App.BL.Client.client_Document.StartUploadDocument();
                                App.BL.Client.client_Document.RemoveDocument(documento.Id);
                                App.BL.Client.client_Interventi.Set_VisitaIspettiva_Allegati_Aggiungi(VisitaIspettivaDetail.CompanyCode, VisitaIspettivaDetail.Impianto.Codice,
                                    VisitaIspettivaDetail.DataVisita, VisitaIspettivaDetail.TipoVisita, documento.FileName, documento.Note, keyDoc
                                );
                            }

                            // Adding and saving both pass the updated document to Close, whereas
                            // Elimina closes without one.
                            pageModalBase.Close(documento);
                            break;
                        }
                    // Reads documento.Id with no null check; this entry is only offered when isNew
                    // is false, which requires a non-null document.
                    case EnOperazioniAllegati.Elimina:
                        {

                            //Visita manutenzione
                            if (visitaDetail != null)
                            {
                                App.BL.Client.client_Interventi.VisitaManutenzione_Allegati_Elimina(visitaDetail.CompanyCode,
                                    documento.Id, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita);
                            }

                            //Chiamata
                            if (chiamataDetail != null)
                            {
                                App.BL.Client.client_Interventi.Chiamata_Allegati_Elimina(documento.Id,
                                    chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo);
                            }

                            if( VisitaIspettivaDetail != null )
                            {
                                App.BL.Client.client_Interventi.Set_VisitaIspettiva_Allegati_Elimina(VisitaIspettivaDetail.CompanyCode, documento.Id, VisitaIspettivaDetail.Impianto.Codice,
                                    VisitaIspettivaDetail.DataVisita, VisitaIspettivaDetail.TipoVisita
                                );
                            }

                            pageModalBase.Close();
                            break;
                        }
                    // Saving sends documento.Data back along with the edited note and the file
                    // name, so the stored content travels with every edit.
                    case EnOperazioniAllegati.Salva:
                        {

                            //Visita manutenzione
                            documento.Note = TxtNote.Text;
                            if (visitaDetail != null)
                            {
                                App.BL.Client.client_Interventi.VisitaManutenzione_Allegati_Modifica(visitaDetail.CompanyCode,
                                    documento.Id, visitaDetail.Impianto.Codice, visitaDetail.DataVisita,
                                    visitaDetail.TipoVisita, documento.Note, documento.FileName, documento.Data);
                            }

                            //Chiamata
                            if (chiamataDetail != null)
                            {
                                App.BL.Client.client_Interventi.Chiamata_Allegati_Modifica(documento.Id,
                                    chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, documento.Note, documento.FileName, documento.Data);
                            }

                            if( VisitaIspettivaDetail != null )
                            {
                                App.BL.Client.client_Interventi.Set_VisitaIspettiva_Allegati_Modifica(VisitaIspettivaDetail.CompanyCode, documento.Id, VisitaIspettivaDetail.Impianto.Codice,
                                    VisitaIspettivaDetail.DataVisita, VisitaIspettivaDetail.TipoVisita, documento.FileName, documento.Note, documento.Data
                                );
                            }

                            pageModalBase.Close(documento);
                            break;
                        }
                    default:
                        break;
                }
            };

            // LoadControlMenu runs from OnInit and again from OnLoad; clearing first keeps exactly
            // one menu in the bar instead of stacking a copy on each call.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(control);
        }

        #endregion

        #region GetControlMenuItems

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            // A new document gets only Aggiungi; an existing one gets Salva and Elimina, each
            // labelled by the operation's enum name with a fallback text.
            if (isNew)
            {
                //Aggiungi
                items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniAllegati.Nuovo,
                    Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Nuovo.ToString(), "Aggiungi")
                });

            }
            else
            {
                //Salva
                items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniAllegati.Salva,
                    Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Salva.ToString(), "Salva")
                });

                //Delete
                items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_elimina.png",
                    Operazione = EnOperazioniAllegati.Elimina,
                    Text = App.BL.Get_LabelText(this, EnOperazioniLavoroEseguito.Elimina.ToString(), "Elimina")
                });
            }

            // Never empty: it holds either one item or two.
            return items;
        }

        #endregion

        #region OnLoad

        public void OnLoad()
        {
            // The parameterless form used by the page interface forwards to the overload with
            // true.
            OnLoad(true);
        }

        public void OnLoad(bool reload)
        {
            // A new note box is created on every load, so text typed before a reload is replaced
            // by the document's stored note.
            TxtNote = new RenbeRex.GaltaZa.Control.TextBox(App.BL.Get_LabelText(this, "TxtNote", "Note"), "", App.BL.Get_LabelText(this, "TxtNote", ""), Color.Gray);

            if (ReadOnly)
            {
                TxtNote.IsEnabled = false;
            }
            else
            {
                TxtNote.IsEnabled = true;
            }

            // Cleared first so that a null document leaves an empty note.
            TxtNote.Text = "";

            if (documento != null)
            {
                TxtNote.Text = documento.Note;
            }

            if (documento != null)
            {
                // The factory wraps documento.Data in a new MemoryStream each time the image
                // source is read, so the bytes are read at display time, not here.
                imgAllegato.Source = ImageSource.FromStream(() => new MemoryStream(documento.Data));
            }

            // The non-short-circuit | evaluates all four operands. For example, with no context
            // and ReadOnly false, the loading placeholder from OnInit stays and the note box and
            // image are never shown.
            if (chiamataDetail != null | visitaDetail != null | VisitaIspettivaDetail != null | ReadOnly)
            {
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = {
                        new StackLayout {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Children =
                            {
                                TxtNote, imgAllegato
                            }
                        }
                    }
                };

                if (!this.ReadOnly)
                {
                    // Built again after the content swap; the Clear in LoadControlMenu removes the
                    // menu created in OnInit.
                    LoadControlMenu();
                }
            }
        }

        #endregion

        #endregion
    }
}
