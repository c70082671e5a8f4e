/*
 * Tests how a picture gets into the app. Each test writes a JPEG into the data folder and passes
 * it to the phone with the gallery or camera command. It then checks the cached file, the page's
 * person bitmap, scale and offset, the buttons, and what comes back after a restart. Other tests
 * call PicturePicker directly: FixOrientation for each tag, the scaled decode of the cached file,
 * and which activity request codes the picker claims. Photo builds the input images, and Decode
 * reads files back with Skia.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Media;
using DalsaRio.Droid;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace DalsaRio.Tests
{
    public class PicturesInTests : PhoneTest
    {
        /// <summary>
        /// A JPEG whose left half is red and right half blue, with an EXIF orientation tag when one
        /// is given (an APP1 segment right after the start of image).
        /// </summary>
        string Photo(string name, int width, int height, int orientation = 0)
        {
            // Blue fills the whole bitmap, then red covers x from 0 to width/2. For 2400 wide,
            // that makes columns 0 to 1199 red.
            using (var bitmap = new SKBitmap(width, height))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Blue);
                canvas.DrawRect(0, 0, width / 2, height, new SKPaint { Color = SKColors.Red });
                var jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
                byte[] exif =
                {
                    0xFF, 0xE1, 0x00, 0x22, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
                    (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8,
                    0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, (byte)orientation, 0, 0,
                    0, 0, 0, 0,
                };
                var file = Data(name);
                // Photo often runs before Start, so the data folder may not exist yet.
                Directory.CreateDirectory(DataDir);
                // An orientation of 0 writes the encoded JPEG unchanged. Any other value splices
                // the tag bytes in after the first two bytes of the file.
                File.WriteAllBytes(file, orientation == 0 ? jpeg : jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray());
                return file;
            }
        }

        static SKBitmap Decode(string file) => SKBitmap.Decode(file);

        bool ButtonsShown => Element<Button>("CameraButton").IsVisible && Element<Button>("PictureButton").IsVisible;

        [Fact]
        public void GalleryPictureIsCachedScaledTurnedUprightAndComesBackAfterARestart()
        {
            // Worked example: 2400x1200 is shrunk to 1536x768, then tag 6 turns it a quarter to
            // 768x1536. The left (red) half ends up on top.
            var photo = Photo("landscape.jpg", 2400, 1200, orientation: 6);
            StartPastOnboarding();
            Do("gallery " + photo, "tap PictureButton");

            // The picker's cached copy is kept under the data folder as cache/images/picked.jpg.
            using (var picked = Decode(Data("cache", "images", "picked.jpg")))
            {
                // Shrunk to 1.5 canvas widths, then turned a quarter clockwise: red is on top.
                Assert.Equal((768, 1536), (picked.Width, picked.Height));
                // JPEG is lossy, so only one strong channel is checked near the top and near the
                // bottom, not exact colours.
                Assert.True(picked.GetPixel(384, 10).Red > 200 && picked.GetPixel(384, 1500).Blue > 200);
            }
            // The page shows the cached picture at the cached size, at its smallest scale and with
            // no offset, and the buttons are back.
            Assert.Equal((768, 1536), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.Equal(Page.MinPersonScale, Page.PersonScale);
            Assert.Equal(new SKPoint(0, 0), Page.PersonOffset);
            Assert.True(ButtonsShown);

            // Start again restarts on the same folder. Scale, offset and picture must all survive
            // it.
            Do("pinch Preview 1.5", "pan Preview 10 -20");
            var (scale, offset) = (Page.PersonScale, Page.PersonOffset);
            Start();
            Assert.Equal((768, 1536), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.Equal((scale, offset), (Page.PersonScale, Page.PersonOffset));
        }

        [Fact]
        public void CameraPictureComesThroughATempFileInTheCacheThatIsDeletedAfter()
        {
            // This photo has no orientation tag and is kept at 600x800.
            var photo = Photo("portrait.jpg", 600, 800);
            StartPastOnboarding();
            Do("camera " + photo, "tap CameraButton");

            // GetFiles lists only files directly in cache, not in cache/images, so this checks
            // that the camera's temp file is gone.
            Assert.Empty(Directory.GetFiles(Data("cache")));
            Assert.Equal((600, 800), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.Equal(Page.MinPersonScale, Page.PersonScale);
            Assert.True(ButtonsShown);
        }

        [Fact]
        public void ACancelledPickOrNoCameraKeepsThePictureShownBefore()
        {
            // No gallery file is queued, so the pick is cancelled. The start picture of 1024x768
            // stays.
            StartPastOnboarding();
            Do("tap PictureButton");
            Assert.Equal((1024, 768), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.True(ButtonsShown);

            // No camera file is queued either, so the phone shows the no-camera toast and nothing
            // else changes.
            Do("tap CameraButton");
            Assert.Contains("toast: Es konnte keine Kamera gefunden werden.", Phone.Printed);
            Assert.Equal((1024, 768), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.True(ButtonsShown);

            // The first pick succeeds. The bare gallery command then makes the second pick a
            // cancel, which must keep 1024x900.
            Do("gallery " + Photo("photo.jpg", 1024, 900), "tap PictureButton", "gallery", "tap PictureButton");
            Assert.Equal((1024, 900), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.True(ButtonsShown);

            // Shown at scale 1, which was never stored: a restart brings it back at that scale.
            Start();
            Assert.Equal((1024, 900, 1f), (Page.PersonBitmap.Width, Page.PersonBitmap.Height, Page.PersonScale));
        }

        /// <summary>
        /// Worked example with Rotate90: the 20x10 source becomes 10x20, and the blue bottom-left
        /// quarter moves to the top left. Rotate270 brings the green top right there instead, and
        /// Rotate180 brings the white bottom right.
        /// </summary>
        [Theory]
        [InlineData(Orientation.Normal, 20, 10, 0xFFFF0000)]
        [InlineData(Orientation.Transpose, 20, 10, 0xFFFF0000)]
        [InlineData(Orientation.Rotate90, 10, 20, 0xFF0000FF)]
        [InlineData(Orientation.Rotate180, 20, 10, 0xFFFFFFFF)]
        [InlineData(Orientation.Rotate270, 10, 20, 0xFF00FF00)]
        [InlineData(Orientation.FlipHorizontal, 20, 10, 0xFF00FF00)]
        [InlineData(Orientation.FlipVertical, 20, 10, 0xFF0000FF)]
        public async Task FixOrientationTurnsAndFlipsByTheTag(Orientation orientation, int width, int height, uint topLeft)
        {
            // Quarters: red top left, green top right, blue bottom left, white bottom right.
            using (var source = new SKBitmap(20, 10))
            using (var canvas = new SKCanvas(source))
            {
                canvas.Clear(SKColors.White);
                canvas.DrawRect(0, 0, 10, 5, new SKPaint { Color = SKColors.Red });
                canvas.DrawRect(10, 0, 10, 5, new SKPaint { Color = SKColors.Lime });
                canvas.DrawRect(0, 5, 10, 5, new SKPaint { Color = SKColors.Blue });
                var png = source.Encode(SKEncodedImageFormat.Png, 100).ToArray();
                // The PNG goes through the Android BitmapFactory and Bitmap calls and is decoded
                // back with Skia. PNG is lossless, so the pixel at (1,1), inside the top-left
                // quarter, can be compared exactly.
                var bitmap = PicturePicker.FixOrientation(await BitmapFactory.DecodeByteArrayAsync(png, 0, png.Length), orientation);
                var stream = new MemoryStream();
                await bitmap.CompressAsync(Bitmap.CompressFormat.Png, 100, stream);
                using (var turned = SKBitmap.Decode(stream.ToArray()))
                {
                    Assert.Equal((width, height), (turned.Width, turned.Height));
                    Assert.Equal(new SKColor(topLeft), turned.GetPixel(1, 1));
                }
            }
        }

        /// <summary>
        /// Worked example: 4000x1000 with a maximum of 1000 gives 1000 wide and 1000*1000/4000 =
        /// 250 high. 1000x4000 is already at the maximum and stays as it is. A maximum of 0 leaves
        /// 800x600 unscaled.
        /// </summary>
        [Theory]
        [InlineData(4000, 1000, 1000, 1000, 250)]
        [InlineData(3000, 1500, 1000, 1000, 500)]
        [InlineData(1000, 4000, 1000, 1000, 4000)]
        [InlineData(800, 600, 0, 800, 600)]
        public async Task CachedPictureIsSubsampledAndShrunkToTheMaximumWidth(int width, int height, int maxWidth, int expectedWidth, int expectedHeight)
        {
            Start();
            // File.Copy does not create folders, so cache/images must already exist once the phone
            // has started. The copy overwrites any earlier picked.jpg.
            File.Copy(Photo("photo.jpg", width, height), Data("cache", "images", "picked.jpg"), true);
            var bitmap = await new PicturePicker().DecodeCachedBitmapScaledAsync(maxWidth);
            Assert.Equal((expectedWidth, expectedHeight), (bitmap.Width, bitmap.Height));
        }

        [Fact]
        public void ActivityResultsAreTakenOnlyForThePickersOwnRequests()
        {
            // An empty file cannot be decoded. The picture and buttons must stay as they were, and
            // Dispose still fails the test if a crash line was printed.
            var empty = Data("empty.jpg");
            StartPastOnboarding();
            File.WriteAllBytes(empty, new byte[0]);
            Do("camera " + empty, "tap CameraButton");
            Assert.Equal((1024, 768), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));
            Assert.True(ButtonsShown);

            // The start values are the opposite of the expected ones, so both asserts show that
            // the calls really ran.
            bool own = false, other = true;
            Phone.Run(() =>
            {
                // 4202 is claimed even when cancelled and without data. Any other code is left to
                // other handlers, even with Ok.
                own = PicturePicker.HandleActivityResult(Phone.Activity, 4202, Result.Canceled, null);
                other = PicturePicker.HandleActivityResult(Phone.Activity, 1234, Result.Ok, null);
            });
            Assert.True(own);
            Assert.False(other);
        }
    }
}
