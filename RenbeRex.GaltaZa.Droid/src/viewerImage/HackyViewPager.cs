/*
 * A ViewPager whose touch interception catches the IllegalArgumentException the base class can
 * throw. It prints the stack trace and declines to intercept, so that gesture is dropped instead
 * of crashing the view.
 */
using Android.Content;
using Android.Support.V4.View;
using Java.Lang;
using Android.Util;
using Android.Views;

namespace RenbeRex.GaltaZa.Droid.viewerImage {
    public class HackyViewPager : ViewPager
	{
        public HackyViewPager (Context context) 
			: base (context)
		{
            OffscreenPageLimit = 1;
		}

		public HackyViewPager (Context context, IAttributeSet attrs) 
			: base (context, attrs)
		{
		}

		public override bool OnInterceptTouchEvent (MotionEvent ev)
		{
			try 
			{
				return base.OnInterceptTouchEvent (ev);
			} 
			catch ( IllegalArgumentException ex){
				ex.PrintStackTrace();
				return false;
			}

		}
    }

}
