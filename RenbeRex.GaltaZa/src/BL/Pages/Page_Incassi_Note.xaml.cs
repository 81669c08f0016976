/*
 * Shows a tall yellow editor for an accounting note that belongs to either a customer or an
 * administrator, with a menu to delete, cancel or save it. The constructor only stores the
 * customer, the administrator and the starting text. OnInit sets the styles, and OnLoad builds the
 * UI; the parameterless OnLoad calls it with true. Save and delete both go through
 * client_Accounting.Save_Accounting_Notes, with delete sending empty text, and both then close the
 * hosting modal page with true. The host must assign pageModalBase before any menu item is tapped.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.BL.Pages
{
    public partial class Page_Incassi_Note : ContentPage,Base.IPage,Base.IPageModal
    {
        /// <summary>
        /// Public and built in OnLoad, so it is null until OnLoad has run; Save and the tap handler
        /// both read or change its text.
        /// </summary>
        public Editor EditorNote;

        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase{ get; set; }
        public Amministrator_ListItem Amministratore { get; set; }
        public string Note { get; set; }

        public Customer_Details Cliente { get; set; }
        /// <summary>
        /// Delete checks the customer first and Save checks the administrator first, so when both
        /// are given the two actions address different owners.
        /// </summary>
        public Page_Incassi_Note(Customer_Details cliente, Amministrator_ListItem amministratore, string note)
		{
			InitializeComponent();

            this.Amministratore = amministratore;
            this.Note = note;
            this.Cliente = cliente;

		}



		public void OnInit() {
            base.Style = RenbeRex.GaltaZa.Control.AppStyle.Incassi_PageStyle;
            scrollContent.BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color;
        }

        public void OnLoad(bool reload)
        {
            
            
			// Empties the layout left by an earlier OnLoad, so rebuilding does not keep the old
			// views in the scroll area.
			if ((scrollContent.Content as StackLayout) != null)
			{
				(scrollContent.Content as StackLayout).Children.Clear();
			}

            LabelValue_Detail LblNoteDescrizione = new LabelValue_Detail("Note:", "", "lblNote", this);

            EditorNote = new Editor()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,

                Text = Note,
                TextColor = Color.Black,
                BackgroundColor = Color.FromHex("#ffde79"),
                HeightRequest = 1000
               
            };
            // A tap on the editor empties its text, so tapping into the note discards whatever it
            // showed.
            TapGestureRecognizer GestureRecognizerLogo = new TapGestureRecognizer();
            EditorNote.GestureRecognizers.Add(GestureRecognizerLogo);
            GestureRecognizerLogo.Tapped += TapEditorr_Tapped;
            
            var IconEditor =  new Frame()
            {
               Content=EditorNote,
               OutlineColor = Color.Black,
                HasShadow=true,
                Padding= new Thickness(3, 3, 3, 3)

            };
            

            var ContentEditor = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding =new Thickness(5, 0, 5, 0), 
                Children = { LblNoteDescrizione,  IconEditor }
            };




            // The scroll area gets a new stack that wraps the editor column, on the page
            // background colour.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color,
                 VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand,Padding = new Thickness(5, 0, 5, 0), Children = { ContentEditor}
            };





            Chiamata_ControlMenu _ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            _ControlMenu.Tapped += async (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                    // Operazione is cast back to the enum values set in GetControlMenuItems; a
                    // value with no case here does nothing.
                    switch ((EnMenuIncassi_Note)e.Item.Operazione)
                    {
                        
                        case EnMenuIncassi_Note.Annulla:
                            pageModalBase.Close();
                        break;
                        case EnMenuIncassi_Note.Salva:
                            Save();
                            break;
                    case EnMenuIncassi_Note.Elimina:
                        // Deletion runs only after the user confirms, and the title, message and
                        // buttons come from Get_LabelText with Italian defaults.
                        if (await MasterDetail.App.displayConfirm(MasterDetail.App.BL.Get_LabelText(this, "lblTitle_Delete", "Elimina"), MasterDetail.App.BL.Get_LabelText(this, "lblNoteDelete", "Eliminare la nota?"), MasterDetail.App.BL.Get_LabelText(this, "lblDelSi", "Si"), MasterDetail.App.BL.Get_LabelText(this, "lblDelNO", "No")))
                        {
                            if (Cliente != null)
                        {
                            // Deleting means saving empty text; the code of the missing owner is
                            // passed as the text "null".
                            MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Notes(Cliente.Code.ToString(), "null", "", Cliente.CompanyCode);
                        }
                        else if (Amministratore != null)
                        {
                            MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Notes("null", Amministratore.Code, "", Amministratore.CompanyCode);
                        }



                        // Closes with true only after confirmation, so answering No leaves the
                        // page open and unchanged.
                        pageModalBase.Close(true);
                        }

                            break;
                    }
            };

                ControlBar.Children.Add(_ControlMenu);

                // Set last, this makes the editor column the page's whole content.
                Content = ContentEditor;
               
           
        }

       

        /// <summary>
        /// Empty text is not saved and the page stays open, so a note is cleared only through
        /// Elimina. When Amministratore is null the customer branch runs, so Cliente must be set
        /// then.
        /// </summary>
        public void Save()
          {
              if (EditorNote.Text != "")
              {
                if (Amministratore != null)
                {
                    MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Notes("null", Amministratore.Code, EditorNote.Text, Amministratore.CompanyCode);
                }
                else
                {
                    MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Notes(Cliente.Code.ToString(), null, EditorNote.Text, Cliente.CompanyCode);
                }
                //per riaggiornre i dati devo passare un valore di true a valore di close    
                pageModalBase.Close(true);
              }
             
              
          }
        /// <summary>
        /// Builds the menu in the order delete, cancel, save. Each label is looked up by the enum
        /// name: for example, Salva.ToString() gives the key "Salva", whose default text is also
        /// "Salva".
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
          {

              List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> ListChiamata_ControlMenuItem = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

             
            
            

            ListChiamata_ControlMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { Operazione = EnMenuIncassi_Note.Elimina, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuIncassi_Note.Elimina.ToString(), "Elimina"), IconImage = "ico_menu_elimina.png", BackgroundColor = Color.Transparent });
            ListChiamata_ControlMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { Operazione = EnMenuIncassi_Note.Annulla , Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuIncassi_Note.Annulla.ToString(), "Annulla"), IconImage = "Ico_Annulla.png", BackgroundColor = Color.Transparent });  ;
            ListChiamata_ControlMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { Operazione = EnMenuIncassi_Note.Salva, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuIncassi_Note.Salva.ToString(), "Salva"), IconImage = "ico_menu_salva.png", BackgroundColor = Color.Transparent });

            return ListChiamata_ControlMenuItem;
          }

         void TapEditorr_Tapped(object sender, EventArgs e)
        {
            EditorNote.Text = "";
        }

        /// <summary>
        /// Entry used when no reload flag is given; it always rebuilds with reload set to true.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }
    }
}
