// The ids of the resources in this folder, as Xamarin.Android's Resource.designer.cs holds them. Made
// by Debian's aapt (package aapt, with android-framework-res's framework-res.apk for the android:
// names) from the manifest and values/, layout/, drawable/:
//   aapt package -M AndroidManifest.xml -S <values, layout, drawable> -I framework-res.apk -J <out>
// and copied from its R.java; run it again after a resource is added. Field names keep the spelling
// the code uses (Icona, openPhoto), as Xamarin does for the lower-case file names.
namespace RenbeRex.GaltaZa.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int icon = 0x7f020000;
            public const int Icona = 0x7f020001;
        }

        public partial class Layout
        {
            public const int openPhoto = 0x7f030000;
        }

        public partial class Style
        {
            public const int Default = 0x7f040000;
            public const int DefaultTheme = 0x7f040001;
            public const int Supervisore = 0x7f040002;
            public const int GalleryTitle = 0x7f040003;
        }

        public partial class Id
        {
            public const int imageView1 = 0x7f050000;
            public const int myButton = 0x7f050001;
            public const int btn_back = 0x7f050002;
            public const int btn_next = 0x7f050003;
        }
    }
}
