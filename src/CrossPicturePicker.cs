/*
 * Resolves the platform's IPicturePicker from the Xamarin.Forms DependencyService on each read.
 */
using Xamarin.Forms;

namespace DalsaRio
{
    public static class CrossPicturePicker
    {
        public static IPicturePicker Current
        {
            get { return DependencyService.Get<IPicturePicker>(); }
        }
    }
}
