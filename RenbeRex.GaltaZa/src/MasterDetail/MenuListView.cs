/*
 * A ListView that fills its space on a transparent background, shows a new MenuListData and
 * renders each entry through a MenuCell template.
 */
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.MasterDetail {
    public class MenuListView : ListView {
        public MenuListView()
            : base(ListViewCachingStrategy.RecycleElement) {
            var data = new MenuListData();

            ItemsSource = data;
            VerticalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = Color.Transparent;

            //
            // Add to ListView a DataTemplate
            var cellTemplate = new DataTemplate(typeof(MenuCell));
            ItemTemplate = cellTemplate;
        }
    }
}
