/*
 * Shows the conformity certificates of one plant, identified by the code passed to the
 * constructor, as a pull-to-refresh list of attachment rows, and opens a tapped certificate
 * through the system image viewer. The constructor only stores the code, and the list and layout
 * are built by Init, which is reached through OnInit. OnInit must therefore run before OnLoad,
 * Load or OnRefresh, because each of them sets ItemsSource on the list that Init creates. Each
 * load fetches the list from the plants client and then calls RootPage.EndLoading.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_ElencoCertificatiConformita :
        ContentPage,
        IPage,
        IPageModal
    {
        /// <summary>
        /// Null until Init runs, and every load path writes to it.
        /// </summary>
        private ListView viewList;

        public string CodiceImpianto { get; set; }

        public Page_ElencoCertificatiConformita(string codiceImpianto)
        {
            InitializeComponent();
            CodiceImpianto = codiceImpianto;
        }

        public void OnLoad()
        {
            Load();
        }

        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                // A new Command is built on each read, and Init reads it once for the list.
                // IsRefreshing is cleared only after RefreshData returns, and RefreshData awaits
                // nothing, so the reload has already finished by then.
                return new Command(async () =>
                {
                    viewList.IsRefreshing = true;
                    await RefreshData();
                    viewList.IsRefreshing = false;
                });
            }
        }

        public ModalPage pageModalBase { get; set; }

        async System.Threading.Tasks.Task RefreshData()
        {
            Load();
        }

        public void Init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "CERTIFICAZIONI DI CONFORMITA");
            Style = AppStyle.PageStyle;

            // The lambda reads pageModalBase each time a row is created, so each row gets the
            // value current at that moment, not the one in place when Init ran.
            var itemTempIn = new DataTemplate(() => { return new Control_Allegati(pageModalBase, false); });
            viewList = new ListView()
            {
                HasUnevenRows = true,
                ItemTemplate = itemTempIn
            };
            // Removing before adding leaves a single handler even if Init runs more than once.
            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;

            StackLayout mainStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppStyle.PageBG_color,
                Children = {
                    viewList
                }
            };

            Content = mainStack;

            //PULL TO REFRESH
            viewList.IsPullToRefreshEnabled = true;
            viewList.RefreshCommand = RefreshCommand;
        }

        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Items come from the list that Get_ElencoCertificazioniDiConformità returns, so each
            // one is a DocumentoAllegato, and the cast throws if ItemsSource ever holds another
            // type.
            RenbeRex.ZenteniaMobile.Model.DocumentoAllegato cert = (DocumentoAllegato)e.Item;
            App.BL.SystemUtility.ViewImage(cert);
        }

        public void Load()
        {
            viewList.ItemsSource = Get_ElencoCertificazioniDiConformità("");
        }

        public void OnRefresh()
        {
            Load();
        }

        System.Collections.Generic.List<DocumentoAllegato> Get_ElencoCertificazioniDiConformità(string filter)
        {
            // The certificates are fetched for CodiceImpianto, and the filter argument is not
            // passed on. EndLoading is called only after the fetch returns.
            var retVal = App.BL.Client.client_Impianti.Get_CertificatiConformita(this.CodiceImpianto);
            RootPage.EndLoading();
            return retVal;
        }

        public void OnInit()
        {
            Init();
        }
    }
}
