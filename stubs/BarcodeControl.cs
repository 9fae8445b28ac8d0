// Replacement for outside code: the barcode server controls that the pages use cannot be had, so
// stubs/ holds small working ones. This file holds what they share. Debian's zint command does
// the MaxiCode and Aztec encoding; ZXing.Net does the PDF417 encoding.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stubs
{
	/// <summary>
	/// A server control that draws its symbol into a bitmap for the page to stream. It renders no
	/// HTML, so that the image stays the whole response.
	/// </summary>
	public abstract class BarcodeControl : WebControl
	{
		public string DataToEncode { get; set; } = "123456789";

		public bool ApplyTilde { get; set; }

		public int ImageResolution { get; set; } = 96;

		public bool OneBitPerPixelImage { get; set; }

		/// <summary>
		/// The control's rotation; each control's RotationAngles lists its four angles in the
		/// order of RotateFlipType.
		/// </summary>
		protected abstract RotateFlipType Rotation { get; }

		/// <summary>
		/// Draws the message, with the control's margins and captions, in the given colours.
		/// </summary>
		protected abstract Bitmap Draw(string message, Color fore, Color back);

		public Bitmap GetBitmapImageForBinaryStream()
		{
			Color fore = ForeColor.IsEmpty ? Color.Black : ForeColor;
			Color back = BackColor.IsEmpty ? Color.White : BackColor;
			string message = DataToEncode;
			if( ApplyTilde )
			{
				message = Regex.Replace(message, "~d(25[0-5]|2[0-4][0-9]|[01][0-9][0-9])", match => ((char)int.Parse(match.Groups[1].Value)).ToString());
			}
			Bitmap image = Draw(message, fore, back);
			image.RotateFlip(Rotation);
			return OneBitPerPixelImage ? OneBit(image, fore, back) : image;
		}

		protected override void Render(HtmlTextWriter writer)
		{
		}

		/// <summary>
		/// Runs zint on the message and returns the symbol that it draws, or throws with zint's
		/// message when zint refuses the input.
		/// </summary>
		protected static Bitmap Zint(string message, string options, Color fore, Color back)
		{
			ProcessStartInfo start = new ProcessStartInfo("zint", options + " --fg=" + Hex(fore) + " --bg=" + Hex(back) + " -i - --direct --filetype=PNG");
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using( Process zint = Process.Start(start) )
			{
				byte[] input = new UTF8Encoding(false).GetBytes(message);
				zint.StandardInput.BaseStream.Write(input, 0, input.Length);
				zint.StandardInput.Close();
				MemoryStream png = new MemoryStream();
				zint.StandardOutput.BaseStream.CopyTo(png);
				string error = zint.StandardError.ReadToEnd();
				zint.WaitForExit();
				if( zint.ExitCode != 0 )
				{
					throw new ArgumentException("zint: " + error.Trim());
				}
				using( Bitmap symbol = new Bitmap(png) )
				{
					return new Bitmap(symbol);
				}
			}
		}

		private static string Hex(Color color)
		{
			return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
		}

		/// <summary>
		/// The image in just the two colours, one bit a pixel: each pixel takes the colour that it
		/// is nearer to.
		/// </summary>
		private static Bitmap OneBit(Bitmap image, Color fore, Color back)
		{
			Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format1bppIndexed);
			ColorPalette palette = result.Palette;
			palette.Entries[0] = back;
			palette.Entries[1] = fore;
			result.Palette = palette;
			BitmapData data = result.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			byte[] bits = new byte[data.Stride * image.Height];
			for( int y = 0; y < image.Height; y++ )
			{
				for( int x = 0; x < image.Width; x++ )
				{
					Color pixel = image.GetPixel(x, y);
					if( Distance(pixel, fore) < Distance(pixel, back) )
					{
						bits[y * data.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
					}
				}
			}
			Marshal.Copy(bits, 0, data.Scan0, bits.Length);
			result.UnlockBits(data);
			return result;
		}

		private static int Distance(Color a, Color b)
		{
			return (a.R - b.R) * (a.R - b.R) + (a.G - b.G) * (a.G - b.G) + (a.B - b.B) * (a.B - b.B);
		}
	}

	/// <summary>
	/// A control whose module width and margins are physical sizes.
	/// </summary>
	public abstract class ScaledBarcodeControl : BarcodeControl
	{
		private double xDimensionInches = 0.06 / 2.54;
		private double leftMarginInches = 0.1 / 2.54;
		private double topMarginInches = 0.1 / 2.54;

		public string XDimensionCM
		{
			set { xDimensionInches = double.Parse(value, CultureInfo.InvariantCulture) / 2.54; }
		}

		public string XDimensionMILS
		{
			set { xDimensionInches = double.Parse(value, CultureInfo.InvariantCulture) / 1000; }
		}

		public string LeftMarginCM
		{
			set { leftMarginInches = double.Parse(value, CultureInfo.InvariantCulture) / 2.54; }
		}

		public string TopMarginCM
		{
			set { topMarginInches = double.Parse(value, CultureInfo.InvariantCulture) / 2.54; }
		}

		/// <summary>
		/// The module width in pixels at the image resolution, at least 1.
		/// </summary>
		protected int ModulePixels
		{
			get { return Math.Max(1, (int)Math.Round(xDimensionInches * ImageResolution)); }
		}

		protected int LeftMarginPixels
		{
			get { return (int)Math.Round(leftMarginInches * ImageResolution); }
		}

		protected int TopMarginPixels
		{
			get { return (int)Math.Round(topMarginInches * ImageResolution); }
		}

		/// <summary>
		/// A background of the given size, margins included, to draw the symbol on.
		/// </summary>
		protected Bitmap Canvas(int width, int height, Color back, out Graphics graphics)
		{
			Bitmap canvas = new Bitmap(width + 2 * LeftMarginPixels, height + 2 * TopMarginPixels);
			graphics = Graphics.FromImage(canvas);
			graphics.Clear(back);
			graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			graphics.PixelOffsetMode = PixelOffsetMode.Half;
			return canvas;
		}
	}
}
