/*
 * Builds a page holding only a full-width "Scan Barcode" button, which runs Launch_BarcodeSearch
 * when tapped. OnInit applies the shared page style and fetches the title through App.BL.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages
{
    public partial class Page_BarcodeScanner : ContentPage, IPageModal, IPage
    {

        public Page_BarcodeScanner()
        {
            Button scanButton = new Button
            {
                Text = "Scan Barcode",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            scanButton.Clicked += async (a, b) => Launch_BarcodeSearch();
            var stack=new StackLayout();
            stack.Children.Add(scanButton);
            // The stack is the page's whole content, so any further controls belong in its
            // Children.
            Content = stack;
        }
        public ModalPage pageModalBase { get; set; }


        public void OnInit()
        {
            // Style is set here rather than in the constructor.
            Style = AppStyle.PageStyle;
            Title = App.BL.Get_LabelText(this, "Title", "LETTURA BARCODE");
        }

        public void OnLoad()
        {
        }

        async void Launch_BarcodeSearch()
        {
        }
    }
}
