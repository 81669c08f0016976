/*
 * Lets the user pick a warehouse and an inventory count number before starting a count, keeping
 * both as device parameters. OnInit builds the form and runs again whenever the settings popup
 * closes. It loads the warehouses, preselects the stored warehouse code, and shows either a
 * count-number box or an automatic-count label. Every selection, whether made by the user or by
 * preselection, goes through txtMagazzino_selectedItem, which sets magazzinoSelezionato and writes
 * the code back. The Avanti menu command checks the choice against a freshly loaded warehouse list
 * and opens the item count page as a popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
  public partial class Page_Inventario_Magazzino : ContentPage, IPageModal, IPage
  {
    private TextBoxSearch txtMagazzino;
    private TextBox txtRilevazione;
    /// <summary>
    /// Replaced by each load in OnInit, GetDeviceParameters and txtMagazzino_binding, so lookups by
    /// code use whichever list was loaded last.
    /// </summary>
    private List<Magazzini> listaMagazzini;
    /// <summary>
    /// Stays null until a stored or chosen code matches an entry in listaMagazzini, and is handed
    /// as-is to the count page.
    /// </summary>
    private Magazzini magazzinoSelezionato;

    public ModalPage pageModalBase { get; set; }
    public string TipoDocumento { get; set; }

    public Page_Inventario_Magazzino()
    {
      InitializeComponent();
      this.OnInit();
    }

    public void OnInit()
    {
      // Clearing first lets OnInit rebuild the whole form when it is called again after the
      // settings popup closes, without doubling the controls.
      this.ContentInput.Children.Clear();
      this.Title = App.BL.Get_LabelText((object) this, "Title", "Inventario");
      this.LoadControlMenu();
      this.txtMagazzino = new TextBoxSearch(true, App.BL.Get_LabelText((object) this, "txtMagazzino", "Magazzino"), "", "SearchPage_txtMagazzino", "Magazzino", false);
      this.txtMagazzino.binding += new DataBound(this.txtMagazzino_binding);
      this.txtMagazzino.selectedItem += new SelectedItem(this.txtMagazzino_selectedItem);
      Color slc_COLORE_POPUP = Color.FromHex("#060606");
      Label lblNoStart = new Label();
      lblNoStart.Style = AppStyle.Label_Detail_Title_Style;
      // GetDeviceParameters replaces this list with the Get_Magazzino result, so the lookup
      // further down runs against that second list.
      this.listaMagazzini = App.BL.Client.client_Inventory.List_Get_Magazzini(true, false);
      // Read before GetDeviceParameters, which may write this same parameter back through
      // txtMagazzino_selectedItem.
      string valSel = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Inventario_CodiceMagazzino, EnDeviceParameterFuncion.CaricoInventario);
      this.GetDeviceParameters();
      // A stored "3" shows the number box prefilled with "3", while 0 or less shows the
      // automatic-count label instead.
      int val = Convert.ToInt32(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RilevazioniInventario, EnDeviceParameterFuncion.Inventario));
      // With no warehouses loaded, the form stays empty: neither the search box nor the count
      // controls are added.
      if (this.listaMagazzini == null)
        return;
      // Codes are compared as strings, so a stored "3" matches a warehouse with Code 3.
      this.magazzinoSelezionato = ((IEnumerable<Magazzini>) this.listaMagazzini).Where<Magazzini>((Func<Magazzini, bool>) (M => M.Code.ToString() == valSel)).FirstOrDefault<Magazzini>();
      if (this.magazzinoSelezionato != null)
        this.txtMagazzino.Text = this.magazzinoSelezionato.Description;
      // Created even when it is not shown, so ControlloSelezione can always read its Text, which
      // is empty in automatic mode.
      this.txtRilevazione = new TextBox("N.Rilevazione", val > 0 ? val.ToString() : "", "", slc_COLORE_POPUP, new int?(), new int?());
      this.txtRilevazione.TextChange += new OnChange(this.TxtRilevazione_TextChange);
      this.ContentInput.Children.Add((View) this.txtMagazzino);
      if (val > 0)
      {
        this.ContentInput.Children.Add((View) this.txtRilevazione);
      }
      else
      {
        lblNoStart.Text = App.BL.Get_LabelText((object) this, "RILEVAZIONE", "RILEVAZIONE \"AUTOMATICA\"");
        this.ContentInput.Children.Add((View) lblNoStart);
      }
    }

    /// <summary>
    /// Builds one item per warehouse: Code 3 with description "Centrale" gives value "3" and text
    /// "3-Centrale". Each item matching the stored code is then selected through
    /// txtMagazzino_selectedItem, which stores that code again.
    /// </summary>
    private void GetDeviceParameters()
    {
      this.listaMagazzini = App.BL.Client.client_Products.Get_Magazzino(true, false);
      if (this.listaMagazzini == null)
        return;
      List<PageSearch_ListItem> listMagazzini = new List<PageSearch_ListItem>();
      foreach (Magazzini magazzini in this.listaMagazzini)
      {
        PageSearch_ListItem pageSearch_ListItem = new PageSearch_ListItem()
        {
          Value = magazzini.Code.ToString(),
          Text = magazzini.Code + "-" + magazzini.Description
        };
        // The entry with code 0 and an empty description becomes a blank item, so a blank stored
        // code selects it.
        if (magazzini.Description == "" && magazzini.Code == 0)
        {
          pageSearch_ListItem.Text = "";
          pageSearch_ListItem.Value = "";
        }
        listMagazzini.Add(pageSearch_ListItem);
      }
      foreach (PageSearch_ListItem pageSearch_ListItem in listMagazzini)
      {
        if (pageSearch_ListItem.Value == App.BL.Get_DeviceParameter(EnDeviceParameter.Inventario_CodiceMagazzino, EnDeviceParameterFuncion.CaricoInventario))
        {
          this.txtMagazzino.SelectedValue = pageSearch_ListItem;
          this.txtMagazzino.Text = pageSearch_ListItem.Text;
          this.txtMagazzino_selectedItem(pageSearch_ListItem, (object) null);
        }
      }
    }

    /// <summary>
    /// Only whole numbers from 1 to 5 are kept as RilevazioniInventario, and they are saved on each
    /// change. For example, "2" is stored, while "7" or "abc" shows the alert and clears the box.
    /// Blank input is ignored.
    /// </summary>
    private void TxtRilevazione_TextChange(string value)
    {
      try
      {
        if (!(value.Trim() != ""))
          return;
        int int32 = Convert.ToInt32(value);
        if (int32 < 1 || int32 > 5)
        {
          App.displayAlert("Attenzione", "Sono ammessi valori da 1 a 5", "OK");
          this.txtRilevazione.Text = "";
          return;
        }
        App.BL.Set_DeviceParameter(EnDeviceParameter.RilevazioniInventario, int32.ToString(), EnDeviceParameterFuncion.Inventario);
      }
      catch
      {
        // Non-numeric text ends up here, with the same alert and clearing as an out-of-range
        // number.
        App.displayAlert("Attenzione", "Sono ammessi valori da 1 a 5", "OK");
        this.txtRilevazione.Text = "";
      }
    }

    /// <summary>
    /// If the item's value matches no code in listaMagazzini, magazzinoSelezionato becomes null,
    /// yet the text and the stored code still change.
    /// </summary>
    private void txtMagazzino_selectedItem(PageSearch_ListItem item, object source)
    {
      this.magazzinoSelezionato = ((IEnumerable<Magazzini>) this.listaMagazzini).Where<Magazzini>((Func<Magazzini, bool>) (M => M.Code.ToString() == item.Value)).FirstOrDefault<Magazzini>();
      this.txtMagazzino.Text = item.Text;
      App.BL.Set_DeviceParameter(EnDeviceParameter.Inventario_CodiceMagazzino, item.Value, EnDeviceParameterFuncion.CaricoInventario);
    }

    /// <summary>
    /// Fills the search box's list. It returns every warehouse whatever the typed text, and as a
    /// side effect reselects the stored code. Unlike GetDeviceParameters, code 0 with an empty
    /// description appears here as "0-" with value "0", not as a blank item.
    /// </summary>
    private List<PageSearch_ListItem> txtMagazzino_binding(string text)
    {
      this.listaMagazzini = App.BL.Client.client_Products.Get_Magazzino(true, false);
      List<PageSearch_ListItem> pageSearchListItemList = new List<PageSearch_ListItem>();
      foreach (Magazzini magazzini in this.listaMagazzini)
        pageSearchListItemList.Add(new PageSearch_ListItem()
        {
          Value = magazzini.Code.ToString(),
          Text = magazzini.Code + "-" + magazzini.Description
        });
      PageSearch_ListItem pageSearchListItem = ((IEnumerable<PageSearch_ListItem>) pageSearchListItemList).Where<PageSearch_ListItem>((Func<PageSearch_ListItem, bool>) (M => M.Value == App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Inventario_CodiceMagazzino, EnDeviceParameterFuncion.CaricoInventario))).FirstOrDefault<PageSearch_ListItem>();
      if (pageSearchListItem != null)
      {
        this.txtMagazzino.Text = pageSearchListItem.Text;
        this.txtMagazzino.SelectedValue = pageSearchListItem;
        this.txtMagazzino_selectedItem(pageSearchListItem, (object) null);
      }
      return pageSearchListItemList;
    }

    public void LoadControlMenu()
    {
      // The handler is removed before it is added, so it is attached exactly once to this new menu
      // instance.
      Chiamata_ControlMenu chiamata_ControlMenu = new Chiamata_ControlMenu(this.GetControlMenuItems());
      chiamata_ControlMenu.Tapped -= new EventHandler<Chiamata_ControlMenuEventArgs>(this._ControlMenu_Tapped_);
      chiamata_ControlMenu.Tapped += new EventHandler<Chiamata_ControlMenuEventArgs>(this._ControlMenu_Tapped_);
      this.ControlBar.Children.Clear();
      this.ControlBar.Children.Add((View) chiamata_ControlMenu);
    }

    private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
    {
      // Operazione holds the enum boxed as object; values other than Avanti and Impostazioni do
      // nothing.
      switch ((EnMenuInventarioSeleziona) e.Item.Operazione)
      {
        case EnMenuInventarioSeleziona.Avanti:
          this.ControlloSelezione();
          break;
        case EnMenuInventarioSeleziona.Impostazioni:
          this.Impostazioni();
          break;
      }
    }

    /// <summary>
    /// Settings comes first, then Avanti. Labels are looked up by enum name, with Italian defaults.
    /// </summary>
    public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
    {
      return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
      {
        new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
        {
          BackgroundColor = Color.Transparent,
          IconImage = "ico_settings.gif",
          Operazione = (object) EnMenuInventarioSeleziona.Impostazioni,
          Text = App.BL.Get_LabelText((object) this, EnMenuInventarioSeleziona.Impostazioni.ToString(), "Impostazioni")
        },
        new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
        {
          BackgroundColor = Color.Transparent,
          IconImage = "ico_menu_inizia.png",
          Operazione = (object) EnMenuInventarioSeleziona.Avanti,
          Text = App.BL.Get_LabelText((object) this, EnMenuInventarioSeleziona.Avanti.ToString(), "Avanti")
        }
      };
    }

    public void OnLoad()
    {
    }

    public void ControlloSelezione()
    {
      // Only the displayed text is checked here; the selected value is checked further down.
      if (this.txtMagazzino.Text == "")
      {
        App.displayMessage((Page) this, "Attenzione", "Attenzione: Magazzino non indicato.", "Cancel");
      }
      else
      {
        // Stays -1 when the box is empty, as in automatic mode, or holds no number. It is passed
        // unchanged to the count page.
        int result = -1;
        try
        {
          result = Convert.ToInt32(this.txtRilevazione.Text);
        }
        catch
        {
        }
        // A blank selected value, such as the blank code-0 item, returns without any message.
        if (!(this.txtMagazzino.SelectedValue.Value != ""))
          return;
        // A fresh list is queried, so a warehouse that is no longer returned since the form loaded
        // is refused.
        if (((IEnumerable<Magazzini>) App.BL.Client.client_Products.Get_Magazzino(true, false)).Where<Magazzini>((Func<Magazzini, bool>) (M => M.Code.ToString() == this.txtMagazzino.SelectedValue.Value)).FirstOrDefault<Magazzini>() == null)
        {
          App.displayMessage((Page) this, "Attenzione", "Magazzino non utilizzabile", "Cancel");
        }
        else
        {
          // The page receives magazzinoSelezionato rather than the entry just fetched for the
          // check.
          Page_Inventario_Rilevazione_Articolo rilevazioneArticolo = new Page_Inventario_Rilevazione_Articolo(this.magazzinoSelezionato, result, false);
          rilevazioneArticolo.pageModalBase = RootPage.NavigateToPopup((Page) rilevazioneArticolo);
        }
      }
    }

    public void Impostazioni()
    {
      Page_Inventario_Impostazioni inventarioImpostazioni = new Page_Inventario_Impostazioni();
      inventarioImpostazioni.pageModalBase = RootPage.NavigateToPopup((Page) inventarioImpostazioni);
      // When the popup closes, OnInit rebuilds the form, so device parameters stored meanwhile are
      // read again.
      inventarioImpostazioni.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);
    }

    private void PageModalBase_OnClose(object param, bool saved, Action callback)
    {
      // Runs whether or not the settings were saved; param and callback are not used.
      this.OnInit();
    }
  }
}
