/*
 * Lets the user pick a picture from a gallery chooser or take one with the camera, then turns it
 * into one cached JPEG and returns a stream on it. The start methods launch an activity and return
 * the task of a shared static completion source. The static HandleActivityResult must be fed the
 * activity results; it completes that source with a stream, a cancellation or an exception. The
 * full flows copy that stream into PickedPictureFile, decode it scaled, read its EXIF orientation,
 * rotate or flip the bitmap and overwrite the same file with the corrected JPEG.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using AndroidX.Core.Content;
using Java.IO;
using Java.Text;
using Java.Util;
using DalsaRio.Droid.Helper;
using Xamarin.Essentials;
using Console = System.Console;
using File = Java.IO.File;

namespace DalsaRio.Droid
{
    public class PicturePicker : IPicturePicker
    {
        /// <summary>
        /// Request codes that HandleActivityResult uses to tell its own results apart from other
        /// activity results; any other code makes it return false.
        /// </summary>
        private const int PickPictureId = 4201;
        private const int TakePictureId = 4202;

        private static MainActivity MainActivity => MainActivity.Instance;

        /// <summary>
        /// Shared by picking and taking, so only one request can be pending; starting another
        /// replaces this source and leaves the earlier task uncompleted.
        /// </summary>
        private static TaskCompletionSource<Stream> TaskCompletionSource { get; set; }
        /// <summary>
        /// Temporary file the camera writes into; it is static so HandleActivityResult can check
        /// and open it when the result arrives.
        /// </summary>
        private static File TakePictureFile { get; set; }

        /// <summary>
        /// The path of the picture picked from Camera or Gallery.
        /// </summary>
        public string PickedPictureFilePath => PickedPictureFile.AbsolutePath;

        /// <summary>
        /// Returns true when the request code is one of this class's and the pending task was
        /// completed. Returns false for foreign codes, and also after an exception, which is passed
        /// to the pending task as a fault.
        /// </summary>
        public static bool HandleActivityResult(Activity activity, int requestCode, Result resultCode, Intent intent)
        {
            Console.WriteLine($"HandleActivityResult {requestCode} {resultCode}");

            try
            {
                switch (requestCode)
                {
                    // The guarded case must stay above the unguarded one: a result that is not Ok
                    // or has no intent falls through to the plain PickPictureId case and cancels
                    // the task.
                    case PickPictureId
                        when resultCode == Result.Ok
                            && intent != null
                        :
                        {
                            Stream stream = activity.ContentResolver.OpenInputStream(intent.Data);

                            TaskCompletionSource?.SetResult(stream);
                        }
                        break;

                    case PickPictureId:
                    {
                        TaskCompletionSource?.SetCanceled();
                    }
                        break;

                    // The camera can report Ok without writing anything, so the file must also
                    // exist and be non-empty; otherwise the next case deletes it and cancels.
                    case TakePictureId
                        when resultCode == Result.Ok
                            && TakePictureFile != null
                            && TakePictureFile.Exists()
                            && TakePictureFile.Length() > 0
                        :
                        {
                            Stream stream = new FileStream(TakePictureFile.AbsolutePath, FileMode.Open);

                            TaskCompletionSource?.SetResult(stream);
                        }
                        break;

                    case TakePictureId:
                    {
                        TakePictureFile?.Delete();
                        TaskCompletionSource?.SetCanceled();
                    }
                        break;

                    default:
                        return false;
                }

                // Clearing the source after completion keeps a later result from completing the
                // same task a second time.
                TaskCompletionSource = null;

                return true;
            }
            catch (Exception exception)
            {
                TaskCompletionSource?.SetException(exception);
                TaskCompletionSource = null;
            }

            return false;
        }

        /// <summary>
        /// Creates the images folder under the cache directory on any access that finds it missing.
        /// The file name is fixed, so each new picture overwrites the previous one, and both the
        /// raw copy and the corrected JPEG live in this one file.
        /// </summary>
        public File PickedPictureFile
        {
            get
            {
                File cacheDirectory = new File(MainActivity.CacheDir, "images");

                if (!cacheDirectory.Exists())
                {
                    cacheDirectory.Mkdirs();
                }

                return new File(cacheDirectory, "picked.jpg");
            }
        }

        private static File CreateTempPictureFile()
        {
            File cacheDirectory = MainActivity.CacheDir;

            // CreateTempFile adds its own unique part after the timestamp prefix, so two captures
            // in the same second still get different files.
            return File.CreateTempFile(new SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Date()), ".jpg", cacheDirectory);
        }

        /// <summary>
        /// maxSize caps the width in pixels; zero or less keeps the original width. A cancelled
        /// pick throws from the first await, so the null branch is only reached when the result
        /// stream itself is null. The caller owns the returned stream.
        /// </summary>
        public async Task<Stream> PickPictureAsync(int maxSize = 0)
        {
            Stream stream = await PickPictureStreamAsync();

            if (stream != null)
            {
                using (stream)
                {
                    await CacheAsync(stream);
                }

                using Bitmap bitmap = await DecodeCachedBitmapScaledAsync(maxSize);
                // Reading EXIF must happen before CacheBitmapAsync overwrites the file with the
                // re-encoded bitmap.
                Orientation orientation = PeekCachedBitmapOrientation();

                using Bitmap orientedBitmap = FixOrientation(bitmap, orientation);
                await CacheBitmapAsync(orientedBitmap);

                return new FileStream(PickedPictureFilePath, FileMode.Open);
            }

            return null;
        }

        /// <summary>
        /// The returned task completes only when HandleActivityResult receives the chooser result
        /// for PickPictureId.
        /// </summary>
        public Task<Stream> PickPictureStreamAsync()
        {
            Intent intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");

            MainActivity.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), PickPictureId);

            TaskCompletionSource = new TaskCompletionSource<Stream>();

            return TaskCompletionSource.Task;
        }

        public async Task<Stream> TakePictureAsync(int maxSize = 0)
        {
            Stream stream = await TakePictureStreamAsync();

            if (stream != null)
            {
                using (stream)
                {
                    await CacheAsync(stream);
                }
                // The camera's temporary file is no longer needed once its content has been copied
                // into PickedPictureFile.
                TakePictureFile.Delete();

                using Bitmap bitmap = await DecodeCachedBitmapScaledAsync(maxSize);
                Orientation orientation = PeekCachedBitmapOrientation();

                using Bitmap orientedBitmap = FixOrientation(bitmap, orientation);
                await CacheBitmapAsync(orientedBitmap);

                return new FileStream(PickedPictureFilePath, FileMode.Open);
            }

            return null;
        }

        /// <summary>
        /// When no camera app can handle the capture intent this returns an already cancelled task,
        /// so awaiting it throws instead of yielding null.
        /// </summary>
        public Task<Stream> TakePictureStreamAsync()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);

            if (intent.ResolveActivity(MainActivity.PackageManager) == null)
            {
                Utils.ShowToast("Es konnte keine Kamera gefunden werden.");
                return Task.FromCanceled<Stream>(new System.Threading.CancellationToken(true));
            }

            TakePictureFile = CreateTempPictureFile();
            // FileProvider.GetUriForFile needs this authority to match a provider registered for
            // the app; the content URI lets the camera app write into the private cache file.
            var authority = AppInfo.PackageName + ".fileProvider";

            global::Android.Net.Uri fileProviderUri = AndroidX.Core.Content.FileProvider.GetUriForFile(MainActivity, authority, TakePictureFile);

            intent.PutExtra(MediaStore.ExtraOutput, fileProviderUri);
            // SetFlags replaces any existing flags and AddFlags then adds to them, so the camera
            // app gets both read and write access to the URI.
            intent.SetFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
            intent.AddFlags(Android.Content.ActivityFlags.GrantWriteUriPermission);

            MainActivity.StartActivityForResult(intent, TakePictureId);

            TaskCompletionSource = new TaskCompletionSource<Stream>();

            return TaskCompletionSource.Task;
        }

        /// <summary>
        /// Always false on this platform, and PastePicture throws, so callers have to check this
        /// property first.
        /// </summary>
        public bool CouldPastePicture => false;

        public Stream PastePicture(int maxSize = 0)
        {
            throw new NotSupportedException();
        }

        // UTILITIES #################################################################

        public static Bitmap FixOrientation(Bitmap bitmap, Orientation orientation)
        {
            // Maps the EXIF orientation to a rotation or a mirror; any other value, such as
            // Normal, returns the input bitmap itself rather than a copy.
            Console.WriteLine($"fix orientation {orientation}");

            try
            {
                switch (orientation)
                {
                    case Orientation.Rotate90:
                        return Rotate(bitmap, 90);

                    case Orientation.Rotate180:
                        return Rotate(bitmap, 180);

                    case Orientation.Rotate270:
                        return Rotate(bitmap, 270);

                    case Orientation.FlipHorizontal:
                        return Flip(bitmap, true, false);

                    case Orientation.FlipVertical:
                        return Flip(bitmap, false, true);

                    default:
                        return bitmap;
                }
            }
            finally
            {
                // Forces a garbage collection after every call, whether it returns or throws.
                GC.Collect();
            }
        }

        public static Bitmap Rotate(Bitmap bitmap, float degrees)
        {
            Console.WriteLine($"rotate bitmap {degrees}");

            Matrix matrix = new Matrix();
            matrix.PostRotate(degrees);

            // The matrix is applied to the whole source with filtering; for 90 or 270 degrees
            // width and height swap, so 4000x3000 becomes 3000x4000.
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }

        public static Bitmap Flip(Bitmap bitmap, bool horizontal, bool vertical)
        {
            Console.WriteLine("flip bitmap " + (horizontal ? "horizontal" : "vertical"));

            Matrix matrix = new Matrix();
            // A scale of -1 on one axis mirrors the image across that axis; Flip(bitmap, true,
            // false) mirrors left to right.
            matrix.PreScale(horizontal ? -1 : 1, vertical ? -1 : 1);

            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }

        // IMAGE STUFF ###############################################################

        private async Task<int> PeekCachedBitmapWidth()
        {
            // InJustDecodeBounds makes the decoder read only the header and fill OutWidth without
            // allocating pixels.
            BitmapFactory.Options options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };

            await BitmapFactory.DecodeFileAsync(PickedPictureFilePath, options);

            return options.OutWidth;
        }

        private Orientation PeekCachedBitmapOrientation()
        {
            ExifInterface exif = new ExifInterface(PickedPictureFilePath);
            // A missing tag falls back to Normal, which FixOrientation leaves unchanged.
            return (Orientation)exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Normal);
        }

        /// <summary>
        /// Cache stream to file.
        /// </summary>
        private async Task CacheAsync(Stream stream)
        {
            if (stream != null)
            {
                using FileStream fileStream = new FileStream(PickedPictureFilePath, FileMode.Create);

                // FileMode.Create truncates any earlier picture in the shared file before copying.
                await stream.CopyToAsync(fileStream);
            }
            else
            {
                Analytics.LogWarning("stream is null");
            }
        }

        /// <summary>
        /// Cache bitmap to file.
        /// </summary>
        private async Task CacheBitmapAsync(Bitmap bitmap)
        {
            Console.WriteLine($"caching bitmap {bitmap.ByteCount / (1024 * 1000)} MB");

            using FileStream stream = new FileStream(PickedPictureFilePath, FileMode.Create);

            // Quality 100 keeps recompression loss low; this overwrites the raw copy that the
            // decoder and the EXIF reader used.
            await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 100, stream);
        }

        public async Task<Bitmap> DecodeCachedBitmapScaledAsync(int maxWidth)
        {
            try
            {
                int width = await PeekCachedBitmapWidth();

                if (maxWidth <= 0)
                {
                    maxWidth = width;
                }

                // The decoder subsamples by this integer factor, and the width check below then
                // scales exactly to maxWidth: a 5000x3750 file with maxWidth 2000 gives factor 2,
                // decodes to 2500x1875, then shrinks with ratio 0.75 to 2000x1500. With maxWidth
                // at or above the width the factor is 0 or 1 and the full image is decoded.
                BitmapFactory.Options options = new BitmapFactory.Options
                {
                    InSampleSize = width / maxWidth
                };

                using FileStream stream = new FileStream(PickedPictureFilePath, FileMode.Open);
                Bitmap bitmap = await BitmapFactory.DecodeStreamAsync(stream, null, options);

                Console.WriteLine($"loaded scaled bitmap {bitmap.Width}x{bitmap.Height} ({options.InSampleSize} samples) @ {bitmap.ByteCount / (1024 * 1000)} MB");

                if (bitmap.Width > maxWidth)
                {
                    float ratio = (float)bitmap.Height / bitmap.Width;

                    int scaledHeight = (int)(maxWidth * ratio);

                    Console.WriteLine($"shrink bitmap {bitmap.Width}x{bitmap.Height} ({ratio}) -> {maxWidth}x{scaledHeight}");

                    // The subsampled bitmap is disposed once the scaled copy exists; only the copy
                    // is returned.
                    using (bitmap)
                    {
                        return Bitmap.CreateScaledBitmap(bitmap, maxWidth, scaledHeight, true);
                    }
                }

                return bitmap;
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
