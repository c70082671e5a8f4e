/*
 * Saves JPEG image data either for sharing or into the device gallery. Sharing writes the image
 * under the app's external Pictures folder and hands that file to the Xamarin.Essentials share
 * sheet. Storing checks the write-storage permission, waits if needed for the answer delivered
 * through the static OnPermissionsGranted, then inserts a MediaStore image entry and compresses
 * the bitmap into it. Most failures are logged and reported to the user as toasts rather than
 * thrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using AndroidX.Core.Content;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Widget;
using Java.IO;
using DalsaRio.Droid.Helper;
using Xamarin.Essentials;
using Xamarin.Forms;
using Console = System.Console;
using File = Java.IO.File;

namespace DalsaRio.Droid
{
    public class PictureShare : IPictureShare
    {
        /// <summary>
        /// JPEG quality on the 0 to 100 scale passed to Bitmap.Compress, used by both the gallery
        /// and the share path.
        /// </summary>
        private const int JpegCompression = 95;

        private static MainActivity MainActivity => MainActivity.Instance;

        /// <summary>
        /// Set while a permission request is pending; OnPermissionsGranted completes and clears it.
        /// </summary>
        private static TaskCompletionSource<bool> PermissionsTaskCompletionSource { get; set; }

        public async Task SharePictureAsync(string name, byte[] imageData, VisualElement view)
        {
            // The share path writes to app-specific storage and asks for no storage permission; a
            // null URI means the write failed and was already reported.
            global::Android.Net.Uri contentUri = await StorePictureScopedStorageAsync(name, imageData);

            if (contentUri != null)
            {
                // Uri.FromFile gives a file URI, so its Path is the absolute file path that
                // ShareFile expects.
                ShareFileRequest request = new ShareFileRequest
                {
                    Title = "Teilen",
                    File = new ShareFile(contentUri.Path)
                };

                await Share.RequestAsync(request);
            }
        }

        public async Task StorePictureAsync(string name, byte[] imageData)
        {
            // Resolves at once when write permission is already held; otherwise waits until
            // OnPermissionsGranted is called with the user's answer.
            bool granted = await EnsureStoragePermissionsAsync();

            if (granted)
            {
                await StorePictureToGalleryAsync(name, imageData);
            }
            else
            {
                Analytics.LogWarning("couldn't save image to gallery because permissions are not granted");
                ShowToast("Bild konnte nicht gespeichert werden. Bitte Berechtigung auf Medienspeicher prüfen.", ToastLength.Long);
            }
        }

        public async Task StorePictureToGalleryAsync(string name, byte[] imageData)
        {
            // A null bitmap means the bytes could not be decoded as an image; nothing is inserted
            // then.
            Bitmap imageBitmap = await BitmapFactory.DecodeByteArrayAsync(imageData, 0, imageData.Length);

            if (imageBitmap == null)
            {
                ShowToast("Es ist ein Fehler bei der Bild-Erstellung aufgetreten.");
                return;
            }

            ContentValues values = new ContentValues();

            values.Put(MediaStore.Images.ImageColumns.Title, name);
            values.Put(MediaStore.Images.ImageColumns.MimeType, "image/jpeg");

            long dateTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            // DateAdded is in seconds while DateTaken is in milliseconds, so the same instant is
            // stored in two units: 1234567 ms gives 1234 s.
            values.Put(MediaStore.Images.ImageColumns.DateAdded, dateTime / 1000);
            values.Put(MediaStore.Images.ImageColumns.DateTaken, dateTime);

            global::Android.Net.Uri url = null;

            ContentResolver contentResolver = MainActivity.ContentResolver;

            try
            {
                // Insert creates the gallery entry first and returns its content URI; the pixels
                // are then written through that URI.
                url = contentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values);

                Stream outputStream = contentResolver.OpenOutputStream(url);

                try
                {
                    await imageBitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, JpegCompression, outputStream);

                    ShowToast("Bild wurde gespeichert.");
                }
                finally
                {
                    // Closing in finally releases the output stream even when compression throws.
                    outputStream.Close();
                }
            }
            catch (Exception exception)
            {
                Analytics.LogException("couldn't save image to gallery", exception);

                if (url != null)
                {
                    // Don't leave an orphan entry in the MediaStore
                    contentResolver.Delete(url, null, null);
                }

                ShowToast("Bild konnte nicht gespeichert werden.");
            }
        }

        private async Task<global::Android.Net.Uri> StorePictureScopedStorageAsync(string name, byte[] imageData)
        {
            global::Android.Net.Uri contentUri = null;

            try
            {
                Bitmap imageBitmap = await BitmapFactory.DecodeByteArrayAsync(imageData, 0, imageData.Length);

                // Reusing a name overwrites the earlier file of that name.
                File file = CreateScopedStoragePictureFile(name);
                contentUri = global::Android.Net.Uri.FromFile(file);

                using (FileStream stream = new FileStream(file.AbsolutePath, FileMode.Create))
                {
                    await imageBitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, JpegCompression, stream);
                }

                // Makes the file readable by everyone, not only the owner, so receiving apps can
                // open it.
                file.SetReadable(true, false);

                if (contentUri != null)
                {
                    Analytics.LogInfo("image saved");
                }
                else
                {
                    Analytics.LogWarning("couldn't save image: contentUri null");
                    ShowToast("Bild konnte nicht gespeichert werden.", ToastLength.Long);
                }
            }
            catch (Exception exception)
            {
                Analytics.LogException("couldn't save image data", exception);
                // Returning null makes SharePictureAsync skip the share sheet.
                contentUri = null;
                ShowToast("Bild konnte nicht gespeichert werden. Es ist ein unerwarteter Fehler aufgetreten.", ToastLength.Long);
            }

            return contentUri;
        }

        private void ShowToast(string text, ToastLength length = ToastLength.Short)
        {
            Utils.ShowToast(text, length);
        }

        // STORE PICTURES ############################################################

        private static File CreateScopedStoragePictureFile(string name)
        {
            File directory = MainActivity.GetExternalFilesDir(global::Android.OS.Environment.DirectoryPictures);
            return new File(directory, name + ".jpg");
        }

        private Task<bool> EnsureStoragePermissionsAsync()
        {
            if (CheckStoragePermissions())
            {
                return Task.FromResult(true);
            }

            // A new request replaces any source still pending, whose task then never completes.
            PermissionsTaskCompletionSource = new TaskCompletionSource<bool>();

            RequestStoragePermissions();

            return PermissionsTaskCompletionSource.Task;
        }

        /// <summary>
        /// Must be called with the user's answer to the permission request; without it the task
        /// from EnsureStoragePermissionsAsync never completes. With nothing pending the call does
        /// nothing.
        /// </summary>
        public static void OnPermissionsGranted(bool granted)
        {
            Console.WriteLine("OnPermissionsGranted " + granted);

            PermissionsTaskCompletionSource?.SetResult(granted);
            PermissionsTaskCompletionSource = null;
        }

        private bool CheckStoragePermissions()
        {
            // Only the write permission is checked, although both read and write are requested
            // below.
            return ContextCompat.CheckSelfPermission(MainActivity, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted;
        }

        private void RequestStoragePermissions()
        {
            string[] permissions =
            {
                Android.Manifest.Permission.ReadExternalStorage,
                Android.Manifest.Permission.WriteExternalStorage
            };

            // The answer arrives later through the activity under this request code, not as a
            // return value.
            AndroidX.Core.App.ActivityCompat.RequestPermissions(MainActivity, permissions, MainActivity.REQUEST_STORAGE_PERMISSION);
        }
    }
}
