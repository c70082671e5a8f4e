/*
 * Holds a person bitmap with its offset and scale, and hashes all three. Every hash reads the
 * bitmap's whole byte buffer.
 */
using SkiaSharp;

namespace DalsaRio
{
	public class PersonData
	{
		public SKBitmap Bitmap { get; private set; }

		public SKPoint Offset { get; private set; }
		public float Scale { get; private set; }

		public PersonData(SKBitmap bitmap, SKPoint offset, float scale)
		{
			Bitmap = bitmap;
			Offset = offset;
			Scale = scale;
		}

		/// <summary>
		/// Polynomial hash starting at 17 with factor 31 over each byte, wrapping on overflow in
		/// the default unchecked context. A null array gives 0.
		/// </summary>
		private int GetHashCode(byte[] array)
		{
			if (array == null)
			{
				return 0;
			}

			int result = 17;
			foreach (var i in array)
			{
				result = (result * 31) + i;
			}
			return result;
		}

		public override int GetHashCode()
		{
			return Offset.GetHashCode() ^
				Scale.GetHashCode() ^
				GetHashCode(Bitmap?.Bytes);
		}
	}
}
