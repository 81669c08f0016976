/*
 * Shows a legend in a modal page: each Leggenda in the list becomes a coloured row holding a 40x40
 * icon beside a bold title and a description, and the rows are stacked inside the scroll view. A
 * control bar offers one Close item, which closes the hosting modal. The constructor stores the
 * list, Init (reached through OnInit) styles the page, hooks the modal's OnClose, copies the title
 * and shows a loading placeholder, and OnLoad then builds the rows and the menu. pageModalBase has
 * to be assigned before Init runs and before Close is tapped, because both dereference it.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.MasterDetail;
using Xamarin.Forms;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_Leggenda : ContentPage, Base.IPage, Base.IPageModal
    {
        private Page Page { get; set; }

        /// <summary>
        /// Assigned from outside; Init and the Close tap use it directly, so a null value there
        /// throws NullReferenceException.
        /// </summary>
        public ModalPage pageModalBase { get; set; }


        #region PROPERTIES
        /// <summary>
        /// Holds the list passed to the constructor; OnLoad iterates it, so null makes OnLoad throw
        /// while an empty list gives an empty table.
        /// </summary>
        private List<Leggenda> ListOggetti { get; set; }
        /// <summary>
        /// Rebuilt by every OnLoad call as the wrapper around the row table.
        /// </summary>
        StackLayout detail;
        #endregion

        #region CONTROL

        public Page_Leggenda(List<Leggenda> listOggetti)
        {
            InitializeComponent();

            this.ListOggetti = listOggetti;
            
        }
        #endregion

        #region Control Menu
        public void LoadControlMenu()
        {
            // The Tapped handler casts each item's Operazione to EnLeggenda; only Chiudi has a
            // case, so any other value is ignored.
            Control.Chiamata_ControlMenu ControlMenu = new Control.Chiamata_ControlMenu(GetControlMenuItems());

            ControlMenu.Tapped += (sender, e) =>
            {
                Model.EnLeggenda operation = ((Model.EnLeggenda)e.Item.Operazione);
                switch (operation)
                {
                    case Model.EnLeggenda.Chiudi:

                         pageModalBase.Close();

                        break;
                }

            };

            // Clearing first keeps repeated OnLoad calls from stacking several menus in the bar.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(ControlMenu);
        }
        public List<Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // A single Close item, whose label text is looked up through App.BL.Get_LabelText for
            // this page and the Chiudi key.
            List<Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>() {
                        
                        new Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem(){ BackgroundColor=Color.Transparent,
                                                                                        IconImage="ico_chiudi.png",
                                                                                        Operazione=Model.EnLeggenda.Chiudi,
                                                                                        Text= App.BL.Get_LabelText(this, Model.EnLeggenda.Chiudi.ToString(), "Chiudi")},


                    };
            return items;
        }


        #endregion

        #region INIT


        public void Init()
        {
            this.Style = Control.AppStyle.PageStyle;
            // Each Init call adds another subscription, so running Init twice attaches the handler
            // twice.
            this.pageModalBase.OnClose += PageModalBase_OnClose;
            // The title is copied once here; a later change to this.Title does not reach the
            // modal.
            this.pageModalBase.Title =  this.Title;
            Content.BackgroundColor = Control.AppStyle.PageBG_color;
            // Content is the XAML's StackLayout named "Content", which hides the page's Content: this
            // sets that field only, and the page keeps the XAML layout until OnLoad fills it.
            this.Content = new StackLayout() { BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = 
                { MasterDetail.RootPage.InitLoading() }
            }; 
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {

        }
        #endregion
        
        #region ON LOAD

        /// <summary>
        /// The reload flag is not read; every call rebuilds the whole layout from ListOggetti.
        /// </summary>
        public void OnLoad(bool reload)
        {

            StackLayout content = null;

            var tbl = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };




            // Each item becomes content (background from colorHex) holding st_Icon, a horizontal
            // row with the image first and then stacktext with the title above the description.
            foreach (Leggenda item in ListOggetti)
            {

                // agg testo


                StackLayout stacktext = new StackLayout()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.White

                };


                Label titolo = new Label
                {
                    Text = item.Title,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    TextColor = Color.Black
                    
                };

                Label testo = new Label
                {
                    Text = item.Descrizione,
                    TextColor = Color.Black

                };




                stacktext.Children.Add(titolo);
                stacktext.Children.Add(testo);


                StackLayout st_Icon = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    Padding = new Thickness(10, 0, 0, 0)

                };

                // agg immagine
                st_Icon.Children.Add(new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    Source = string.IsNullOrEmpty(item.Image) ? "" : item.Image,
                    HeightRequest = 40,
                    WidthRequest = 40
                });


                // Color.FromHex turns a string such as "#FF0000" into a red background for the
                // row.
                content = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 0, 0, 0),
                    BackgroundColor = Color.FromHex(item.colorHex)

                };


                st_Icon.Children.Add(stacktext);
                // This sets the same left padding of 10 that the initializer already gave.
                st_Icon.Padding = new Thickness(10, 0, 0, 0);

                content.Children.Add(st_Icon);

                tbl.Children.Add(content);



            }
            detail = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };


            // tbl was created at the start of this method, so this branch always adds it.
            if (tbl != null)
                detail.Children.Add(tbl);

            // When the current scroll content is a StackLayout its children are cleared, and if
            // that throws, a fresh layout holding detail is put in its place.
            if (scrollContent.Content is StackLayout)
            {
                try
                {
                    ((StackLayout)scrollContent.Content).Children.Clear();
                }
                catch
                {// Avviene al cambio di orientamento dove il componente non è uguale
                    scrollContent.Content = new StackLayout() { BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children =
                    { detail }
                    };
                }
            }


            // Whatever the previous step left, the scroll content is replaced here by a new layout
            // with the page background that wraps detail, and the menu is rebuilt afterwards.
            this.scrollContent.Content = new StackLayout() { BackgroundColor = Control.AppStyle.PageBG_color, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children =
                        { detail }
                    };
            LoadControlMenu();

        }


        /// <summary>
        /// Delegates to OnLoad(false), which gives the same result as OnLoad(true) because the flag
        /// is unused.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(false);
        }

        
        #endregion

        /// <summary>
        /// Page setup entry point that simply runs Init.
        /// </summary>
        public void OnInit()
        {
            this.Init();
        }
    }
}
