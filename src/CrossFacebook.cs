/*
 * Gives shared code the IFacebook implementation registered with the Forms DependencyService.
 */
namespace DalsaRio
{
    public static class CrossFacebook
    {
        public static IFacebook Current =>
            Xamarin.Forms.DependencyService.Get<IFacebook>();
        
    }
}
