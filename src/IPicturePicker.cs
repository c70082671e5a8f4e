/*
 * Declares picking, photographing or pasting a picture as a stream, each with an optional maxSize
 * that defaults to 0.
 */
using System.IO;
using System.Threading.Tasks;

namespace DalsaRio
{
	public interface IPicturePicker
	{
		string PickedPictureFilePath { get; }
		Task<Stream> PickPictureAsync(int maxSize = 0);
		Task<Stream> TakePictureAsync(int maxSize = 0);
		bool CouldPastePicture { get; }
		Stream PastePicture(int maxSize = 0);
	}
}
