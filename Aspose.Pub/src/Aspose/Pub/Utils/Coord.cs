using System;

namespace Aspose.Pub.Utils
{
	/// <summary>
	/// Represents a rectangle.
	/// </summary>
	/// <remarks>
	/// The <see cref="Aspose.Pub.Utils.Coord">Coord</see> class represents a rectangle using four points: upper left,
	/// upper right, lower left and lower right.
	/// </remarks>
	public class Coord : ICloneable
	{
		/// <summary>
		/// The values are in internal units at 914400 per inch. They are readonly, so a Coord never
		/// changes after it is built.
		/// </summary>
		private readonly int _xLeft;
		private readonly int _yTop;
		private readonly int _xRight;
		private readonly int _yBottom;

		/// <summary>
		/// Initializes new instance of the <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <param name="xLeft">X coordinate of the upper left point.</param>
		/// <param name="yTop">Y coordinate of the upper left point.</param>
		/// <param name="xRight">X coordinate of the lower right point.</param>
		/// <param name="yBottom">Y coordinate of the lower right point.</param>
		public Coord(int xLeft, int yTop, int xRight, int yBottom)
		{
			_xLeft = xLeft;
			_yTop = yTop;
			_xRight = xRight;
			_yBottom = yBottom;
		}

		/// <summary>
		/// Gets X coordinate of the upper left point.
		/// </summary>
		public int XLeft => _xLeft;

		/// <summary>
		/// Gets Y coordinate of the upper left point.
		/// </summary>
		public int YTop => _yTop;

		/// <summary>
		/// Gets X coordinate of the lower right point.
		/// </summary>
		public int XRight => _xRight;

		/// <summary>
		/// Gets Y coordinate of the lower right point.
		/// </summary>
		public int YBottom => _yBottom;

		/// <summary>
		/// Gets a left X coordinate of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <param name="pageWidth">A <see cref="Aspose.Pub.Page.PageWidth">page width</see>.</param>
		/// <returns>
		/// A double value, representing the left X coordinate. This value was calculated according to the
		/// specified <paramref name="pageWidth"/>.
		/// </returns>
		/// <remarks>
		/// <p>
		/// To get a real left X coordinate, the <paramref name="pageWidth"/> argument should be equal to
		/// <see cref="Aspose.Pub.Page.PageWidth">page width</see>.
		/// </p>
		/// </remarks>
		public double CalculateX(double pageWidth)
		{
			// Adding half the page width treats stored coordinates as relative to the page centre.
			// For example, pageWidth 7772400 and xLeft -3886200 give 0 inches, which is the left
			// page edge.
			return ((pageWidth/2) + _xLeft)/914400.0;
		}

		/// <summary>
		/// Gets a left X coordinate of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <returns>
		/// A double value, representing the left X coordinate.
		/// </returns>
		public double CalculateX()
		{
			// Converts without any page offset. For example, 914400 gives 1.0 inch.
			return _xLeft/914400.0;
		}

		/// <summary>
		/// Gets a left Y coordinate of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <param name="pageHeight">A <see cref="Aspose.Pub.Page.PageHeight">page height</see>.</param>
		/// <returns>
		/// A double value, representing the left Y coordinate. This value was calculated according to the
		/// specified <paramref name="pageHeight"/>.
		/// </returns>
		/// <remarks>
		/// <p>
		/// To get a real left Y coordinate, the <paramref name="pageHeight"/> argument should be equal to
		/// <see cref="Aspose.Pub.Page.PageHeight">page height</see>.
		/// </p>
		/// </remarks>
		public double CalculateY(double pageHeight)
		{
			// Works the same way as CalculateX(double), using half the page height.
			return ((pageHeight/2) + _yTop)/914400.0;
		}

		/// <summary>
		/// Gets a left Y coordinate of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <returns>
		/// A double value, representing the left Y coordinate.
		/// </returns>
		public double CalculateY()
		{
			return _yTop/914400.0;
		}

		/// <summary>
		/// Gets the width of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <returns>The width of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.</returns>
		public double CalculateWidth()
		{
			// For example, xLeft 0 and xRight 1828800 give 2.0 inches. The result is negative if
			// xRight is less than xLeft.
			return (_xRight - _xLeft)/914400.0;
		}

		/// <summary>
		/// Gets the height of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <returns>The height of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.</returns>
		public double CalculateHeight()
		{
			return (_yBottom - _yTop)/914400.0;
		}

		/// <summary>
		/// Gets the real width of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <returns>The real width of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.</returns>
		public int GetWidth()
		{
			// Returns the width in raw internal units, with no conversion to inches.
			return _xRight - _xLeft;
		}

		/// <summary>
		/// Gets the real height of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.
		/// </summary>
		/// <returns>The real height of the current <see cref="Aspose.Pub.Utils.Coord">Coord</see>.</returns>
		public int GetHeight()
		{
			// Returns the height in raw internal units. It is negative if yBottom is less than
			// yTop.
			return _yBottom - _yTop;
		}

		/// <summary>
		/// Creates a new <see cref="System.Object" /> that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone()
		{
			// A shallow copy is enough because all four fields are readonly ints.
			return new Coord(_xLeft, _yTop, _xRight, _yBottom);
		}
	}
}
