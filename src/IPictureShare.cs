/*
 * Declares sharing or storing a named picture given as image bytes; sharing also takes a
 * Xamarin.Forms view.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DalsaRio
{
    public interface IPictureShare
    {
        Task SharePictureAsync(string name, byte[] imageData, VisualElement view);
        Task StorePictureAsync(string name, byte[] imageData);
    }
}
