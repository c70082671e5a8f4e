/*
 * Shows an Android toast from any thread by posting it to the main activity's UI thread; the
 * length defaults to short.
 */
using Android.App;
using Android.Widget;

namespace DalsaRio.Droid.Helper
{
    public class Utils
    {
        static MainActivity MainActivity => MainActivity.Instance;

        public static void ShowToast(string text, ToastLength length = ToastLength.Short)
        {
            MainActivity.RunOnUiThread(() => Toast.MakeText(MainActivity, text, length ).Show());
        }
    }
}
