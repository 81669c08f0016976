/*
 * Lets the user pick an image through the system chooser for ACTION_GET_CONTENT and shows the
 * chosen URI in an ImageView. The layout's myButton starts the pick with request code PickImageId.
 * OnActivityResult acts only on that code with an Ok result and non-null data; anything else
 * leaves the previous image in place.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Provider;
using System;
using Android.Views;
using Android.OS;

namespace RenbeRex.GaltaZa.Droid.viewerImage
{
    public class OpenPhotoFromGalley : Activity
    {
        private ImageView _imageView;
        public static readonly int PickImageId = 1000;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.openPhoto);

            _imageView = FindViewById<ImageView>(Resource.Id.imageView1);
            var button = FindViewById<Button>(Resource.Id.myButton);

            var buttonSave = FindViewById<Button>(Resource.Id.btn_next);
            buttonSave.Click += ButtonSava_Click;
            var buttonExit = FindViewById<Button>(Resource.Id.btn_back);
            buttonExit.Click += ButtonExit_Click;

            button.Click += Button_Click;


        }

        private void ButtonExit_Click(object sender, EventArgs e)
        {
            
        }

        private void ButtonSava_Click(object sender, EventArgs e)
        {
         
        }

        void Button_Click(object sender, EventArgs e)
        {
            // The activity's own Intent property is replaced with the pick request, so the intent
            // that started this activity is no longer reachable through it.
            this.Intent = new Intent();
            this.Intent.SetType("image/*");
            this.Intent.SetAction(Android.Content.Intent.ActionGetContent);
            this.StartActivityForResult(Android.Content.Intent.CreateChooser(this.Intent, "Select Picture"), PickImageId);
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if ((requestCode == PickImageId) && (resultCode == Result.Ok) && (data != null))
            {
                Android.Net.Uri uri = data.Data;
                _imageView.SetImageURI(uri);
            }
        }
    }
}
