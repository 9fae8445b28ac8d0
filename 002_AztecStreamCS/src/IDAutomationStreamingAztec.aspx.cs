/*
 * Serves an Aztec barcode as a raw image response: Page_Load copies request parameters onto the
 * AztecBarcode1 control and then writes the control's bitmap straight into the response body as
 * JPEG, BMP or GIF. Most settings accept both a long name and a short alias, and each check simply
 * assigns, so whichever check runs later wins when both are supplied. A parameter that is missing
 * or empty leaves the control's current value untouched. All property assignments finish before
 * the image is requested at the end, since the bitmap is built from the control's state at that
 * moment. OnInit attaches Page_Load to the Load event.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using IDAutomation.AztecServerControl;

namespace AztecStreamCS
{
	public class IDAutomationStreamingAztec : System.Web.UI.Page
	{
		#region Generated Code
		/// <summary>
		/// The barcode control that every parameter below configures; its state at the end of
		/// Page_Load decides the image that is written out.
		/// </summary>
		protected IDAutomation.AztecServerControl.AztecBarcode AztecBarcode1;
	
		private void Page_Load(Object sender, System.EventArgs e)
		{
			#region Data
			// Request.Params merges query string, form, cookie and server variable values, so the
			// data can arrive by GET or POST. A value is applied only when present and non-empty;
			// otherwise the control keeps the DataToEncode it already had.
			if(this.Request.Params.Get("Barcode")!= "" && this.Request.Params.Get("Barcode")!=null)
			{
				AztecBarcode1.DataToEncode= this.Request.Params.Get("Barcode");
			}
		
			if(this.Request.Params.Get("D")!= "" && this.Request.Params.Get("D")!=null)
			{
				// Checked after Barcode, so if a request carries both, e.g. Barcode=ABC&D=123, the
				// control encodes 123.
				AztecBarcode1.DataToEncode= this.Request.Params.Get("D");
			}
			#endregion
			#region Dimension
			if(this.Request.Params.Get("X")!= "" && this.Request.Params.Get("X")!=null)
			{
				// The dimension and margin values are handed to the control as unparsed strings;
				// both an XDimensionCM and an XDimensionMILS value may be sent in one request.
				AztecBarcode1.XDimensionCM= this.Request.Params.Get("X");
			}
			
			if(this.Request.Params.Get("M")!= "" && this.Request.Params.Get("M")!=null)
			{
				AztecBarcode1.XDimensionMILS= this.Request.Params.Get("M");
			}
			
			if(this.Request.Params.Get("Left_Margin")!= "" && this.Request.Params.Get("Left_Margin")!=null)
			{
				AztecBarcode1.LeftMarginCM= this.Request.Params.Get("Left_Margin");
			}
			
			if(this.Request.Params.Get("LM")!= "" && this.Request.Params.Get("LM")!=null)
			{
				// The short aliases LM and TM are read after their long forms, so they take
				// precedence when both are sent.
				AztecBarcode1.LeftMarginCM= this.Request.Params.Get("LM");
			}
			
			if(this.Request.Params.Get("Top_Margin")!= "" && this.Request.Params.Get("Top_Margin")!=null)
			{
				AztecBarcode1.TopMarginCM= this.Request.Params.Get("Top_Margin");
			}
			
			if(this.Request.Params.Get("TM")!= "" && this.Request.Params.Get("TM")!=null)
			{
				AztecBarcode1.TopMarginCM= this.Request.Params.Get("TM");
			}
			
			if(this.Request.Params.Get("ECL")!= "" && this.Request.Params.Get("ECL")!=null)
			{
				// Convert.ToInt32 is not wrapped here, so a non-numeric value such as ECL=high
				// raises a FormatException and the request ends before any image is written; the
				// same holds for NS below.
				AztecBarcode1.ErrorCorrectionLevel= Convert.ToInt32(this.Request.Params.Get("ECL"));
			}
			
			if(this.Request.Params.Get("NS")!= "" && this.Request.Params.Get("NS")!=null)
			{
				AztecBarcode1.NumberOfSymbols= Convert.ToInt32(this.Request.Params.Get("NS"));
			}
			
			if(this.Request.Params.Get("RI")!= "" && this.Request.Params.Get("RI")!=null)
			{
				string RInitialization= this.Request.Params.Get("RI");
				// Only these nine exact spellings count as true; every other non-empty value,
				// including YES, 1 or on, sets ReaderInitialization to false rather than leaving
				// it unchanged.
				if(RInitialization.Equals("Y") || RInitialization.Equals("Yes") || RInitialization.Equals("True") || RInitialization.Equals("TRUE")||RInitialization.Equals("T")|| RInitialization.Equals("t")|| RInitialization.Equals("true")|| RInitialization.Equals("yes") || RInitialization.Equals("y"))
				{
					AztecBarcode1.ReaderInitialization= true;
				}
				else
				{
					AztecBarcode1.ReaderInitialization= false;
				}
			}
			
			if(this.Request.Params.Get("MA")!= "" && this.Request.Params.Get("MA")!=null)
			{
				// MessageAppend is passed through as a string without parsing.
				AztecBarcode1.MessageAppend= this.Request.Params.Get("MA");
			}
			#endregion
			#region Color
						
			if ( this.Request.Params.Get("IR") != "" && this.Request.Params.Get("IR") != null)
			{
				//since an Aztec Barcode is a bitmap image, it must be redrawn (at a higher resolution) if the resolution is changed
				try
				{
					// Unlike ECL and NS, a bad value here, e.g. IR=abc, is swallowed by the empty
					// catch and the control keeps its previous resolution.
					AztecBarcode1.ImageResolution = Convert.ToInt32(this.Request.Params.Get("IR"));
				}
				catch
				{}
			
			}
			
			if(this.Request.Params.Get("BarColor")!= "" && this.Request.Params.Get("BarColor")!=null)
			{
				// Color.FromName resolves known color names such as Red or Navy and does not throw
				// on a name it does not know. BC and BGC are read after BarColor and
				// BackgroundColor and so override them.
				AztecBarcode1.ForeColor= System.Drawing.Color.FromName(Request.Params.Get("BarColor"));
			}
			
			if(this.Request.Params.Get("BC")!= "" && this.Request.Params.Get("BC")!=null)
			{
				AztecBarcode1.ForeColor= System.Drawing.Color.FromName(Request.Params.Get("BC"));
			}
						
			if(this.Request.Params.Get("BackgroundColor")!= "" && this.Request.Params.Get("BackgroundColor")!=null)
			{
				AztecBarcode1.BackColor= System.Drawing.Color.FromName(Request.Params.Get("BackgroundColor"));
			}
			
			if(this.Request.Params.Get("BGC")!= "" && this.Request.Params.Get("BGC")!=null)
			{
				AztecBarcode1.BackColor= System.Drawing.Color.FromName(Request.Params.Get("BGC"));
			}
			#endregion
			#region Caption
			
			//Different naming format for CaptionAbove letter.  A full caption top parameter and CaptionAbove (AS IN STANDALONE PRODUCT)
			if(this.Request.Params.Get("CaptionAbove")!= "" && this.Request.Params.Get("CaptionAbove")!=null)
			{
				AztecBarcode1.CaptionAbove = this.Request.Params.Get("CaptionAbove");
			}
			
			if(this.Request.Params.Get("CA")!= "" && this.Request.Params.Get("CA")!=null)
			{
				AztecBarcode1.CaptionAbove = this.Request.Params.Get("CA");
			}
			
			
			//Different naming format for CaptionBelow letter.  A full caption bottom parameter and CaptionBelow (AS IN STANDALONE PRODUCT)
			if(this.Request.Params.Get("CaptionBelow")!= "" && this.Request.Params.Get("CaptionBelow")!=null)
			{
				AztecBarcode1.CaptionBelow = this.Request.Params.Get("CaptionBelow");
			}
			
			if(this.Request.Params.Get("CB")!= "" && this.Request.Params.Get("CB")!=null)
			{
				AztecBarcode1.CaptionBelow = this.Request.Params.Get("CB");
			}
			
			// Set caption fonts
			
			if (this.Request.Params.Get ("CF")!= "" && this.Request.Params.Get ("CF") != null)
			{
				// Each Font is rebuilt from the requested family name and the existing size,
				// because a Font's family and size cannot be changed in place. CF sets both
				// captions, and CaptionFont, read next, overrides it.
				AztecBarcode1.CaptionFontBelow = new System.Drawing.Font (this.Request.Params.Get ("CF"), AztecBarcode1.CaptionFontBelow.Size);
				AztecBarcode1.CaptionFontAbove = new System.Drawing.Font (this.Request.Params.Get ("CF"), AztecBarcode1.CaptionFontAbove.Size);
			}
			
			if (this.Request.Params.Get ("CaptionFont")!= "" && this.Request.Params.Get ("CaptionFont") != null)
			{
				AztecBarcode1.CaptionFontBelow = new System.Drawing.Font (this.Request.Params.Get ("CaptionFont"), AztecBarcode1.CaptionFontBelow.Size);
				AztecBarcode1.CaptionFontAbove = new System.Drawing.Font (this.Request.Params.Get ("CaptionFont"), AztecBarcode1.CaptionFontAbove.Size);
			}
			
			if (this.Request.Params.Get ("CTF")!= "" && this.Request.Params.Get ("CTF") != null)
			{
				// The top-only and bottom-only family parameters run after the shared ones, so
				// e.g. CF=Arial&CTF=Verdana gives Verdana above and Arial below.
				AztecBarcode1.CaptionFontAbove = new System.Drawing.Font (this.Request.Params.Get ("CTF"), AztecBarcode1.CaptionFontAbove.Size);
			}
			
			if (this.Request.Params.Get ("CaptionTopFont")!= "" && this.Request.Params.Get ("CaptionTopFont") != null)
			{
				AztecBarcode1.CaptionFontAbove = new System.Drawing.Font (this.Request.Params.Get ("CaptionTopFont"), AztecBarcode1.CaptionFontAbove.Size);
			}
			
			if (this.Request.Params.Get ("CBF")!= "" && this.Request.Params.Get ("CBF") != null)
			{
				AztecBarcode1.CaptionFontBelow = new System.Drawing.Font (this.Request.Params.Get ("CBF"), AztecBarcode1.CaptionFontBelow.Size);
			}
			
			if (this.Request.Params.Get ("CaptionBottomFont")!= "" && this.Request.Params.Get ("CaptionBottomFont") != null)
			{
				AztecBarcode1.CaptionFontBelow = new System.Drawing.Font (this.Request.Params.Get ("CaptionBottomFont"), AztecBarcode1.CaptionFontBelow.Size);
			}
			
			//Define Caption font color
			
			if(this.Request.Params.Get("CFC")!= "" && this.Request.Params.Get("CFC")!=null)
			{
				// Caption colors follow the same layering as fonts: CFC, then CaptionFontColor for
				// both captions, then the per-side CTC/CaptionTopColor and CBC/CaptionBottomColor,
				// each later one winning.
				AztecBarcode1.CaptionTopColor = System.Drawing.Color.FromName(Request.Params.Get("CFC"));
				AztecBarcode1.CaptionBottomColor = System.Drawing.Color.FromName(Request.Params.Get("CFC"));
			}
			
			if(this.Request.Params.Get("CaptionFontColor")!= "" && this.Request.Params.Get("CaptionFontColor")!=null)
			{
				AztecBarcode1.CaptionTopColor = System.Drawing.Color.FromName(Request.Params.Get("CaptionFontColor"));
				AztecBarcode1.CaptionBottomColor = System.Drawing.Color.FromName(Request.Params.Get("CaptionFontColor"));
			}
			
			if(this.Request.Params.Get("CTC")!= "" && this.Request.Params.Get("CTC")!=null)
			{
				AztecBarcode1.CaptionTopColor= System.Drawing.Color.FromName(Request.Params.Get("CTC"));
			}
			
			if(this.Request.Params.Get("CaptionTopColor")!= "" && this.Request.Params.Get("CaptionTopColor")!=null)
			{
				AztecBarcode1.CaptionTopColor= System.Drawing.Color.FromName(Request.Params.Get("CaptionTopColor"));
			}
			
			if(this.Request.Params.Get("CBC")!= "" && this.Request.Params.Get("CBC")!=null)
			{
				AztecBarcode1.CaptionBottomColor= System.Drawing.Color.FromName(Request.Params.Get("CBC"));
			}
			
			if(this.Request.Params.Get("CaptionBottomColor")!= "" && this.Request.Params.Get("CaptionBottomColor")!=null)
			{
				AztecBarcode1.CaptionBottomColor= System.Drawing.Color.FromName(Request.Params.Get("CaptionBottomColor"));
			}
			
			//Define Caption Font Sizes
			
			if(this.Request.Params.Get("CFS")!= "" && this.Request.Params.Get("CFS")!=null)
			{
				// Sizes are applied after all family names, so the rebuilt font keeps the family
				// chosen above; e.g. CF=Arial&CFS=12 yields Arial at size 12 on both captions.
				// Convert.ToSingle is not wrapped, so a non-numeric size throws.
				string fsize = this.Request.Params.Get("CFS");
				AztecBarcode1.CaptionFontAbove=new System.Drawing.Font(AztecBarcode1.CaptionFontAbove.Name, Convert.ToSingle(fsize));
				AztecBarcode1.CaptionFontBelow=new System.Drawing.Font(AztecBarcode1.CaptionFontBelow.Name, Convert.ToSingle(fsize));
				
			}
			
			if(this.Request.Params.Get("CaptionFontSize")!= "" && this.Request.Params.Get("CaptionFontSize")!=null)
			{
				string fsize = this.Request.Params.Get("CaptionFontSize");
				AztecBarcode1.CaptionFontAbove=new System.Drawing.Font(AztecBarcode1.CaptionFontAbove.Name, Convert.ToSingle(fsize));
				AztecBarcode1.CaptionFontBelow=new System.Drawing.Font(AztecBarcode1.CaptionFontBelow.Name, Convert.ToSingle(fsize));
				
			}
			
			// Top-only size, read after the shared sizes so it overrides them for the caption
			// above.
			if(this.Request.Params.Get("CTS")!= "" && this.Request.Params.Get("CTS")!=null)
			{
				string fsize = this.Request.Params.Get("CTS");
				AztecBarcode1.CaptionFontAbove=new System.Drawing.Font(AztecBarcode1.CaptionFontAbove.Name, Convert.ToSingle(fsize));
			}
			
			if(this.Request.Params.Get("CaptionTopSize")!= "" && this.Request.Params.Get("CaptionTopSize")!=null)
			{
				string fsize = this.Request.Params.Get("CaptionTopSize");
				AztecBarcode1.CaptionFontAbove=new System.Drawing.Font(AztecBarcode1.CaptionFontAbove.Name, Convert.ToSingle(fsize));
			}
			
			// Bottom-only size; same rule as the top, touching only CaptionFontBelow.
			if(this.Request.Params.Get("CBS")!= "" && this.Request.Params.Get("CBS")!=null)
			{
				string fsize = this.Request.Params.Get("CBS");
				AztecBarcode1.CaptionFontBelow = new System.Drawing.Font(AztecBarcode1.CaptionFontBelow.Name, Convert.ToSingle(fsize));
			}
			
			if(this.Request.Params.Get("CaptionBottomSize")!= "" && this.Request.Params.Get("CaptionBottomSize")!=null)
			{
				string fsize = this.Request.Params.Get("CaptionBottomSize");
				AztecBarcode1.CaptionFontBelow = new System.Drawing.Font(AztecBarcode1.CaptionFontBelow.Name, Convert.ToSingle(fsize));
			}
			
			//Caption Alignment (default= center)
						
			if (this.Request.Params.Get ("CTA")!= "" && this.Request.Params.Get ("CTA") != null)
			{
				// Matching is exact against three spellings per alignment; a value such as LEFT or
				// cEnter matches none of the branches and leaves CaptionTopAlignment as it was.
				if (this.Request.Params.Get ("CTA").Equals ("Center") || this.Request.Params.Get ("CTA").Equals ("center") || this.Request.Params.Get ("CTA").Equals ("CENTER"))
						{
							AztecBarcode1.CaptionTopAlignment = System.Drawing.StringAlignment.Center;
						}
				if (this.Request.Params.Get ("CTA").Equals ("Far") || this.Request.Params.Get ("CTA").Equals ("far") || this.Request.Params.Get ("CTA").Equals ("FAR"))
						{
							AztecBarcode1.CaptionTopAlignment = System.Drawing.StringAlignment.Far;
						}
				if (this.Request.Params.Get ("CTA").Equals ("Near") || this.Request.Params.Get ("CTA").Equals ("near") || this.Request.Params.Get ("CTA").Equals ("NEAR"))
						{
							AztecBarcode1.CaptionTopAlignment = System.Drawing.StringAlignment.Near;
						}
			}
			
			// Read after CTA, so when both hold a recognized value this one decides the top
			// alignment.
			if (this.Request.Params.Get ("CaptionTopAlignment")!= "" && this.Request.Params.Get ("CaptionTopAlignment") != null)
			{
				if (this.Request.Params.Get ("CaptionTopAlignment").Equals ("Center") || this.Request.Params.Get ("CaptionTopAlignment").Equals ("center") || this.Request.Params.Get ("CaptionTopAlignment").Equals ("CENTER"))
						{
							AztecBarcode1.CaptionTopAlignment = System.Drawing.StringAlignment.Center;
						}
				if (this.Request.Params.Get ("CaptionTopAlignment").Equals ("Far") || this.Request.Params.Get ("CaptionTopAlignment").Equals ("far") || this.Request.Params.Get ("CaptionTopAlignment").Equals ("FAR"))
						{
							AztecBarcode1.CaptionTopAlignment = System.Drawing.StringAlignment.Far;
						}
				if (this.Request.Params.Get ("CaptionTopAlignment").Equals ("Near") || this.Request.Params.Get ("CaptionTopAlignment").Equals ("near") || this.Request.Params.Get ("CaptionTopAlignment").Equals ("NEAR"))
						{
							AztecBarcode1.CaptionTopAlignment = System.Drawing.StringAlignment.Near;
						}
			}
			
			// Same three-way match for the caption below; CaptionBottomAlignment, read next,
			// overrides CBA.
			if (this.Request.Params.Get ("CBA")!= "" && this.Request.Params.Get ("CBA") != null)
			{
				if (this.Request.Params.Get ("CBA").Equals ("Center") || this.Request.Params.Get ("CBA").Equals ("center") || this.Request.Params.Get ("CBA").Equals ("CENTER"))
						{
							AztecBarcode1.CaptionBottomAlignment = System.Drawing.StringAlignment.Center;
						}
				if (this.Request.Params.Get ("CBA").Equals ("Far") || this.Request.Params.Get ("CBA").Equals ("far") || this.Request.Params.Get ("CBA").Equals ("FAR"))
						{
							AztecBarcode1.CaptionBottomAlignment = System.Drawing.StringAlignment.Far;
						}
				if (this.Request.Params.Get ("CBA").Equals ("Near") || this.Request.Params.Get ("CBA").Equals ("near") || this.Request.Params.Get ("CBA").Equals ("NEAR"))
						{
							AztecBarcode1.CaptionBottomAlignment = System.Drawing.StringAlignment.Near;
						}
			}
			
			if (this.Request.Params.Get ("CaptionBottomAlignment")!= "" && this.Request.Params.Get ("CaptionBottomAlignment") != null)
			{
				if (this.Request.Params.Get ("CaptionBottomAlignment").Equals ("Center") || this.Request.Params.Get ("CaptionBottomAlignment").Equals ("center") || this.Request.Params.Get ("CaptionBottomAlignment").Equals ("CENTER"))
						{
							AztecBarcode1.CaptionBottomAlignment = System.Drawing.StringAlignment.Center;
						}
				if (this.Request.Params.Get ("CaptionBottomAlignment").Equals ("Far") || this.Request.Params.Get ("CaptionBottomAlignment").Equals ("far") || this.Request.Params.Get ("CaptionBottomAlignment").Equals ("FAR"))
						{
							AztecBarcode1.CaptionBottomAlignment = System.Drawing.StringAlignment.Far;
						}
				if (this.Request.Params.Get ("CaptionBottomAlignment").Equals ("Near") || this.Request.Params.Get ("CaptionBottomAlignment").Equals ("near") || this.Request.Params.Get ("CaptionBottomAlignment").Equals ("NEAR"))
						{
							AztecBarcode1.CaptionBottomAlignment = System.Drawing.StringAlignment.Near;
						}
			}

			#endregion
			#region Other
			
			//Apply Tilde
			
			if(this.Request.Params.Get("PT")!= "" && this.Request.Params.Get("PT")!=null)
			{
				string pt = this.Request.Params.Get("PT");
				// Uses the same nine true spellings as RI; any other value turns ApplyTilde off.
				if( pt.Equals("Y") || pt.Equals("Yes") || pt.Equals("True") || pt.Equals("TRUE")|| pt.Equals("T")|| pt.Equals("t")|| pt.Equals("true")|| pt.Equals("yes") || pt.Equals("y"))
				{
					AztecBarcode1.ApplyTilde =true;
				}
				else
				{
					AztecBarcode1.ApplyTilde =false;
				}
			}
			
			//Rotate Angle
			if ( this.Request.Params.Get ("Rotate")!= "" && this.Request.Params.Get ("Rotate") != null)
			{
				// Only the exact strings 90, 180 and 270 select a rotation; any other value, e.g.
				// 45 or -90, resets the angle to Rotate0 instead of leaving it alone.
				if (this.Request.Params.Get ("Rotate").Equals ("90"))
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate90;
				}
				else if (this.Request.Params.Get ("Rotate").Equals ("180"))
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate180;
				}
				else if (this.Request.Params.Get ("Rotate").Equals ("270"))
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate270;
				}
				else
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate0;
				}
			
			}
			
			//Alternate Rotate angle name
			if( this.Request.Params.Get ("O")!= "" && this.Request.Params.Get ("O") != null)
			{
				// O is checked after Rotate, so it wins when both are present, even when its value
				// falls through to Rotate0.
				if (this.Request.Params.Get ("O").Equals ("90"))
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate90;
				}
				else if (this.Request.Params.Get ("O").Equals ("180"))
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate180;
				}
				else if (this.Request.Params.Get ("O").Equals ("270"))
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate270;
				}
				else
				{
					AztecBarcode1.RotationAngle = IDAutomation.AztecServerControl.AztecBarcode.RotationAngles.Rotate0;
				}
			}
			#endregion
			#region Initialize Streaming
			//Specify the Output Image Format
			if ( this.Request.Params.Get ("FORMAT") != "" && this.Request.Params.Get ("FORMAT") != null)
			{
				string format = this.Request.Params.Get ("FORMAT");
				// OneBitPerPixelImage is set before GetBitmapImageForBinaryStream in each branch
				// because the bitmap is produced from the control's settings at the moment of that
				// call.
				if (format.Equals ("jpeg") || format.Equals ("JPEG"))
				{
					//Jpeg is never a 1 bit per pixel image
					AztecBarcode1.OneBitPerPixelImage = false;
					
					System.Drawing.Imaging.ImageCodecInfo [] myEncoders;
					myEncoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders ();
					
					// Create an Encoder object based on the GUID for the Quality parameter category.
					EncoderParameters myEncoderParameters = new EncoderParameters(1);
					
					EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (byte)100);
					myEncoderParameters.Param[0] = myEncoderParameter;
					
					this.Response.ContentType = "image/jpeg";
					// The bitmap is saved with the encoder at index 1 of the array
					// GetImageEncoders returns, together with the single quality parameter of 100
					// built above.
					AztecBarcode1.GetBitmapImageForBinaryStream ().Save (this.Response.OutputStream, myEncoders[1], myEncoderParameters);
				}
				else if (format.Equals ("1bmp") || format.Equals ("1BMP"))
				{
					AztecBarcode1.OneBitPerPixelImage = true;
					// The 1-bit BMP is first saved into a MemoryStream and then copied to the
					// response in one write; the bitmap and the buffer are disposed once the copy
					// is done.
					MemoryStream m = new MemoryStream ();
					Bitmap bitmap = AztecBarcode1.GetBitmapImageForBinaryStream ();
					this.Response.ContentType = "image/bmp";
					bitmap.Save (m, System.Drawing.Imaging.ImageFormat.Bmp);
					m.WriteTo (this.Response.OutputStream);
					bitmap.Dispose ();
					m.Dispose ();
				}
				else
				{
					// Any value other than the listed JPEG and 1BMP spellings, e.g. png or Jpeg,
					// falls back to GIF.
					AztecBarcode1.OneBitPerPixelImage = false;
					
					this.Response.ContentType = "image/gif";
					AztecBarcode1.GetBitmapImageForBinaryStream().Save (this.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
				}
			}
			else if ( this.Request.Params.Get ("I")!= "" && this.Request.Params.Get ("I") != null)
			{
				// Alias for FORMAT, used only when FORMAT is missing or empty; its handling
				// mirrors the block above.
				string format = this.Request.Params.Get ("I");
				if (format.Equals ("jpeg") || format.Equals ("JPEG"))
				{
					//Jpeg is never a 1 bit per pixel image
					AztecBarcode1.OneBitPerPixelImage = false;
					
					System.Drawing.Imaging.ImageCodecInfo [] myEncoders;
					myEncoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders ();
					
					// Create an Encoder object based on the GUID for the Quality parameter category.
					EncoderParameters myEncoderParameters = new EncoderParameters(1);
					
					EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (byte)100);
					myEncoderParameters.Param[0] = myEncoderParameter;
					
					this.Response.ContentType = "image/jpeg";
					AztecBarcode1.GetBitmapImageForBinaryStream ().Save (this.Response.OutputStream, myEncoders[1], myEncoderParameters);
				}
				else if (format.Equals ("1bmp") || format.Equals ("1BMP"))
				{
					AztecBarcode1.OneBitPerPixelImage = true;
					MemoryStream m = new MemoryStream ();
					Bitmap bitmap = AztecBarcode1.GetBitmapImageForBinaryStream ();
					this.Response.ContentType = "image/bmp";
					bitmap.Save (m, System.Drawing.Imaging.ImageFormat.Bmp);
					m.WriteTo (this.Response.OutputStream);
					bitmap.Dispose ();
					m.Dispose ();
				}
				else
				{
					AztecBarcode1.OneBitPerPixelImage = false;
					
					this.Response.ContentType = "image/gif";
					AztecBarcode1.GetBitmapImageForBinaryStream().Save (this.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
				}
			}
			else
			{
				AztecBarcode1.OneBitPerPixelImage = false;
				
				this.Response.ContentType = "image/gif";
				AztecBarcode1.GetBitmapImageForBinaryStream().Save (this.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
			}
			#endregion
		}
		
		override protected void OnInit(EventArgs e)
		{
			
			// InitializeComponent attaches Page_Load to the page's Load event, which is what
			// triggers the parameter handling and image output; it runs before base.OnInit so the
			// handler is in place before Load fires.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);	
		}
		#endregion
	}
}
