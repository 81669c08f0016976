/*
 * Renders a vertical list of cards, one per DataListView_ListItem, each showing the item's Row1,
 * Row2 and Row3 texts, and raises Tapped with the item when a card is tapped. Refresh builds the
 * whole view from DataSource and replaces Content; the constructor calls it once. While a tap is
 * handled, the list is disabled and a spinner is drawn over the tapped card until the Tapped
 * handlers return.
 */
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using System;
using System.Collections.Generic;
using System.Net.Http;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    /// <summary>
    /// Carries the tapped list item to Tapped subscribers.
    /// </summary>
    public class ListView_EventArgs : EventArgs
    {
        public DataListView_ListItem Item { get; set; }
        public ListView_EventArgs(DataListView_ListItem item)
        {
            Item = item;
        }

    }

    public class DataListView : ContentView
    {
        /// <summary>
        /// Assigning a new list does not redraw the control; call Refresh afterwards.
        /// </summary>
        public List<DataListView_ListItem> DataSource { get; set; }
        public DataListView_ListItem SelectedValue { get; set; }


        Image imgAction;
        Label titleLabel;
        Label valueTxt;

        Pages.SearchPage page;
        public event EventHandler<ListView_EventArgs> Tapped;
        public event ListView_SelectedItem selectedItem;

        public event DataBound binding;
        public DataListView(List<DataListView_ListItem> dataSource)
        {
            DataSource = dataSource;
            Refresh();
        }

        /// <summary>
        /// Rebuilds every card from scratch, so a second call discards the previous views and their
        /// recognizers. With an empty DataSource the content is an empty StackLayout.
        /// </summary>
        public void Refresh()
        {
            var contentLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };

            foreach (var Item in DataSource)
            {


                // An AbsoluteLayout is used so the loading indicator can sit on top of the card.
                var containerLayout = new AbsoluteLayout();

                //LoadingIndicator
                ActivityIndicator LoadingIndicator = new ActivityIndicator
                {
                    IsEnabled = false,
                    IsRunning = false,
                    IsVisible = false,

                    Color = Color.Red,
                    BackgroundColor = Color.Gray,
                    Opacity = 0.6,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 40,
                    WidthRequest = 40,
                };
                containerLayout.Children.Add(LoadingIndicator);



                var contentStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.FromHex("#ececec"),
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 2)
                };
                var rowStackLayout = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(5, 0, 0, 0)
                };
                var BoxGrid = new Grid()
                {
                    Padding = new Thickness(0, 1, 1, 1),
                    RowSpacing = 1,
                    ColumnSpacing = 1,
                    BackgroundColor = AppStyle.Chiamate_BorderColor,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Two auto-height rows, each sized by its content.
                BoxGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70, GridUnitType.Auto) });
                BoxGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30, GridUnitType.Auto) });

                // A zero-width first column for the status cell and a star column for the text.
                BoxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0, GridUnitType.Absolute) });
                BoxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                BoxGrid.BackgroundColor = AppStyle.List_Item_BG_Color;

                var StatusColorLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,

                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5)
                };

                var column1 = new StackLayout
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                var column2 = new StackLayout
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0)
                };

                StatusColorLayout.BackgroundColor = Color.Transparent;


                // The status label is always built from an empty string.
                string item_Status = "";
                StatusColorLayout.Children.Add(new ImageLabelDetail(item_Status, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));


                // Sets the background of this control itself, not the card's, and repeats the
                // assignment for each item.
                BackgroundColor = AppStyle.List_Item_BG_Color;

                column1.Children.Add(new ImageLabelDetail("", Item.Row1, 0, 15, FontAttributes.Bold, LayoutOptions.Start));
                column1.Children.Add(new ImageLabelDetail("", Item.Row2, 20, 14, FontAttributes.None, LayoutOptions.Start));
                column1.Children.Add(new ImageLabelDetail("", Item.Row3, 20, 14, FontAttributes.None, LayoutOptions.Start));

                // Spans column 0 only (left 0, right 1) and both rows (top 0, bottom 2).
                BoxGrid.Children.Add(StatusColorLayout, 0, 1, 0, 2);

                // The text column goes in column 1, row 0, so the second row holds only the status
                // cell.
                BoxGrid.Children.Add(column1, 1, 0);
                var stacklayoutPrincipale = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0)
                };

                stacklayoutPrincipale.Children.Add(BoxGrid);

                rowStackLayout.Children.Add(stacklayoutPrincipale);

                contentStackLayout.Children.Add(rowStackLayout);

                var TapGestureRecognizer = new TapGestureRecognizer();
                TapGestureRecognizer.Tapped += (s, e) =>
                {
                    // With no subscribers a tap does nothing, not even showing the spinner.
                    if (Tapped != null)
                    {
                        // Disabling the whole list blocks taps on other cards while this one is
                        // being handled.
                        contentLayout.IsEnabled = false;
                        LoadingIndicator.IsEnabled = true;
                        LoadingIndicator.IsRunning = true;
                        LoadingIndicator.IsVisible = true;

                        bool isLoading = false;
                        // Running the handler from a 0.1 s timer instead of directly lets the UI
                        // draw the indicator first; Device.StartTimer calls back on the UI thread.
                        Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                        {
                            // Every branch returns false, so the timer callback runs only once.
                            if (isLoading == false)
                            {
                                isLoading = true;
                                try
                                {
                                    // Handlers run synchronously. If a handler starts async work,
                                    // the spinner is hidden as soon as the handler returns, not
                                    // when that work ends.
                                    Tapped.Invoke(this, new ListView_EventArgs(Item));
                                    contentLayout.IsEnabled = true;
                                    LoadingIndicator.IsEnabled = false;
                                    LoadingIndicator.IsRunning = false;
                                    LoadingIndicator.IsVisible = false;
                                    return false;
                                }
                                catch (Exception ex)
                                {
                                    // An exception from a handler is written to debug output, and
                                    // the list is still re-enabled so a failure does not leave it
                                    // locked.
                                    System.Diagnostics.Debug.WriteLine(ex);
                                    contentLayout.IsEnabled = true;
                                    LoadingIndicator.IsEnabled = false;
                                    LoadingIndicator.IsRunning = false;
                                    LoadingIndicator.IsVisible = false;
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        });

                    }
                };
                // The same recognizer covers the card and its text column.
                contentStackLayout.GestureRecognizers.Add(TapGestureRecognizer);
                column2.GestureRecognizers.Add(TapGestureRecognizer);
                column1.GestureRecognizers.Add(TapGestureRecognizer);

                AbsoluteLayout.SetLayoutFlags(contentStackLayout, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(contentStackLayout, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));
                // Inserted at index 0 so the card sits beneath the indicator, which was added
                // first and is now drawn on top. The card takes the full width and a height sized
                // to its content.
                containerLayout.Children.Insert(0, contentStackLayout);
                // Keeps the indicator centred over the card at its natural size.
                AbsoluteLayout.SetLayoutFlags(LoadingIndicator, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(LoadingIndicator, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                contentLayout.Children.Add(containerLayout);
            }
            Content = contentLayout;
        }

    }

}
