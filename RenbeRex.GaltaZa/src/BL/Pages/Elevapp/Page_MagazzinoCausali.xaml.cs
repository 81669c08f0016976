/*
 * Lets the user pick a document type, a warehouse causal, a warehouse to unload and a warehouse to
 * load, then checks that the combination fits the causal before opening Page_Magazzino_Articolo as
 * a popup. The constructor runs OnInit, which builds four TextBoxSearch controls, wires each one's
 * binding delegate (which supplies its list) and selectedItem handler, and then calls
 * GetDeviceParameters to preselect the values saved on the device. Each selectedItem handler looks
 * up the model object by code in a cached list, stores it in a *_selezionato property and saves
 * the code as a device parameter, so the next opening preselects it. The control menu's start item
 * runs ControlloSelezione, which reads those selected objects.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.AppMag.Model;
using RenbeRex.ElevApp.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_MagazzinoCausali : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// The four search boxes are created in OnInit and must exist before GetDeviceParameters
        /// runs, because that method writes their SelectedValue and Text.
        /// </summary>
        TextBoxSearch txtTipoDocumento, txtCausUtil, txtMagDaScaricare, txtMagDaCaricare;

        /// <summary>
        /// Holds the popup container for this page, following the same pattern the page uses for
        /// the child pages it opens.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        #region "Dati"
        public string TipoDocumento { get; set; }

        /// <summary>
        /// Caches filled from the client by GetDeviceParameters and refreshed by the binding
        /// handlers; the selectedItem handlers search them by code.
        /// </summary>
        List<Magazzini> listaMagazziniDaCaricare { get; set; }
        List<Magazzini> listaMagazziniDaScaricare { get; set; }
        List<CausaliMagazzino> listaCausUtil { get; set; }
        List<TipoDocumento> listaTipoDocumento { get; set; }

        /// <summary>
        /// Objects resolved by the selectedItem handlers and passed on to Page_Magazzino_Articolo;
        /// each is null when no cached entry has the chosen code.
        /// </summary>
        Magazzini MagazzinoDaCaricare_selezionato { get; set; }
        Magazzini MagazzinoDaScaricare_selezionato { get; set; }
        CausaliMagazzino CausUtil_selezionato { get; set; }
        TipoDocumento TipoDocumento_selezionato { get; set; }
        #endregion

        /// <summary>
        /// InitializeComponent must run before OnInit, because OnInit fills ContentInput and
        /// ControlBar, which come from the XAML.
        /// </summary>
        public Page_MagazzinoCausali()
        {
            InitializeComponent();
            OnInit();
        }

        /// <summary>
        /// prima inizializzazione del pannello, prende i valori dal device, inizializza l'interfaccia ecc.
        /// </summary>
        public void OnInit()
        {
            // Labels come from App.BL.Get_LabelText, keyed by this page and a name, with the
            // Italian text passed alongside.
            this.Title = App.BL.Get_LabelText(this, "Title", "Magazzino");
            LoadControlMenu();

            // Each box gets a binding delegate that returns its selectable items and a
            // selectedItem handler that records the choice.
            txtTipoDocumento = new TextBoxSearch(true, App.BL.Get_LabelText(this, "txtTipoDocumento", "Tipo documento da utilizzare"), "", "SearchPage_ricercaTipoMovimento", "Tipo documento da utilizzare", false);
            txtTipoDocumento.binding += TxtTipoDocumento_binding;
            txtTipoDocumento.selectedItem += TxtTipoDocumento_selectedItem;

            txtCausUtil = new TextBoxSearch(true, App.BL.Get_LabelText(this, "txtCausUtil", "Causale da utilizzare"), "", "SearchPage_CausaleDaUtilizzare", "Causale da utilizzare", false);
            txtCausUtil.binding += TxtCausUtil_binding;
            txtCausUtil.selectedItem += TxtCausUtil_selectedItem;

            txtMagDaScaricare = new TextBoxSearch(true, App.BL.Get_LabelText(this, "txtMagDaScaricare", "Magazzino da scaricare"), "", "SearchPage_MagDaScaricare", "Magazzino da scaricare", false);
            txtMagDaScaricare.binding += TxtMagDaScaricare_binding;
            txtMagDaScaricare.selectedItem += TxtMagDaScaricare_selectedItem;

            txtMagDaCaricare = new TextBoxSearch(true, App.BL.Get_LabelText(this, "txtMagDaCaricare", "Magazzino da Caricare (se trasferimento)"), "", "SearchPage_txtMagDaCaricare", "Magazzino da Caricare", false);
            txtMagDaCaricare.binding += TxtMagDaCaricare_binding;
            txtMagDaCaricare.selectedItem += TxtMagDaCaricare_selectedItem;


            // Runs after the boxes are built, since it sets their selection and calls their
            // selectedItem handlers directly.
            GetDeviceParameters();

            // Clearing first leaves the container holding just these four boxes, in this order.
            ContentInput.Children.Clear();
            ContentInput.Children.Add(txtTipoDocumento);
            ContentInput.Children.Add(txtCausUtil);
            ContentInput.Children.Add(txtMagDaScaricare);
            ContentInput.Children.Add(txtMagDaCaricare);
        }

        /// <summary>
        /// Runs the checks in order; the first failure shows a message and returns, so the article
        /// page opens only when every check passes. It decides the movement kind from the causal's
        /// flags and its CausDup value.
        /// </summary>
        public void ControlloSelezione()
        {
            // CONTROLLI SULL'IMMISSIONE
            if (txtTipoDocumento.Text == "")
            {
                // Only the Text of the box is tested here; an empty text means nothing was chosen,
                // and the blank placeholder item also has empty text.
                App.displayMessage(this, "Attenzione", "Attenzione: Tipo documento non indicato.", "Cancel");
                return;
            }

            if (txtCausUtil.Text == "")
            {
                App.displayMessage(this, "Attenzione", "Attenzione: Causale non indicata.", "Cancel");
                return;
            }

            // CONTROLLO sulla posizione di magDaScaricare e di magDaCaricare e se richieste .. altrimenti dovrebbe segnalare un errore
            // 0 null
            // 1 Solo carico
            // 2 solo scarico
            byte flagControllo = 0;

            // prendo la causale di magazzino utilizzata...
            CausaliMagazzino cm = App.BL.Client.client_Products.Get_CausaleMagazzino(Convert.ToInt32(txtCausUtil.SelectedValue.Value));
            // The causal is fetched again from the client by the numeric code of the selected
            // value, and this fresh object replaces CausUtil_selezionato, so the next page gets it
            // rather than the cached list entry. A nonzero CausDup means duplication, which needs
            // both warehouses.
            byte flagDuplicazione = cm.CausDup;
            CausUtil_selezionato = cm;

            // Unload branch, taken when Flag4 or Flag11 is 1. For example, with Flag4 = 1 and
            // CausDup = 0, an unload warehouse must be filled and the load warehouse must be
            // empty, giving flagControllo = 2.
            if (cm.Flag4 == 1 || cm.Flag11 == 1) // scarico
            {
                if(txtMagDaScaricare.Text == "")
                {
                    App.displayMessage(this, "Attenzione", "Attenzione: Per la causale selezionata è necessario indicare il magazzino da scaricare.", "Cancel");
                    return;
                }
                else
                {
                    // Se ho causale di duplicazione devo avere anche il magazzino da caricare
                    if(flagDuplicazione != 0)
                    {
                        if (txtMagDaCaricare.Text == "")
                        {
                            App.displayMessage(this, "Attenzione", "Attenzione: Per la causale selezionata è necessario indicare anche il magazzino da caricare, in quanto prevede la causale di duplicazione '" + flagDuplicazione + "'.", "Cancel");
                            return;
                        }
                    }
                    else
                    {
                        if (txtMagDaCaricare.Text != "")
                        {
                            App.displayMessage(this, "Attenzione", "Attenzione: Per la causale selezionata non è possibile indicare il magazzino da caricare, in quanto prevede solo lo scarico.", "Cancel");
                            return;
                        }
                    }
                }
                // Marks an unload movement; if the load branch below also matches, it overwrites
                // this with 1.
                flagControllo = 2;
            }

            // Load branch, checked after the unload branch. For example, with Flag4 = 1, Flag1 = 1
            // and CausDup = 3, both warehouses must be filled and flagControllo ends at 1. If
            // neither branch matches, flagControllo stays 0 and neither warehouse is required.
            if (cm.Flag1 == 1 || cm.Flag6 == 1) // carico
            {
                if (txtMagDaCaricare.Text == "")
                {
                    App.displayMessage(this, "Attenzione", "Attenzione: Per la causale selezionata è necessario indicare il magazzino da caricare.", "Cancel");
                    return;
                }
                else
                {
                    if (flagDuplicazione != 0)
                    {
                        if (txtMagDaScaricare.Text == "")
                        {
                            App.displayMessage(this, "Attenzione", "Attenzione: Per la causale selezionata è necessario indicare anche il magazzino da scaricare, in quanto prevede la causale di duplicazione '" + flagDuplicazione + "'.", "Cancel");
                            return;
                        }
                    }
                    else
                    {
                        if (txtMagDaScaricare.Text != "")
                        {
                            App.displayMessage(this, "Attenzione", "Attenzione: Per la causale selezionata non è possibile indicare il magazzino da scaricare, in quanto prevede solo il carico.", "Cancel");
                            return;
                        }
                    }
                }
                flagControllo = 1;
            }

            // se indicati ambedue devo essere diversi....
            if (txtMagDaCaricare.SelectedValue != null && txtMagDaScaricare.SelectedValue != null)
            {
                // Compares the code strings, so choosing the same warehouse code in both boxes is
                // rejected.
                if (txtMagDaCaricare.SelectedValue.Value == txtMagDaScaricare.SelectedValue.Value)
                {
                    App.displayMessage(this, "Attenzione", "Attenzione: il magazzino da scaricare deve essere diverso dal magazzino da caricare.", "Cancel");
                    return;
                }
            }

            // verifico automaticamente che il codice di magazzino da scaricare sia tra quelli ricevuti dalla procedura
            if (txtMagDaScaricare.SelectedValue != null)
            {
                // An empty value is the blank placeholder item, which skips the membership check.
                if ((txtMagDaScaricare.SelectedValue.Value != ""))
                {
                    // The list is reloaded from the client with Get_Magazzino(true, false), and
                    // the chosen code must appear in it as Code.ToString().
                    if (App.BL.Client.client_Products.Get_Magazzino(true, false).Where(M => M.Code.ToString() == txtMagDaScaricare.SelectedValue.Value).FirstOrDefault() == null)
                    {
                        App.displayMessage(this, "Attenzione", "Magazzino non utilizzabile", "Cancel");
                        return;
                    }
                }
            }


            // verifico automaticamente che il codice di magazzino da caricare sia tra quelli ricevuti dalla procedura
            if (txtMagDaCaricare.SelectedValue != null)
            {
                if ((txtMagDaCaricare.SelectedValue.Value != ""))
                {
                    // Same membership test for the load warehouse, against a fresh
                    // Get_Magazzino(true, false) list.
                    if (App.BL.Client.client_Products.Get_Magazzino(true, false).Where(M => M.Code.ToString() == txtMagDaCaricare.SelectedValue.Value).FirstOrDefault() == null)
                    {
                        App.displayMessage(this, "Attenzione", "Magazzino non utilizzabile", "Cancel");
                        return;
                    }
                }
            }

            // The warehouse and document objects come from the selectedItem handlers, not from the
            // box texts, so they reflect the last handler call for each box.
            Page_Magazzino_Articolo page = new Page_Magazzino_Articolo(flagControllo, flagDuplicazione, MagazzinoDaCaricare_selezionato, MagazzinoDaScaricare_selezionato, TipoDocumento_selezionato, CausUtil_selezionato, true);
            // The popup container returned by navigation is stored on the child page, the same
            // pattern used for the settings page.
            page.pageModalBase = RootPage.NavigateToPopup(page);
        }

        /// <summary>
        /// Repeats the same steps for each of the four lists: load the models, turn each into an
        /// item with Value = code and Text = "code-description" (code 5 with description Main gives
        /// "5-Main"), then find the item whose value equals the saved device parameter. A match
        /// sets the box's SelectedValue and Text and calls its selectedItem handler.
        /// </summary>
        private void GetDeviceParameters()
        {
            // Valore di default del magazzino da scaricare (J)
            listaMagazziniDaScaricare = App.BL.Client.client_Products.Get_Magazzino(false, false);

            List<PageSearch_ListItem> listMagDaSc = new List<PageSearch_ListItem>();
            foreach (Magazzini Item in listaMagazziniDaScaricare)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Code.ToString(),
                    Text = Item.Code + "-" + Item.Description
                };
                // An entry with code 0 and an empty description becomes a blank item with empty
                // Value and Text, which the rest of the page treats as no selection.
                if (Item.Description == "" && Item.Code == 0) { newItem.Text = ""; newItem.Value = ""; }
                listMagDaSc.Add(newItem);
            }

            foreach (PageSearch_ListItem magSc in listMagDaSc)
            {
                // The saved parameter is read again on every pass; if several items share the
                // value, the last one stays selected.
                if (magSc.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoDaScaricare, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtMagDaScaricare.SelectedValue = magSc;
                    txtMagDaScaricare.Text = magSc.Text;
                    // Calling the handler directly fills MagazzinoDaScaricare_selezionato and
                    // saves the same value back as the device parameter; the list must already be
                    // loaded, as it is above.
                    TxtMagDaScaricare_selectedItem(magSc, null);
                }
            }



            // valore di default del magazzino da caricare (K)
            listaMagazziniDaCaricare = App.BL.Client.client_Products.Get_Magazzino(true, false);

            List<PageSearch_ListItem> listMagDaCar = new List<PageSearch_ListItem>();
            foreach (Magazzini Item in listaMagazziniDaCaricare)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Code.ToString(),
                    Text = Item.Code + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Code == 0) { newItem.Text = ""; newItem.Value = ""; }
                listMagDaCar.Add(newItem);
            }

            foreach (PageSearch_ListItem magC in listMagDaCar)
            {
                if (magC.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoDaCaricare, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtMagDaCaricare.SelectedValue = magC;
                    txtMagDaCaricare.Text = magC.Text;
                    // Same preselection for the load warehouse, using the list loaded just above.
                    TxtMagDaCaricare_selectedItem(magC, null);
                }
            }

            // Causals are loaded with List_Get_CausaliMagazzino and mapped the same way.
            listaCausUtil = App.BL.Client.client_Products.List_Get_CausaliMagazzino();
            // Preparo la lista delle causali per le x Combo
            List<PageSearch_ListItem> listCausUtil = new List<PageSearch_ListItem>();

            foreach (CausaliMagazzino Item in listaCausUtil)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Code.ToString(),
                    Text = Item.Code + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Code == 0) { newItem.Text = ""; newItem.Value = ""; }
                listCausUtil.Add(newItem);
            }

            foreach (PageSearch_ListItem cu in listCausUtil)
            {
                if (cu.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.CausaliUtilizzata, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtCausUtil.SelectedValue = cu;
                    txtCausUtil.Text = cu.Text;
                    TxtCausUtil_selectedItem(cu, null);
                }
            }



            // Document types use Codice instead of Code, both for the item value and for the
            // blank-entry test.
            listaTipoDocumento = App.BL.Client.client_Products.Get_ListTipoDocumento();

            List<PageSearch_ListItem> listTipoDoc = new List<PageSearch_ListItem>();

            foreach (TipoDocumento Item in listaTipoDocumento)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Codice.ToString(),
                    Text = Item.Codice + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Codice == 0) { newItem.Text = ""; newItem.Value = ""; }
                listTipoDoc.Add(newItem);
            }


            foreach (PageSearch_ListItem td in listTipoDoc)
            {
                if (td.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.TipoDocumentoUtilizzato, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtTipoDocumento.SelectedValue = td;
                    txtTipoDocumento.Text = td.Text;
                    TxtTipoDocumento_selectedItem(td, null);
                }
            }
        }

        #region txtMagDaCaricare
        /// <summary>
        /// A non-empty value is parsed with Convert.ToInt32, which throws on non-numeric text. An
        /// empty value selects the code-0 entry, if there is one. The chosen value is then saved as
        /// the default for the next opening.
        /// </summary>
        private void TxtMagDaCaricare_selectedItem(PageSearch_ListItem item, object source)
        {
            if (item.Value != "")
            {
                MagazzinoDaCaricare_selezionato = listaMagazziniDaCaricare.Where(M => M.Code == Convert.ToInt32(item.Value)).FirstOrDefault();
            }
            else
            {
                MagazzinoDaCaricare_selezionato = listaMagazziniDaCaricare.Where(M => M.Code == 0).FirstOrDefault();
            }
            txtMagDaCaricare.Text = item.Text;

            //Salvo il parametro di default
            App.BL.Set_DeviceParameter(EnDeviceParameter.MagazzinoDaCaricare, item.Value, EnDeviceParameterFuncion.MagazzinoCausali);
        }
        /// <summary>
        /// Reloads the load warehouses each time the search list is requested and marks the item
        /// that matches the saved parameter as SelectedValue, without changing the box's Text.
        /// </summary>
        private List<PageSearch_ListItem> TxtMagDaCaricare_binding(string text)
        {
            listaMagazziniDaCaricare = App.BL.Client.client_Products.Get_Magazzino(true, false);
            List<PageSearch_ListItem> listMagCar = new List<PageSearch_ListItem>();

            foreach (Magazzini Item in listaMagazziniDaCaricare)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Code.ToString(),
                    Text = Item.Code + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Code == 0) { newItem.Text = ""; newItem.Value = ""; }
                listMagCar.Add(newItem);
            }


            foreach (PageSearch_ListItem magCar in listMagCar)
            {
                if (magCar.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoDaCaricare, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtMagDaCaricare.SelectedValue = magCar;
                }
            }
            return listMagCar;
        }
        #endregion

        #region txtMagDaScaricare
        /// <summary>
        /// Behaves like the load handler. The saved value is item.Value when non-empty and an empty
        /// string otherwise, so the blank item is remembered as empty.
        /// </summary>
        private void TxtMagDaScaricare_selectedItem(PageSearch_ListItem item, object source)
        {
            string codiceMagazzino = "";
            if (item.Value != "")
            {
                codiceMagazzino = item.Value;
                MagazzinoDaScaricare_selezionato = listaMagazziniDaScaricare.Where(M => M.Code == Convert.ToInt32(item.Value)).FirstOrDefault();
            }
            else
            {
                MagazzinoDaScaricare_selezionato = listaMagazziniDaScaricare.Where(M => M.Code == 0).FirstOrDefault();
            }
            txtMagDaScaricare.Text = item.Text;

            //Salvo il parametro di default
            App.BL.Set_DeviceParameter(EnDeviceParameter.MagazzinoDaScaricare, codiceMagazzino, EnDeviceParameterFuncion.MagazzinoCausali);
        }
        /// <summary>
        /// Reloads the unload list with Get_Magazzino(true, false), replacing what
        /// GetDeviceParameters cached, and marks the saved entry as SelectedValue.
        /// </summary>
        private List<PageSearch_ListItem> TxtMagDaScaricare_binding(string text)
        {
            listaMagazziniDaScaricare = App.BL.Client.client_Products.Get_Magazzino(true, false);
            List<PageSearch_ListItem> listMagSc = new List<PageSearch_ListItem>();

            foreach (Magazzini Item in listaMagazziniDaScaricare)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Code.ToString(),
                    Text = Item.Code + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Code == 0) { newItem.Text = ""; newItem.Value = ""; }
                listMagSc.Add(newItem);
            }


            foreach (PageSearch_ListItem magSc in listMagSc)
            {
                if (magSc.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoDaScaricare, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtMagDaScaricare.SelectedValue = magSc;
                }
            }
            return listMagSc;
        }
        #endregion


        #region txtCausUtil
        /// <summary>
        /// Resolves the cached causal by code. ControlloSelezione later replaces it with a freshly
        /// fetched causal, so this value mainly keeps the selection and saves the default.
        /// </summary>
        private void TxtCausUtil_selectedItem(PageSearch_ListItem item, object source)
        {
            if (item.Value != "")
            {
                CausUtil_selezionato = listaCausUtil.Where(M => M.Code == Convert.ToInt32(item.Value)).FirstOrDefault();
            }
            else
            {
                CausUtil_selezionato = listaCausUtil.Where(M => M.Code == 0).FirstOrDefault();
            }
            txtCausUtil.Text = item.Text;

            //Salvo il parametro di default
            App.BL.Set_DeviceParameter(EnDeviceParameter.CausaliUtilizzata, item.Value, EnDeviceParameterFuncion.MagazzinoCausali);
        }
        /// <summary>
        /// Reloads the causals and returns the mapped items; unlike the warehouse and document
        /// lists, it does not set SelectedValue from the saved parameter.
        /// </summary>
        private List<PageSearch_ListItem> TxtCausUtil_binding(string text)
        {
            listaCausUtil = App.BL.Client.client_Products.List_Get_CausaliMagazzino();

            List<PageSearch_ListItem> listCausUtil = new List<PageSearch_ListItem>();

            foreach (CausaliMagazzino Item in listaCausUtil)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Code.ToString(),
                    Text = Item.Code + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Code == 0) { newItem.Text = ""; newItem.Value = ""; }
                listCausUtil.Add(newItem);
            }

            return listCausUtil;
        }
        #endregion


        #region txtTipoDocumento
        /// <summary>
        /// Resolves the document type by Codice and saves the code, or an empty string for the
        /// blank item.
        /// </summary>
        private void TxtTipoDocumento_selectedItem(PageSearch_ListItem item, object source)
        {
            string codiceTipoDocumento = "";
            if (item.Value != "")
            {
                codiceTipoDocumento = item.Value;
                TipoDocumento_selezionato = listaTipoDocumento.Where(M => M.Codice == Convert.ToInt32(item.Value)).FirstOrDefault();
            }
            else
            {
                TipoDocumento_selezionato = listaTipoDocumento.Where(M => M.Codice == 0).FirstOrDefault();
            }
            txtTipoDocumento.Text = item.Text;

            //Salvo il parametro di default
            App.BL.Set_DeviceParameter(EnDeviceParameter.TipoDocumentoUtilizzato, codiceTipoDocumento, EnDeviceParameterFuncion.MagazzinoCausali);
        }
        /// <summary>
        /// Reloads document types and marks the saved one as SelectedValue, leaving Text unchanged.
        /// </summary>
        private List<PageSearch_ListItem> TxtTipoDocumento_binding(string text)
        {
            listaTipoDocumento = App.BL.Client.client_Products.Get_ListTipoDocumento();

            List<PageSearch_ListItem> listTipoDoc = new List<PageSearch_ListItem>();

            foreach (TipoDocumento Item in listaTipoDocumento)
            {
                PageSearch_ListItem newItem = new PageSearch_ListItem
                {
                    Value = Item.Codice.ToString(),
                    Text = Item.Codice + "-" + Item.Description
                };
                if (Item.Description == "" && Item.Codice == 0) { newItem.Text = ""; newItem.Value = ""; }
                listTipoDoc.Add(newItem);
            }

            foreach (PageSearch_ListItem td in listTipoDoc)
            {
                if (td.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.TipoDocumentoUtilizzato, EnDeviceParameterFuncion.MagazzinoCausali))
                {
                    txtTipoDocumento.SelectedValue = td;
                }
            }
            return listTipoDoc;
        }
        #endregion


        #region "ControlMenu"
        /// <summary>
        /// Builds the menu from GetControlMenuItems. Unsubscribing before subscribing keeps a
        /// single Tapped handler on this menu. Each call adds another menu to ControlBar; OnInit
        /// calls it once.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu ControlMenu = new Chiamata_ControlMenu(this.GetControlMenuItems());
            ControlMenu.Tapped -= _ControlMenu_Tapped_;
            ControlMenu.Tapped += _ControlMenu_Tapped_;
            ControlBar.Children.Add(ControlMenu);
        }

        /// <summary>
        /// The tapped item's Operazione is cast back to EnMenuMagazzinoSeleziona; any other value
        /// does nothing.
        /// </summary>
        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            switch ((EnMenuMagazzinoSeleziona)e.Item.Operazione)
            {
                case EnMenuMagazzinoSeleziona.Inizia:
                    ControlloSelezione();
                    break;
                case EnMenuMagazzinoSeleziona.Impostazioni:
                    // Opens the settings page as a popup and gives it its popup container.
                    Page_Magazzino_Impostazioni page = new Page_Magazzino_Impostazioni();
                    page.pageModalBase = RootPage.NavigateToPopup(page);
                    break;
            }
        }

        /// <summary>
        /// Returns two items, settings and start, whose labels are looked up by the enum member
        /// name.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() {  BackgroundColor = Color.Transparent, IconImage = "ico_settings.gif",   Operazione = EnMenuMagazzinoSeleziona.Impostazioni, Text = App.BL.Get_LabelText(this, EnMenuMagazzinoSeleziona.Impostazioni.ToString(), "Impostazioni") },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() {  BackgroundColor = Color.Transparent, IconImage = "ico_menu_inizia.png",   Operazione = EnMenuMagazzinoSeleziona.Inizia, Text = App.BL.Get_LabelText(this, EnMenuMagazzinoSeleziona.Inizia.ToString(), "Inizia") },
            };

        }

        #endregion 



        /// <summary>
        /// Does nothing here; all setup happens in OnInit, called from the constructor.
        /// </summary>
        public void OnLoad()
        {
        }
    }
}
