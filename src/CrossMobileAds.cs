using Xamarin.Forms;

namespace DalsaRio
{
    /// <summary>
    /// Cross platform ads implementations
    /// </summary>
    public static class CrossMobileAds
    {
        /// <summary>
        /// Current implementation for Cross Platform Advertising
        /// </summary>
        public static IMobileAds Current => DependencyService.Get<IMobileAds>();
    }
}
