// Replacement for outside code: the maker's MaxiCode server control cannot be had. Debian's zint
// command does the encoding.
using System.Drawing;
using System.Globalization;
using Stubs;

namespace IDAutomation.MaxicodeServerControl
{
	public enum RotationAngles { RotateNoneFlipNone, Rotate90, Rotate180, Rotate270 }

	public enum EncodingModes { Mode2, Mode3, Mode4, Mode5, Mode6 }

	/// <summary>
	/// A MaxiCode symbol, about 1.11 inches wide at the image resolution.
	/// </summary>
	public class Maxicode : BarcodeControl
	{
		public RotationAngles RotationAngle { get; set; }

		public EncodingModes EncodingMode { get; set; } = EncodingModes.Mode4;

		public string ZipCode { get; set; } = "";

		public string CountryCode { get; set; } = "";

		public string ServiceClass { get; set; } = "";

		protected override RotateFlipType Rotation
		{
			get { return (RotateFlipType)RotationAngle; }
		}

		protected override Bitmap Draw(string message, Color fore, Color back)
		{
			int mode = (int)EncodingMode + 2;
			string options = "-b MAXICODE --mode=" + mode;
			if( mode < 4 )
			{
				options += " \"--primary=" + ZipCode + CountryCode + ServiceClass + "\"";
			}
			// zint draws MaxiCode about 300 pixels wide at scale 1, and warns below scale 0.5.
			double scale = System.Math.Max(0.5, 1.11 * ImageResolution / 300);
			return Zint(message, options + " --scale=" + scale.ToString(CultureInfo.InvariantCulture), fore, back);
		}
	}
}
