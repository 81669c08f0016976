/*
 * Builds a vertical list of tappable rows from menu item descriptions and raises Tapped with the
 * item of the touched row. The list background is gray with 2 units of spacing, so the gaps
 * between rows show as thin gray separators. Each row is a status container in
 * BackgroundColorStato whose 4-unit left padding leaves a coloured strip beside a white info
 * block. The info block requests a height of 60 and holds the item text plus its subtext when
 * present. The list is built once in the constructor, so later changes to the items are not shown.
 */
namespace RenbeRex.GaltaZa.Control
{
    using System;
    using Xamarin.Forms;


    public class ListDetail_MenuTappedEventArgs : EventArgs
    {
        public ListDetail_MenuItem Menu { get; set; }
        public ListDetail_MenuTappedEventArgs(ListDetail_MenuItem menu)
        {
            Menu = menu;
        }
    }

    /// <summary>
    /// Id and NavigateType play no part in the layout; they reach Tapped handlers through the event
    /// args.
    /// </summary>
    public class ListDetail_MenuItem
    {

        public string Text { get; set; }
        public string Id { get; set; }
        public Color BackgroundColor { get; set; }
        public Color BackgroundColorStato { get; set; }
        public Type NavigateType { get; set; }
        public string SubText { get; set; }
    }

    public class ListDetail_Menu : ContentView
    {
        public event EventHandler<ListDetail_MenuTappedEventArgs> Tapped;
        public ListDetail_Menu(System.Collections.Generic.List<ListDetail_MenuItem> menuItems) : this(menuItems, Color.White)
        {
        }

        public ListDetail_Menu(System.Collections.Generic.List<ListDetail_MenuItem> menuItems, Color Color)
        {
            var stack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Gray,
               Spacing=2,
            };
            foreach (ListDetail_MenuItem item in menuItems)
            {
                var mainContent = new StackLayout
                {
                    Spacing=0,
                    BackgroundColor =Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // Only the left padding is non-zero, so the white info block covers the status
                // colour everywhere except a 4-unit strip on the left edge.
                var containerStato = new StackLayout
                {
                    BackgroundColor = item.BackgroundColorStato,
                    
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding=new Thickness(4,0,0,0)
                };


                mainContent.Children.Add(containerStato);

                var containerInfo = new StackLayout
                {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest= 60,
                };
                containerStato.Children.Add(containerInfo);

                var tapped = new TapGestureRecognizer();
                // Each row's handler closes over its own item. The event is copied to a local
                // before the null check, so an unsubscribe between the check and the call cannot
                // leave a null invocation.
                tapped.Tapped += (s, e) =>
                {
                    var handler = Tapped;
                    if (handler != null) handler(this, new ListDetail_MenuTappedEventArgs(item));

                };
                tapped.Tapped -= (s, e) => {
                  
                };
                // The recognizer sits on the row's outer stack, so a tap anywhere in the row,
                // including the status strip, reports the item.
                mainContent.GestureRecognizers.Add(tapped);

                var lblRagSociale = new Label()
                {
                    Text = item.Text,HorizontalTextAlignment= TextAlignment.Start,
                    HorizontalOptions= LayoutOptions.FillAndExpand,
                     VerticalTextAlignment= TextAlignment.Center,
                    TextColor= Color.FromHex("#503026"),
                };
                lblRagSociale.Style = AppStyle.List_Font_Bold_Style;
                containerInfo.Children.Add(lblRagSociale);

              


                // Rows with a null or empty SubText get no second label and show only the main
                // text.
                if (!string.IsNullOrEmpty(item.SubText))
                {
                    var lblMenuMagazzino = new Label()
                    {
                        Text = item.SubText,
                        HorizontalTextAlignment = TextAlignment.Start,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalTextAlignment= TextAlignment.Center,
                    };
                    lblMenuMagazzino.Style = AppStyle.List_Font_SubText_Style;
                    containerInfo.Children.Add(lblMenuMagazzino);
                }


                stack.Children.Add(mainContent);

            }

            this.Content = stack;
        }
    }
}
