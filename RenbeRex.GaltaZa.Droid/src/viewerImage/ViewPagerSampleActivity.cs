using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Droid.viewerImage
{
    /// <summary>
    /// Shows the pages of the documents in the "ids" extra: one id per page, so a document of
    /// three pages comes three times, and its page n is App.FileViewDocumentImageSource(id, n).
    /// This device draws no images: the pages are listed in a dialog whose button closes the viewer.
    /// </summary>
    [Activity]
    public class ViewPagerSampleActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var ids = Intent.GetStringArrayExtra("ids") ?? new string[0];
            var pages = new List<string>();
            for (int i = 0; i < ids.Length; i++)
            {
                int pageIndex = ids.Take(i).Count(id => id == ids[i]);
                var image = App.FileViewDocumentImageSource(ids[i], pageIndex, null);
                pages.Add((i + 1) + "/" + ids.Length + " " + ids[i] + " p." + (pageIndex + 1) + ": " + (image == null ? "no image" : image.Length + " bytes"));
            }
            var viewer = new AlertDialog.Builder(this).Create();
            viewer.SetTitle("Foto");
            viewer.SetMessage(string.Join("\n", pages));
            viewer.SetButton("Chiudi", (sender, e) => Finish());
            viewer.Show();
        }
    }
}
