/*
 * Modal page that gets one photo, either from the camera or from the gallery depending on the
 * constructor flag, and returns it as JPEG bytes. OnLoad hides the button that does not apply and
 * attaches the click handlers. Each handler reads the chosen file, decodes it to an Android
 * bitmap, scales it with Resize so its longer side is 1140, then re-encodes it at quality 100. The
 * result goes into documentoAllegato, and the handler closes pageModalBase with it, so
 * pageModalBase must be set before a button is pressed.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class MediaPage : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// True shows only the camera button; false shows only the gallery button.
        /// </summary>
        private bool Fotocamera { get; set; } = false;
        public RenbeRex.ZenteniaMobile.Model.DocumentoAllegato documentoAllegato { get; set; }
        public MediaPage(bool fotocamera)
        {
            InitializeComponent();
            this.Fotocamera = fotocamera;




        }


        /// <summary>
        /// Set by the hosting modal; both handlers call Close on it to hand back the result.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public void OnInit()
        {
        }

        /// <summary>
        /// Scales by the smaller of the two ratios so both sides fit maxImageSize while keeping the
        /// aspect ratio; 4000x3000 with 1140 gives ratio 0.285 and 1140x855. Smaller images are
        /// enlarged the same way: 800x600 also becomes 1140x855. With filter false, no bilinear
        /// filtering is applied.
        /// </summary>
        public static Android.Graphics.Bitmap Resize(Android.Graphics.Bitmap realImage, float maxImageSize, bool filter)
        {
            float ratio = Math.Min(maxImageSize / realImage.Width, maxImageSize / realImage.Height);
            int width = Convert.ToInt32(Math.Round(ratio * realImage.Width));
            int height = Convert.ToInt32(Math.Round(ratio * realImage.Height));

            Android.Graphics.Bitmap newImage = Android.Graphics.Bitmap.CreateScaledBitmap(realImage, width,
                height, filter);
            return newImage;
        }

        public void OnLoad()
        {
            try
            {
                if (Fotocamera)
                {
                    pickPhoto.IsVisible = false;
                }
                else
                {
                    takePhoto.IsVisible = false;
                }

                // Handlers are attached on each OnLoad call, not in the constructor.
                takePhoto.Clicked += async (sender, args) =>
                {
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        _ = DisplayAlert("No Camera", ":( No camera available.", "OK");
                        return;
                    }

                    // Uses the front camera and saves a copy to the album; with MaxWidthHeight the
                    // plugin limits the photo to 2000 before this page scales it again.
                    var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                    {
                        Directory = "Test",
                        SaveToAlbum = true,
                        CompressionQuality = 75,
                        CustomPhotoSize = 50,
                        PhotoSize = PhotoSize.MaxWidthHeight,
                        MaxWidthHeight = 2000,
                        DefaultCamera = CameraDevice.Front
                    });

                    // A cancelled capture returns null and leaves the modal open.
                    if (file == null)
                        return;

                    _ = DisplayAlert("File Location", file.Path, "OK");
                    var filestream = System.IO.File.OpenRead(file.Path);
                    // The whole file is read into memory with a single Read call before decoding.
                    byte[] buffer = new byte[filestream.Length];
                    filestream.Read(buffer, 0, buffer.Length);
                    MemoryStream stream = new MemoryStream(buffer);
                    //Get our bitmap from this decoded stream
                    Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(buffer, 0, buffer.Length);

                    Android.Graphics.Bitmap resizedbitmap = Resize(bitmap, 1140, false);

                    MemoryStream outStream = new MemoryStream();



                    // Re-encoded at full JPEG quality, so size reduction comes only from the 1140
                    // scaling.
                    resizedbitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, outStream);
                    documentoAllegato = new DocumentoAllegato { Data = outStream.ToArray() };

                    pageModalBase.Close(documentoAllegato, true);


                };

                pickPhoto.Clicked += async (sender, args) =>
               {
                   if (!CrossMedia.Current.IsPickPhotoSupported)
                   {
                       _ = DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                       return;
                   }
                   // The gallery branch uses the same read, scale and encode steps as the camera
                   // branch, without the album copy or the location alert.
                   var file = await CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                   {
                       PhotoSize = PhotoSize.Custom,
                   });
                   if (file == null)
                       return;


                   var filestream = System.IO.File.OpenRead(file.Path);
                   byte[] buffer = new byte[filestream.Length];
                   filestream.Read(buffer, 0, buffer.Length);
                   MemoryStream stream = new MemoryStream(buffer);
                   //Get our bitmap from this decoded stream
                   Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(buffer, 0, buffer.Length);
                   Android.Graphics.Bitmap resizedbitmap = Resize(bitmap, 1140, false);

                   MemoryStream outStream = new MemoryStream();
                   resizedbitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, outStream);


                   documentoAllegato = new DocumentoAllegato { Data = outStream.ToArray() };
                   pageModalBase.Close(documentoAllegato, true);

               };

            }
            catch (Exception)
            {
            }

        }

      
    }
}
