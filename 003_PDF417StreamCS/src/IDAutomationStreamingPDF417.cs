/*
 * Serves a PDF417 barcode as an image stream. The page's Load handler copies each recognised
 * request parameter onto one barcode control, then renders that control to a bitmap and writes it
 * to the response. Several settings accept a long name and a short name; the short name is checked
 * later, so it wins when a request sends both. Numeric values that fail to convert are ignored,
 * and the control keeps its existing value. OnInit must run first, because it attaches Page_Load
 * to the Load event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using IDAutomation.PDF417ServerControl;

namespace PDF417StreamCS
{
	public class IDAutomationStreamingPDF417 : System.Web.UI.Page
	{
 
		/// <summary>
		/// This control is the only target of the request settings. Its
		/// GetBitmapImageForBinaryStream result is the image sent back to the client.
		/// </summary>
		protected IDAutomation.PDF417ServerControl.PDF417Barcode PDF417Barcode1;
 
		/// <summary>
		/// Each setting is tested as both not null and not empty, so an absent or blank parameter
		/// leaves the control unchanged. The binary flags MAE and MAL are the exception: they are
		/// always overwritten.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

		if (Request.Params.Get("Barcode") != "" && Request.Params.Get("Barcode") != null)
		{
		PDF417Barcode1.DataToEncode = Request.Params.Get("Barcode");
		}
		// "D" is checked after "Barcode", so a request with both encodes the value of "D".
		if (Request.Params.Get("D") != "" && Request.Params.Get("D") != null)
		{
		PDF417Barcode1.DataToEncode = Request.Params.Get("D");
		}

		if (Request.Params.Get("X") != "" && Request.Params.Get("X") != null)
		{
		PDF417Barcode1.XDimensionCM = Request.Params.Get("X");
		}
		   
		if (Request.Params.Get("M") != "" && Request.Params.Get("M") != null)
		{
		PDF417Barcode1.XDimensionMILS = Request.Params.Get("M");
		}

		if (Request.Params.Get("Left_Margin") != "" && Request.Params.Get("Left_Margin") != null)
		{
		PDF417Barcode1.LeftMarginCM = Request.Params.Get("Left_Margin");
		}

		if (Request.Params.Get("LM") != "" && Request.Params.Get("LM") != null)
		{
		PDF417Barcode1.LeftMarginCM = Request.Params.Get("LM");
		}

		if (Request.Params.Get("Top_Margin") != "" && Request.Params.Get("Top_Margin") != null)
		{
		PDF417Barcode1.TopMarginCM = Request.Params.Get("Top_Margin");
		}

		if (Request.Params.Get("TM") != "" && Request.Params.Get("TM") != null)
		{
		PDF417Barcode1.TopMarginCM = Request.Params.Get("TM");
		}
		   
		if (Request.Params.Get("BarColor") != "" && Request.Params.Get("BarColor") != null)
		{
		PDF417Barcode1.ForeColor = Color.FromName(Request.Params.Get("BarColor"));
		}

		if (Request.Params.Get("BC") != "" && Request.Params.Get("BC") != null)
		{
		PDF417Barcode1.ForeColor = Color.FromName(Request.Params.Get("BC"));
		}

		if (Request.Params.Get("BackgroundColor") != "" && Request.Params.Get("BackgroundColor") != null)
		{
		PDF417Barcode1.BackColor = Color.FromName(Request.Params.Get("BackgroundColor"));
		}
		   
		if (Request.Params.Get("BGC") != "" && Request.Params.Get("BGC") != null)
		{
		PDF417Barcode1.BackColor = Color.FromName(Request.Params.Get("BGC"));
		}

		// Convert.ToInt32 throws on text such as "abc" or on numbers outside the int range. The
		// empty catch then skips the assignment. The next four numeric blocks follow the same
		// pattern.
		if (Request.Params.Get("XYR") != "" && Request.Params.Get("XYR") != null)
		{
			   try
			   {
			   PDF417Barcode1.XtoYRatio = Convert.ToInt32 (Request.Params.Get("XYR"));
			   }
			   catch {}
		}

		if (Request.Params.Get("COL") != "" && Request.Params.Get("COL") != null)
		{
			   try
			   {
			   PDF417Barcode1.PDFColumns = Convert.ToInt32 (Request.Params.Get("COL"));
			   }
			   catch {}
		}

		if (Request.Params.Get("ECL") != "" && Request.Params.Get("ECL") != null)
		{
			   try
			   {
			   PDF417Barcode1.PDFErrorCorrectionLevel = Convert.ToInt32 (Request.Params.Get("ECL"));
			   }
			   catch {}
		}

		if (Request.Params.Get("ROWS") != "" && Request.Params.Get("ROWS") != null)
		{
			   try
			   {
			   PDF417Barcode1.PDFRows = Convert.ToInt32 (Request.Params.Get("ROWS"));
			   }
			   catch {}
		}

		if (Request.Params.Get("IR") != "" && Request.Params.Get("IR") != null)
		{
			   try
			   {
			   PDF417Barcode1.ImageResolution = Convert.ToInt32 (Request.Params.Get("IR"));
			   }
			   catch {}
		}

		if (Request.Params.Get("TRN") != "" && Request.Params.Get("TRN") != null)
		{
			   String TrunVar;
			   TrunVar = Request.Params.Get("TRN");
			   
			   // Only these exact spellings count as true. "TRUE" is accepted but "YES" or "True "
			   // with a trailing space is not, so any other non-empty value sets Truncated to
			   // false.
			   if (TrunVar.Equals("Y") || TrunVar.Equals("Yes") || TrunVar.Equals("True") || TrunVar.Equals("TRUE") || TrunVar.Equals("T") || TrunVar.Equals("t") || TrunVar.Equals("y") || TrunVar.Equals("true") || TrunVar.Equals("yes"))
			   {   
			   	PDF417Barcode1.Truncated = true;
			   }
			   else
			   {   
			   	PDF417Barcode1.Truncated = false;
			   }
		}

		// No emptiness check is made here. A missing MAE, or any value other than these four
		// spellings (for example "TRUE"), turns the macro feature off on every request.
		if (Request.Params.Get("MAE") == "True" ||  Request.Params.Get("MAE") == "true" || Request.Params.Get("MAE") == "T" || Request.Params.Get("MAE") == "t")
		{
	  		   PDF417Barcode1.MacroPDFEnable = true;
		}
		   else
		{
	  	 	   PDF417Barcode1.MacroPDFEnable = false;
		}

		   // Convert.ToInt32(null) returns 0, so a missing "MAF" sets file ID 0. Numbers outside
		   // 0..899, and text that is no number, leave the ID unchanged.
		   String maf_value = Request.Params.Get("MAF");
		   try
		   {
		   if (Convert.ToInt32 (maf_value) >= 0 && Convert.ToInt32 (maf_value) <= 899)
		   {
		   PDF417Barcode1.MacroPDFFileID = Convert.ToInt32(maf_value);
		   }
		   }
		   catch {}
		   // Follows the same rule as MAF, but the accepted segment index range is 0..99999. A
		   // missing MAS therefore sets segment index 0.
		   String mas_value = Request.Params.Get("MAS");
		   try
		   {
		   if (Convert.ToInt32 (mas_value) >= 0 && Convert.ToInt32 (mas_value) <= 99999)
		   {
		   PDF417Barcode1.MacroPDFSegmentIndex = Convert.ToInt32(mas_value);
		   }
		   }
		   catch {}

		// As with MAE, MacroPDFLastSegment is reset to false unless one of the four listed
		// spellings is sent.
		if (Request.Params.Get("MAL") == "True" ||  Request.Params.Get("MAL") == "true" || Request.Params.Get("MAL") == "T" || Request.Params.Get("MAL") == "t")
		{
		   	PDF417Barcode1.MacroPDFLastSegment = true;
		}
		   else
		{
		   	PDF417Barcode1.MacroPDFLastSegment = false;
		}

		if (Request.Params.Get("PT") != "" && Request.Params.Get("PT") != null)
		{
			   String PTildeVar;
			   PTildeVar = Request.Params.Get("PT");
			   
			   // Uses the same accepted spellings as TRN. Any other non-empty value turns
			   // ApplyTilde off.
			   if (PTildeVar.Equals("Y") || PTildeVar.Equals("Yes") || PTildeVar.Equals("True") || PTildeVar.Equals("TRUE") || PTildeVar.Equals("T") || PTildeVar.Equals("t") || PTildeVar.Equals("y") || PTildeVar.Equals("true") || PTildeVar.Equals("yes"))
			   {
		   		PDF417Barcode1.ApplyTilde = true;
			   }
			   else
			   {
		   		PDF417Barcode1.ApplyTilde = false;
			   }
		}

		if (Request.Params.Get("Rotate") != "" && Request.Params.Get("Rotate") != null)
		{
		   // Only the exact strings "90", "180" and "270" select a rotation. Any other non-empty
		   // value, such as "45" or "0", clears the rotation to None.
		   if (Request.Params.Get("Rotate").Equals ("90"))
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.Rotate90;
		   }
		   else if (Request.Params.Get("Rotate").Equals ("180"))
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.Rotate180;
		   }
		   else if (Request.Params.Get("Rotate").Equals ("270"))
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.Rotate270;
		   }
		   else
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.None;
		   }
		}

		// "O" is evaluated after "Rotate", so its angle replaces whatever "Rotate" set.
		if (Request.Params.Get("O") != "" && Request.Params.Get("O") != null)
		{
		   if (Request.Params.Get("O").Equals ("90"))
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.Rotate90;
		   }
		   else if (Request.Params.Get("O").Equals ("180"))
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.Rotate180;
		   }
		   else if (Request.Params.Get("O").Equals ("270"))
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.Rotate270;
		   }
		   else
		   {
			 PDF417Barcode1.RotationAngle = PDF417Barcode.RotationAngles.None;
		   }
		}

		if (Request.Params.Get("MODE") != "" && Request.Params.Get("MODE") != null)
		{
			   try
			   {
				// Only "text"/"Text" and "binary"/"Binary" are matched. Other values fall through
				// both branches and leave PDFMode unchanged.
				if (Request.Params.Get("MODE").Equals("text") || Request.Params.Get("MODE").Equals("Text"))
				{
		   		    PDF417Barcode1.PDFMode = PDF417Barcode.PDF417Modes.text;
				}
				else if (Request.Params.Get("MODE").Equals("binary") || Request.Params.Get("MODE").Equals("Binary"))
				{
		   	  	    PDF417Barcode1.PDFMode = PDF417Barcode.PDF417Modes.binary;
				}
			   }
			   catch {}
		}


		// FORMAT takes precedence over "I". Once this block writes an image it returns, so "I" is
		// never read on that request.
		if (Request.Params.Get("FORMAT") != "" && Request.Params.Get("FORMAT") != null)
			{

				String imageFormat;
				imageFormat = Request.Params.Get("FORMAT");
				   // Both JPEG and GIF output use a multi-bit image. Only the 1bmp option switches
				   // the control to one bit per pixel, and that must be set before the bitmap is
				   // requested.
				   if (imageFormat.Equals ("jpeg") || imageFormat.Equals ("JPEG"))
				   {
			            PDF417Barcode1.OneBitPerPixelImage = false;

						Response.ContentType = "image/jpeg";
						PDF417Barcode1.GetBitmapImageForBinaryStream().Save(Response.OutputStream, ImageFormat.Jpeg);
				   }
				   else if (imageFormat.Equals ("1bmp") || imageFormat.Equals ("1BMP"))
				   {
					PDF417Barcode1.OneBitPerPixelImage = true;
					// The BMP is encoded into a MemoryStream first and then copied to the
					// response. Both the bitmap and the buffer are disposed after the copy.
					MemoryStream ms = new MemoryStream();
					Bitmap bm = PDF417Barcode1.GetBitmapImageForBinaryStream();
					Response.ContentType = "image/bmp";
					bm.Save(ms, ImageFormat.Bmp);
					ms.WriteTo(Response.OutputStream);
					bm.Dispose();
					ms.Dispose();
				   }
				   else
				   {
					// Any FORMAT value other than the JPEG and 1bmp spellings, for example "png",
					// produces a GIF.
					PDF417Barcode1.OneBitPerPixelImage = false;
					Response.ContentType = "image/gif";
					PDF417Barcode1.GetBitmapImageForBinaryStream().Save(Response.OutputStream, ImageFormat.Gif);
				   }
				   return;
			}

		// The "I" parameter selects the format through the same three branches as FORMAT. It is
		// reached only when FORMAT is absent or empty.
		if (Request.Params.Get("I") != "" && Request.Params.Get("I") != null)
		{

			   String ImageVar;
			   ImageVar = Request.Params.Get("I");
			   if (ImageVar.Equals ("jpeg") || ImageVar.Equals ("JPEG"))
			   {
			            PDF417Barcode1.OneBitPerPixelImage = false;

						Response.ContentType = "image/jpeg";
						PDF417Barcode1.GetBitmapImageForBinaryStream().Save(Response.OutputStream, ImageFormat.Jpeg);
			   }
			   else if (ImageVar.Equals ("1bmp") || ImageVar.Equals ("1BMP"))
			   {
				PDF417Barcode1.OneBitPerPixelImage = true;
				MemoryStream ms = new MemoryStream();
				Bitmap bm = PDF417Barcode1.GetBitmapImageForBinaryStream();
				Response.ContentType = "image/bmp";
				bm.Save(ms, ImageFormat.Bmp);
				ms.WriteTo(Response.OutputStream);
				bm.Dispose();
				ms.Dispose();
			   }
			   else
			   {
				PDF417Barcode1.OneBitPerPixelImage = false;
					Response.ContentType = "image/gif";
					PDF417Barcode1.GetBitmapImageForBinaryStream().Save(Response.OutputStream, ImageFormat.Gif);
			   }
		}
		else
		{
		    // When neither FORMAT nor "I" is given, the barcode is streamed as a GIF by default.
		    PDF417Barcode1.OneBitPerPixelImage = false;
			Response.ContentType = "image/gif";
			PDF417Barcode1.GetBitmapImageForBinaryStream().Save(Response.OutputStream, ImageFormat.Gif);
		}
		}
   
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs. Without that call the
		/// Load event would have no handler, and the page would write no image.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			 this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		}
	}
