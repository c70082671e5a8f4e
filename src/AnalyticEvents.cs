/*
 * Defines the event names as string values, each equal to its own field name. They fall into three
 * groups: the outcomes of a Facebook share, button taps, and shuffle taps.
 */
namespace DalsaRio
{
    public static class AnalyticEvents{
        /// <summary>
        /// The Facebook group has one tap event and three outcome events: complete, cancel and
        /// fail.
        /// </summary>
        public static string FacebookShareButtonTapped = "FacebookShareButtonTapped";
        public static string FacebookShareDidComplete = "FacebookShareDidComplete";
        public static string FacebookShareDidCancel = "FacebookShareDidCancel";
        public static string FacebookShareDidFail = "FacebookShareDidFail";
        
        /// <summary>
        /// These are generic button taps, apart from the Facebook share button above.
        /// </summary>
        public static string ShareButtonTapped = "ShareButtonTapped";
        public static string SaveButtonTapped = "SaveButtonTapped";
        public static string InfoButtonTapped = "InfoButtonTapped";
        public static string PictureButtonTapped = "PictureButtonTapped";
        public static string CameraButtonTapped = "CameraButtonTapped";
        public static string NextButtonTapped = "NextButtonTapped";
        public static string PreviousButtonTapped = "PreviousButtonTapped";
        /// <summary>
        /// These are shuffle taps, split by what gets reshuffled: name, age and saying together,
        /// the saying alone, or the logo.
        /// </summary>
        public static string NameAgeSayingShuffleTapped = "NameAgeSayingShuffleTapped";
        public static string SayingShuffleTapped = "SayingShuffleTapped";
        public static string LogoShuffleTapped = "LogoShuffleTapped";
        
    }
}
