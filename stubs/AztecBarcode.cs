// Replacement for outside code: the maker's Aztec server control cannot be had. Debian's zint
// command does the encoding.
using System;
using System.Drawing;
using System.Globalization;
using Stubs;

namespace IDAutomation.AztecServerControl
{
	/// <summary>
	/// One or more Aztec symbols side by side, with optional captions above and below.
	/// </summary>
	public class AztecBarcode : ScaledBarcodeControl
	{
		public enum RotationAngles { Rotate0, Rotate90, Rotate180, Rotate270 }

		public RotationAngles RotationAngle { get; set; }

		/// <summary>
		/// The per cent of the symbol given to error correction.
		/// </summary>
		public int ErrorCorrectionLevel { get; set; } = 23;

		public bool ReaderInitialization { get; set; }

		public int NumberOfSymbols { get; set; } = 1;

		/// <summary>
		/// The structured-append message ID.
		/// </summary>
		public string MessageAppend { get; set; } = "";

		public string CaptionAbove { get; set; } = "";

		public string CaptionBelow { get; set; } = "";

		public Font CaptionFontAbove { get; set; } = new Font(FontFamily.GenericSansSerif, 10);

		public Font CaptionFontBelow { get; set; } = new Font(FontFamily.GenericSansSerif, 10);

		public Color CaptionTopColor { get; set; } = Color.Black;

		public Color CaptionBottomColor { get; set; } = Color.Black;

		public StringAlignment CaptionTopAlignment { get; set; } = StringAlignment.Center;

		public StringAlignment CaptionBottomAlignment { get; set; } = StringAlignment.Center;

		protected override RotateFlipType Rotation
		{
			get { return (RotateFlipType)RotationAngle; }
		}

		protected override Bitmap Draw(string message, Color fore, Color back)
		{
			// zint's levels 1 to 4 give 10, 23, 36 and 50 per cent.
			int secure = ErrorCorrectionLevel <= 10 ? 1 : ErrorCorrectionLevel <= 23 ? 2 : ErrorCorrectionLevel <= 36 ? 3 : 4;
			string options = "-b AZTEC --secure=" + secure + " --scale=" + (ModulePixels / 2.0).ToString(CultureInfo.InvariantCulture);
			if( ReaderInitialization )
			{
				options += " --init";
			}
			int count = Math.Max(1, NumberOfSymbols);
			Bitmap[] symbols = new Bitmap[count];
			int width = 0;
			int height = 0;
			for( int i = 0; i < count; i++ )
			{
				int start = i * message.Length / count;
				string part = message.Substring(start, (i + 1) * message.Length / count - start);
				string append = count > 1 ? " \"--structapp=" + (i + 1) + "," + count + (MessageAppend == "" ? "" : "," + MessageAppend) + "\"" : "";
				symbols[i] = Zint(part, options + append, fore, back);
				width += (i > 0 ? LeftMarginPixels : 0) + symbols[i].Width;
				height = Math.Max(height, symbols[i].Height);
			}
			using( Bitmap measure = new Bitmap(1, 1) )
			using( Graphics measuring = Graphics.FromImage(measure) )
			using( Font above = PixelFont(CaptionFontAbove) )
			using( Font below = PixelFont(CaptionFontBelow) )
			{
				SizeF aboveSize = CaptionAbove == "" ? SizeF.Empty : measuring.MeasureString(CaptionAbove, above);
				SizeF belowSize = CaptionBelow == "" ? SizeF.Empty : measuring.MeasureString(CaptionBelow, below);
				int aboveHeight = (int)Math.Ceiling(aboveSize.Height);
				int contentWidth = Math.Max(width, (int)Math.Ceiling(Math.Max(aboveSize.Width, belowSize.Width)));
				Graphics graphics;
				Bitmap canvas = Canvas(contentWidth, aboveHeight + height + (int)Math.Ceiling(belowSize.Height), back, out graphics);
				using( graphics )
				{
					int x = LeftMarginPixels + (contentWidth - width) / 2;
					int y = TopMarginPixels + aboveHeight;
					foreach( Bitmap symbol in symbols )
					{
						graphics.DrawImage(symbol, new Rectangle(x, y + (height - symbol.Height) / 2, symbol.Width, symbol.Height));
						x += symbol.Width + LeftMarginPixels;
					}
					Caption(graphics, CaptionAbove, above, CaptionTopColor, CaptionTopAlignment, new RectangleF(LeftMarginPixels, TopMarginPixels, contentWidth, aboveHeight));
					Caption(graphics, CaptionBelow, below, CaptionBottomColor, CaptionBottomAlignment, new RectangleF(LeftMarginPixels, y + height, contentWidth, belowSize.Height));
				}
				return canvas;
			}
		}

		/// <summary>
		/// The font at its point size on an image of the control's resolution.
		/// </summary>
		private Font PixelFont(Font font)
		{
			return new Font(font.FontFamily, font.SizeInPoints * ImageResolution / 72, font.Style, GraphicsUnit.Pixel);
		}

		private static void Caption(Graphics graphics, string text, Font font, Color color, StringAlignment alignment, RectangleF area)
		{
			using( Brush brush = new SolidBrush(color) )
			using( StringFormat format = new StringFormat() )
			{
				format.Alignment = alignment;
				graphics.DrawString(text, font, brush, area, format);
			}
		}
	}
}
