/*
 * Looks up the registered IPictureShare from DependencyService on every read of Current.
 */
using Xamarin.Forms;

namespace DalsaRio
{
  public static class CrossPictureShare
  {
    public static IPictureShare Current
    {
      get
      {
        return DependencyService.Get<IPictureShare>();
      }
    }
  }
}
