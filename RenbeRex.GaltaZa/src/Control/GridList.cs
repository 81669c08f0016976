/*
 * Renders a list of service calls as rows. Each Chiamata_Item wraps a model record plus a
 * StatoChiamata. ChiamateListView gives every row a ChiamataView cell, which builds its layout
 * once its BindingContext is a Chiamata_Item. load lays out three views in a grid: a coloured
 * status strip (ContentChiamataView), a title block (TitleChiamataView) and a details block
 * (CentralContentChiamataView), and each reads fields straight from the wrapped record.
 * DataTemplateSelectorExtension is a XAML markup extension that hands out empty ViewCells. When a
 * cell receives a binding context, it looks up a DataTemplate keyed by that context's type name,
 * first in the page's resources and then in the application's, and copies the template's view into
 * the cell.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Control
{
    /// <summary>
    /// Holds only the nested types below; it has no fields, and its constructor does nothing.
    /// </summary>
    class GridList
    {
        public GridList()
        {

        }

        /// <summary>
        /// Row item for ChiamateListView. The views below take their text from the record in
        /// chiamata and their strip colour and status text from Stato.
        /// </summary>
        public class Chiamata_Item
        {
            /// <summary>
            /// Must be non-null before a ChiamataView is loaded, because TitleChiamataView and
            /// CentralContentChiamataView dereference it directly.
            /// </summary>
            public RenbeRex.ZenteniaMobile.Model.Lista_Chiamate_Item chiamata { get; set; }
            public StatoChiamata Stato { get; set; }
            public FileImageSource StatusMessageFileSource { get; set; }
            public FileImageSource ActionMessageFileSource { get; set; }

            public FormattedString Title { get; set; }
            public string Description { get; set; }

            public ContentView MessageView { get; set; }

            public ContentView ActionView { get; set; }
            public DateTime DueDate { get; set; }

            public int DirationInMinutes { get; set; }
        }

        /// <summary>
        /// When Page is set, that page's resources are searched before the application's; when it
        /// is null, only application resources are searched.
        /// </summary>
        public class DataTemplateSelectorExtension : IMarkupExtension
        {
            // Lets the user specify a page to search in
            public Page Page { get; set; }

            public object ProvideValue(IServiceProvider serviceProvider)
            {
                // This selector factory hooks the BindingContextChanged if it finds
                // a declared ViewCell. The logic for FindDataTemplateByName then executes
                // when the ViewCell is assigned a BindingContext
                // see http://forums.xamarin.com/discussion/comment/56470
                return new DataTemplate(GetHookedCell);
            }


            /// <summary>
            /// Every cell created from this extension is hooked to the same instance, so all of
            /// them share its Page setting.
            /// </summary>
            Cell GetHookedCell()
            {
                var viewCell = new ViewCell(); // This will be replaced by the templated content fetched below
                viewCell.BindingContextChanged += OnBindingContextChanged;
                return viewCell;
            }

            /// <summary>
            /// A resource stored under the name that is not a DataTemplate is skipped rather than
            /// returned. For example, if the page holds a Style under "Chiamata_Item", the search
            /// goes on to the application resources. Null means neither dictionary had a template
            /// under that name.
            /// </summary>
            DataTemplate FindDataTemplateByName(string name)
            {
                object res;
                if ((Page != null)
                    && Page.Resources != null
                    && Page.Resources.TryGetValue(name, out res))
                {
                    var pageMatch = res as DataTemplate;
                    if (pageMatch != null)
                    {
                        return pageMatch;
                    }
                }
                if ((Application.Current.Resources != null)
                    && Application.Current.Resources.TryGetValue(name, out res))
                {
                    var appMatch = res as DataTemplate;
                    if (appMatch != null)
                    {
                        return appMatch;
                    }
                }

                return null;
            }

            /// <summary>
            /// A null context returns early and leaves the cell's current view unchanged. The
            /// lookup key is the unqualified type name, so a Chiamata_Item context searches for the
            /// key "Chiamata_Item", and types with the same name in different namespaces resolve to
            /// the same template.
            /// </summary>
            internal void OnBindingContextChanged(object sender, EventArgs e)
            {
                var viewCell = (ViewCell)sender;
                object bc = viewCell.BindingContext;
                if (bc == null)
                {
                    return;
                }
                DataTemplate match = null;
                // see if the BindingContext type is an exact match
                match = FindDataTemplateByName(bc.GetType().Name);
                if (match != null)
                {
                    // The template's content must be a ViewCell, otherwise this cast throws an
                    // InvalidCastException. Only the template cell's View is copied, so properties
                    // set on the template cell itself are not carried over.
                    viewCell.View = ((ViewCell)match.CreateContent()).View;
                }
            }
        }

        public class ChiamateListView : ListView {


           

            /// <summary>
            /// The list is used directly as ItemsSource. List&lt;T&gt; raises no collection-change
            /// notifications, so items added to data later are not displayed until ItemsSource is
            /// reassigned.
            /// </summary>
            public ChiamateListView(List<Chiamata_Item> data)
            {
                this.ItemsSource = data;
                this.VerticalOptions = LayoutOptions.FillAndExpand;
                this.BackgroundColor = Color.Transparent;

                this.ItemTemplate = new DataTemplate(typeof(Chiamata_Item));
                this.ItemTemplate = new DataTemplate(() =>
                  {

                      var aa = new Label();
                      aa.SetBinding(Label.TextProperty, "Name");

                      aa.Text = "aaaa";

                      // The parameterless ChiamataView never calls load, so the cell loads its
                      // layout once a binding context arrives.
                      var _view = new ChiamataView() ;
                      // The ListView sets each row's item as the cell's BindingContext. Any other
                      // context, null included, leaves the cell without a view. Every change that
                      // carries a Chiamata_Item rebuilds the whole grid through load.
                      _view.BindingContextChanged += (s, e) =>
                      {
                          var item = _view.BindingContext as Chiamata_Item;
                          if (item != null)
                          {
                              _view._chiamata = item;
                              _view.load();
                          }
                      };

                      return _view;
                  });


            }

            void ChiamateListView_ChildAdded(object sender, ElementEventArgs e)
            {
            }

        }

        /// <summary>
        /// A solid box whose colour comes from the call's state; for example, Stato = Sospesa picks
        /// Stato_ChiamateSospese_Color. Nothing, or any value outside the named cases, falls to the
        /// default colour.
        /// </summary>
        public class ContentChiamataView : ContentView
        {
            public ContentChiamataView(Chiamata_Item chiamata)
            {

                var box1 = new BoxView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill };
                switch (chiamata.Stato)
                {

                    case StatoChiamata.Chiusa: box1.BackgroundColor = AppStyle.Stato_ChiamateChiuse_Color; break;
                    case StatoChiamata.Accettata: box1.BackgroundColor = AppStyle.Stato_ChiamateAccettate_Color; break;
                    case StatoChiamata.DaAccettare: box1.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color; break;
                    case StatoChiamata.Sospesa: box1.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color; break;
                    case StatoChiamata.Rifiutata: box1.BackgroundColor = AppStyle.Stato_ChiamateRifiutate_Color; break;
                    case StatoChiamata.NonAssegnata: box1.BackgroundColor = AppStyle.Stato_ChiamateNonAssegnate_Color; break;

                    default: box1.BackgroundColor = AppStyle.Stato_ChiamateDefault_Color; break;


                }





                this.Content = box1;
            }
        }
        /// <summary>
        /// TitleChiamataView shows these member names as text through ToString, so renaming a
        /// member changes what the user sees.
        /// </summary>
        public enum StatoChiamata { Chiusa, Sospesa, DaAccettare, Accettata, Rifiutata, NonAssegnata, Nothing };


        /// <summary>
        /// There are two ways to build a cell: the constructor that takes an item builds it at
        /// once, while the parameterless one waits for load to be called later.
        /// </summary>
        public class ChiamataView : ViewCell
        {
            /// <summary>
            /// load reads this property, so it must be assigned before load runs.
            /// </summary>
            public Chiamata_Item _chiamata { get; set; }

            public ChiamataView()
            {

            }
            public ChiamataView(Chiamata_Item chiamata)
            {

                this._chiamata = chiamata;
                this.load();
            }

            /// <summary>
            /// Builds a two-row, two-column grid. Column 0 is a 4-unit strip and column 1 takes the
            /// remaining width. The grid's background is the border colour, and together with the
            /// 1-unit spacing and padding it shows as lines between the cells. Each call replaces
            /// the cell's View with a new grid.
            /// </summary>
            public void load()
            {


                var grid = new Grid { Padding = new Thickness(0, 1, 1, 1), RowSpacing = 1, ColumnSpacing = 1, BackgroundColor = AppStyle.Chiamate_BorderColor, VerticalOptions = LayoutOptions.FillAndExpand };

                // With GridUnitType.Auto, each row takes the height of its content.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70, GridUnitType.Auto) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30, GridUnitType.Auto) });

                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Absolute) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                // Spanning:

                grid.Children.Add(new ContentChiamataView(_chiamata), 0, 1, 0, 2);
                grid.Children.Add(new ContentChiamataView(_chiamata), 0, 1);
                // The title sits top-right and the details sit bottom-right, next to the status
                // strip that spans both rows of column 0.
                grid.Children.Add(new TitleChiamataView(_chiamata), 1, 0);
                grid.Children.Add(new CentralContentChiamataView(_chiamata), 1, 1);



                View = grid;
            }
        }

        /// <summary>
        /// Stacks five labels: the status name, the address, the reason, the opening date with the
        /// call number, and the client.
        /// </summary>
        public class TitleChiamataView : ContentView
        {
            public TitleChiamataView(Chiamata_Item chiamata)
            {
                this.BackgroundColor = AppStyle.List_Item_BG_Color;

                var label_01 = new Label { FormattedText = chiamata.chiamata.Impianto_Indirizzo, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = AppStyle.List_Font_Bold_Color };
                var label_02 = new Label { FormattedText = chiamata.chiamata.Chiamata_Motivazione, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = AppStyle.List_Font_Color };;
                var statoChiamata = new Label { Text = chiamata.Stato.ToString(), FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), TextColor = AppStyle.List_Font_Color };;
                var label_03 = new Label { Text = "Data apertura:" + chiamata.chiamata.Chiamata_DataApertura + " - Chiamata N°" + chiamata.chiamata.Chiamata_Numero.ToString(), FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), TextColor = AppStyle.List_Font_Color }; ;
                // String concatenation renders a null field as empty, so a null client name
                // produces just "Cliente:".
                var label_04 = new Label { Text = "Cliente:" + chiamata.chiamata.Cliente_NomeCompleto, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), TextColor = AppStyle.List_Font_Color }; ;

                var stackLay1 = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,

                    Children = { statoChiamata, label_01, label_02, label_03, label_04 }
                };

                this.Content = stackLay1;
            }

        }



        /// <summary>
        /// Stacks six small labels with the installation, contract and visit details of the wrapped
        /// record.
        /// </summary>
        public class CentralContentChiamataView : ContentView
        {


            public CentralContentChiamataView(Chiamata_Item chiamata)
            {
                this.BackgroundColor = AppStyle.List_Item_BG_Color;

                var brand = new Label { Text = "Giorni tra visite:" + chiamata.chiamata.Chiamata_GiorniTraVisite, TextColor = AppStyle.List_Font_Color, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))};
                var matricola = new Label { Text = "Matr." + chiamata.chiamata.Impianto_Matricola, TextColor = AppStyle.List_Font_Color, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                var codFabbrica = new Label { Text = "Cod. fabbr." + chiamata.chiamata.Impianto_CodFabbr, TextColor = AppStyle.List_Font_Color, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                var tipoContratto = new Label { Text = "Tipo contratto." + chiamata.chiamata.Impianto_TipoContratto, TextColor = AppStyle.List_Font_Color, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                var label_03 = new Label { Text = "Data massima prossima visita semestrale " + chiamata.chiamata.Chiamata_DataProxVisitaSemestrale, TextColor = AppStyle.List_Font_Color, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                var label_04 = new Label { Text = "Ultima visita manutenzione:" + chiamata.chiamata.Chiamata_DataUltimaVisitaManutenzione, TextColor = AppStyle.List_Font_Color, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };

                // The left padding of 10 matches the title block, so the text in both right-hand
                // cells lines up.
                var stackLay1 = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,

                    Children = { brand, matricola, codFabbrica, tipoContratto, label_03, label_04 }
                };

                this.Content = stackLay1;
            }
        }



    }
}
