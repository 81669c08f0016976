/*
 * Builds a horizontal search bar with a text entry, a search icon and a filter icon, and passes
 * user actions to subscribers through events. Each text change raises SearchDigi with the current
 * text, and tapping the search icon raises iniziaRicercaEvent. Tapping the filter icon opens a
 * Page_Filtri popup loaded with DataSourceFiltri and routes the popup's Binding requests to the
 * binding event. When the popup closes, its SearchTextChanged value is copied back and ClosedPage
 * is raised. Setting VisibleFilters or SearchTextChanged runs Reload, which shows or hides the two
 * icons; the constructor does not call Reload.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
	public class Searchfilter : ContentView
	{

		public delegate void ClosedPage_event(List<ControlMenu_Filtri> source);
		public delegate List<PageSearch_ListItem> DataBound(string Text);
		Page_Filtri page_Filtri;
		/// <summary>
		/// Entries copied into the ControlMenutFiltri list of each newly opened filter page. When
		/// null, the page gets no entries from here.
		/// </summary>
		public List<ControlMenu_Filtri> DataSourceFiltri;
		/// <summary>
		/// Passed to the Page_Filtri constructor every time the filter page is opened.
		/// </summary>
		public string TextFiltri { get; set; }
		public string Text
		{
			get => txtEntry.Text;
			set
			{
				txtEntry.Text = value;
			}
		}

		public string Placeholder
		{
			get => txtEntry.Placeholder;
			set
			{
				txtEntry.Placeholder = value;
			}
		}

		bool visiblefiltri = true;
		public bool VisibleFilters
		{
			get { return visiblefiltri; }
			// Every assignment re-applies icon visibility at once, even when the value is
			// unchanged.
			set { visiblefiltri = value; Reload(); }
		}

		bool searchTextChanged = true;
		/// <summary>
		/// True hides the search icon and false shows it. The value is also overwritten with the
		/// filter page's setting when that page closes.
		/// </summary>
		public bool SearchTextChanged
		{
			get { return searchTextChanged; }
			set { searchTextChanged = value; Reload(); }
		}

		Entry txtEntry;
		StackLayout StckPrincipale;
		TappedImageIcon ImageCerca;
		TappedImageIcon imageFiltri;

		public Searchfilter()
		{
			HorizontalOptions = LayoutOptions.FillAndExpand;

			StckPrincipale = new StackLayout()
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White
			};

			txtEntry = new Entry()
			{
				TextColor = Color.Black,
				PlaceholderColor = Color.FromHex("#bdbdbd"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
			};

			ImageCerca = new TappedImageIcon()
			{
				HorizontalOptions = LayoutOptions.End,
				Source = "ico_search.png",
				HeightRequest = 30
			};

			ImageCerca.OnTapped += ImageCerca_OnTapped;

			//Filtri
			imageFiltri = new TappedImageIcon()
			{
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.End,
				Source = "ico_filter.png"
			};

			imageFiltri.OnTapped += ImageFiltri_OnTapped;

			StckPrincipale.Children.Add(txtEntry);
			StckPrincipale.Children.Add(ImageCerca);
			txtEntry.TextChanged += TxtEntry_TextChanged;
			StckPrincipale.Children.Add(imageFiltri);

			Content = StckPrincipale;
		}

		void Reload()
		{
			// The search icon is shown only when SearchTextChanged is false.
			if (!searchTextChanged)
				ImageCerca.IsVisible = true;
			else
				ImageCerca.IsVisible = false;


			if (visiblefiltri)
				imageFiltri.IsVisible = true;
			else
				imageFiltri.IsVisible = false;
		}


		private void TxtEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Runs on every text change, including changes made through the Text setter. The
			// null-conditional call skips it when there is no subscriber.
			SearchDigi?.Invoke(txtEntry.Text);
		}

		/// <summary>
		/// Does nothing while VisibleFilters is false. Otherwise each tap builds a new Page_Filtri
		/// and attaches the handlers to it, so page_Filtri refers to the page opened most recently.
		/// The popup's modal base is stored back on the page through IPageModal.
		/// </summary>
		private void ImageFiltri_OnTapped(object dataSource)
		{
			if (VisibleFilters == true)
			{
				page_Filtri = new Page_Filtri(TextFiltri);

				//Carica dati.
				if (DataSourceFiltri != null)
					page_Filtri.ControlMenutFiltri.AddRange(DataSourceFiltri);

				page_Filtri.ClosedFilter += Page_Filtri_ClosedFilter;
				page_Filtri.Binding += Page_Filtri_Binding;
				((IPageModal)page_Filtri).pageModalBase = RootPage.NavigateToPopup(page_Filtri, false, true);
			}
		}

		/// <summary>
		/// Passes the filter page's search text to the binding event and returns its list, or null
		/// when there is no subscriber. With several subscribers, only the last one's result is
		/// returned.
		/// </summary>
		List<PageSearch_ListItem> Page_Filtri_Binding(string text)
		{
			if (binding != null)
				return binding(text);
			else
				return null;
		}

		/// <summary>
		/// SearchTextChanged is copied first, so Reload has already updated icon visibility before
		/// ClosedPage subscribers run.
		/// </summary>
		private void Page_Filtri_ClosedFilter(List<ControlMenu_Filtri> sourceFilter)
		{
			SearchTextChanged = this.page_Filtri.SearchTextChanged;

			if (ClosedPage != null)
				ClosedPage(sourceFilter);
		}

		void PageModalBase_OnClose(object param, bool saved, Action callback)
		{
		}

		public event IniziaRicerca_delegated iniziaRicercaEvent;
		public event SearchDigi_delegated SearchDigi;
		void ImageCerca_OnTapped(object dataSource)
		{
			if (iniziaRicercaEvent != null)
				iniziaRicercaEvent();
		}

		public event IniziaRicercaSource_delegated RicercaSource;

		public event DataBound binding;
		public event ClosedPage_event ClosedPage;

		public delegate void IniziaRicerca_delegated();
		public delegate void SearchDigi_delegated(object text);
		public delegate void IniziaRicercaSource_delegated(object Source, string typeSearch);



	}
}
