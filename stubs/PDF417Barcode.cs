// Replacement for outside code: the maker's PDF417 server control cannot be had. ZXing.Net's
// PDF417Writer does the encoding; the control draws its modules. For Macro PDF417, ZXing.Net
// requires a segment count above the segment index, so the control gives index + 1 for the last
// segment and index + 2 otherwise.
using System.Collections.Generic;
using System.Drawing;
using Stubs;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;
using ZXing.PDF417.Internal;

namespace IDAutomation.PDF417ServerControl
{
	/// <summary>
	/// A PDF417 symbol, each row XtoYRatio modules high.
	/// </summary>
	public class PDF417Barcode : ScaledBarcodeControl
	{
		public enum RotationAngles { None, Rotate90, Rotate180, Rotate270 }

		public enum PDF417Modes { text, binary }

		public RotationAngles RotationAngle { get; set; }

		public int XtoYRatio { get; set; } = 3;

		/// <summary>
		/// The data columns; 0 leaves them to the encoder, like PDFRows.
		/// </summary>
		public int PDFColumns { get; set; }

		public int PDFRows { get; set; }

		public int PDFErrorCorrectionLevel { get; set; } = 2;

		public bool Truncated { get; set; }

		public PDF417Modes PDFMode { get; set; } = PDF417Modes.text;

		public bool MacroPDFEnable { get; set; }

		public int MacroPDFFileID { get; set; }

		public int MacroPDFSegmentIndex { get; set; }

		public bool MacroPDFLastSegment { get; set; }

		protected override RotateFlipType Rotation
		{
			get { return (RotateFlipType)RotationAngle; }
		}

		protected override Bitmap Draw(string message, Color fore, Color back)
		{
			Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
			hints[EncodeHintType.MARGIN] = 0;
			hints[EncodeHintType.PDF417_ASPECT_RATIO] = PDF417AspectRatio.A1;
			hints[EncodeHintType.ERROR_CORRECTION] = (PDF417ErrorCorrectionLevel)PDFErrorCorrectionLevel;
			hints[EncodeHintType.PDF417_COMPACT] = Truncated;
			hints[EncodeHintType.PDF417_COMPACTION] = PDFMode == PDF417Modes.text ? Compaction.TEXT : Compaction.BYTE;
			if( MacroPDFEnable )
			{
				PDF417MacroMetadata macro = new PDF417MacroMetadata();
				macro.FileId = MacroPDFFileID.ToString("000");
				macro.SegmentIndex = MacroPDFSegmentIndex;
				macro.IsLastSegment = MacroPDFLastSegment;
				macro.SegmentCount = MacroPDFSegmentIndex + (MacroPDFLastSegment ? 1 : 2);
				hints[EncodeHintType.PDF417_MACRO_META_DATA] = macro;
			}
			// ZXing.Net keeps to the rows asked for only when the columns leave room for the
			// message, so with the rows set and the columns left to it, the columns grow until
			// the message fits.
			int columns = PDFColumns > 0 ? PDFColumns : 1;
			BitMatrix matrix = null;
			while( matrix == null )
			{
				hints[EncodeHintType.PDF417_DIMENSIONS] = PDFRows > 0 ? new Dimensions(columns, columns, PDFRows, PDFRows) : new Dimensions(columns, PDFColumns > 0 ? columns : 30, 3, 90);
				try
				{
					matrix = new PDF417Writer().encode(message, BarcodeFormat.PDF_417, 0, 0, hints);
				}
				catch( WriterException ) when( PDFColumns == 0 && PDFRows > 0 && columns < 30 )
				{
					columns++;
				}
			}
			if( matrix[8, 0] )
			{
				// The writer turned a symbol taller than wide a quarter turn (the ninth module of
				// every upright row is white); a height asked for above the width keeps it upright.
				matrix = new PDF417Writer().encode(message, BarcodeFormat.PDF_417, 0, 1, hints);
			}
			int module = ModulePixels;
			int row = XtoYRatio * module;
			Graphics graphics;
			Bitmap canvas = Canvas(matrix.Width * module, matrix.Height * row, back, out graphics);
			using( graphics )
			using( Brush brush = new SolidBrush(fore) )
			{
				for( int y = 0; y < matrix.Height; y++ )
				{
					for( int x = 0; x < matrix.Width; x++ )
					{
						if( matrix[x, y] )
						{
							graphics.FillRectangle(brush, LeftMarginPixels + x * module, TopMarginPixels + y * row, module, row);
						}
					}
				}
			}
			return canvas;
		}
	}
}
