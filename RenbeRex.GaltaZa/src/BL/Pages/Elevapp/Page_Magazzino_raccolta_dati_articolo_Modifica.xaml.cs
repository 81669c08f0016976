/*
 * Lets the user change the quantity of one read article, or delete it, from a modal page. The
 * constructor keeps the article. OnInit needs pageModalBase to be set already: it builds the title
 * and subtitle, swaps in a new stepper tied to the quantity, and appends a menu. Taps on that menu
 * send the save or delete to App.BL.Client.client_Products and close the modal. Stepper changes
 * write straight into the article object, so Salva sends whatever quantity was last set.
 */
using RenbeRex.GaltaZa.BL.Model;

using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using static RenbeRex.GaltaZa.Control.Chiamata_ControlMenu;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_Magazzino_raccolta_dati_articolo_Modifica : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {

        #region public

        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase { get; set; }

        #endregion

        #region private
        /// <summary>
        /// Edited in place: Stepper_ValueChanged writes its Quantita, and the menu handler sends
        /// its Id and Quantita.
        /// </summary>
        RenbeRex.AppMag.Model.ArticoloLetto_ListItem ArticoloLetto { get; set; }
        private string DescrizioneModi { get; set; }
        #endregion

        public Page_Magazzino_raccolta_dati_articolo_Modifica(RenbeRex.AppMag.Model.ArticoloLetto_ListItem articoloLetto)
        {
            this.ArticoloLetto = articoloLetto;
            InitializeComponent();
                       
        }

        public void OncInit()
        {
        }


        public List<Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // Each item's text is looked up by page and operation name. The third item sets none
            // of Operazione, text or icon.
            return new List<Chiamata_ControlMenuItem>
            {
            new Chiamata_ControlMenuItem { BackgroundColor=Color.Transparent, IconImage="ico_menu_salva.png", Operazione=EnArticoloModifica.Salva, Text=App.BL.Get_LabelText(this, EnArticoloModifica.Salva.ToString(),"Salva")},
            new Chiamata_ControlMenuItem { BackgroundColor=Color.Transparent, IconImage="ico_menu_elimina.png", Operazione=EnArticoloModifica.Elimina, Text=App.BL.Get_LabelText(this, EnArticoloModifica.Elimina.ToString(),"Elimina")},
            new Chiamata_ControlMenuItem()
            };
        }

        private void Stepper_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Each step rewrites the article's quantity and the label, so from the first change
            // on, the label follows the stepper.
            ArticoloLetto.Quantita = e.NewValue;
            lblQuanti.Text = string.Format("Quantità: {0}", ArticoloLetto.Quantita);
        }
        public void Load()
        {
            this.Style = RenbeRex.GaltaZa.Control.AppStyle.PageStyle;
        }

        public void OnInit()
        {
            
            this.Title = App.BL.Get_LabelText(this, "Title", "Modifica articolo"); 
            // The subtitle text may contain the {Articolo.Descrizione} placeholder, which is
            // replaced by the article description. pageModalBase is dereferenced here, so it must
            // be assigned before OnInit runs.
            pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle", "{Articolo.Descrizione}").Replace("{Articolo.Descrizione}", ArticoloLetto.Description);

            // Replaces whatever scrollContent held with an empty, padded vertical stack.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 10, 10)
            };

            // Value is set before the range, so it is clamped first to the default maximum of 100
            // and then to 50. For example, a stored quantity of 120 shows as 50, and the
            // ValueChanged handler is not yet attached to record that. It takes the place of the
            // page's own stepper, so the one shown is the one that records the quantity.
            int shown = Content.Children.IndexOf(stepper);
            stepper = new Stepper
            {
                Value = ArticoloLetto.Quantita,
                Minimum = 0,
                Maximum = 50,
                Increment = 1
            };
            // IndexOf gives -1 when the page's stepper is not a child of Content. So that stepper
            // must be in Content.Children for this replacement to work.
            Content.Children[shown] = stepper;

            // Attached only after Value is set, so the initial value assignment does not write
            // back to the article.
            stepper.ValueChanged += Stepper_ValueChanged;

            // Shows the stored quantity, not the stepper's clamped value. With 120 stored, the
            // label reads 120 while the stepper reads 50.
            lblQuanti.Text = string.Format("Quantità: {0}", ArticoloLetto.Quantita);



            Chiamata_ControlMenu ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            // Removing before adding leaves exactly one subscription of this handler.
            ControlMenu.Tapped -= _ControlMenu_Tapped_;
            ControlMenu.Tapped += _ControlMenu_Tapped_;
            Content.Children.Add(ControlMenu);

        }

        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            // Any other operation falls through with no action and leaves the modal open.
            switch (e.Item.Operazione)
            {
                case EnArticoloModifica.Salva:
                    // Sends the quantity last written by the stepper, then closes the modal.
                    App.BL.Client.client_Products.ModificaArticoloLetto(ArticoloLetto.Id, ArticoloLetto.Quantita);
                    pageModalBase.Close();
                    break;

                case EnArticoloModifica.Elimina:
                    App.BL.Client.client_Products.EliminaArticoloLetto(ArticoloLetto.Id);
                    pageModalBase.Close();
                    break;


            }


        }

        #region Metodi
        public void OnLoad()
        {
            // Applies the page style.
            this.Load();
        }

        #region Binding                      
        /// <summary>
        /// Invocato quando tutti i controlli sono stati valorizzati
        /// </summary>
        public event DataBound binding;
        #endregion
   
        #endregion


    }
}
