/*
 * Declares sharing of a SkiaSharp image with a hashtag and analytics data.
 */
using System.Collections.Generic;
using SkiaSharp;

namespace DalsaRio
{
	public interface IFacebook
	{
		void ShareImage(SKImage image, string hashtag, Dictionary<string, string> analyticsData);
	}
}
