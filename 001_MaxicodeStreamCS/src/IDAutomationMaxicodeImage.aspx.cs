/*
 * Streams a MaxiCode barcode image as the HTTP response, configured from request parameters.
 * OnInit calls InitializeComponent, which attaches Page_Load to the Load event. Page_Load reads
 * each option from Request.Params and applies it to the barcode control. Most options have a long
 * name and a short name; the short name is checked second, so it wins when both are sent. After
 * the options are set, the page chooses an image format, sets the content type and writes the
 * bitmap directly to Response.OutputStream.
 */
namespace MaxicodeStreamCS
{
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
	using IDAutomation.MaxicodeServerControl;

	public class IDAutomationMaxicodeImage : System.Web.UI.Page
	{
		/// <summary>
		/// Barcode control whose properties Page_Load sets before asking it for the bitmap; nothing
		/// in this class assigns it.
		/// </summary>
		protected IDAutomation.MaxicodeServerControl.Maxicode Maxicode1;
	
		#region  Web Form Designer generated code 

		/// <summary>
		/// Each parameter is tested for both null and empty, because Request.Params returns null
		/// for a missing key and an empty string for a key sent with no value; in either case the
		/// control's setting is left as it was.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
			{
				//Set the barcode value to the string the user sent to this page:
				if( Request.Params["Barcode"] != "" && Request.Params["Barcode"] != null )
				{
					Maxicode1.DataToEncode = Request.Params["Barcode"];
				}
					
				// D is checked after Barcode and replaces it: Barcode=abc&D=xyz encodes xyz.
				if( Request.Params["D"] != "" && Request.Params["D"] != null )
				{
					Maxicode1.DataToEncode = Request.Params["D"];
				}
					

				if( Request.Params["PC"] != "" && Request.Params["PC"] != null )
				{
					Maxicode1.ZipCode = Request.Params["PC"];
				}
					

				// Colors are looked up by name with Color.FromName, such as Red or Navy; BC below
				// overrides BarColor, and BGC overrides BackgroundColor, in the same way.
				if( Request.Params["BarColor"] != "" && Request.Params["BarColor"] != null )
				{
					//Set the color of the barcode bars:
					Maxicode1.ForeColor = Color.FromName( Request.Params["BarColor"] );
				}

				if( Request.Params["BC"] != "" && Request.Params["BC"] != null )
				{
					//Set the color of the barcode bars:
					Maxicode1.ForeColor = Color.FromName( Request.Params["BC"] );
				}					

				if( Request.Params["BackgroundColor"] != "" && Request.Params["BackgroundColor"] != null )
				{
					//Set the color of the background:
					Maxicode1.BackColor = Color.FromName( Request.Params["BackgroundColor"] );
				}
					
				if( Request.Params["BGC"] != "" && Request.Params["BGC"] != null )
				{
					//Set the color of the background:
					Maxicode1.BackColor = Color.FromName( Request.Params["BGC"] );
				}
					

				if( Request.Params["CO"] != "" && Request.Params["CO"] != null )
				{
					Maxicode1.CountryCode = Request.Params["CO"];
				}
					

				if( Request.Params["SC"] != "" && Request.Params["SC"] != null )
				{
					Maxicode1.ServiceClass = Request.Params["SC"];
				}

				if( Request.Params["PT"] != "" && Request.Params["PT"] != null )
				{
					string pt = Request.Params["PT"];

					// Only these exact spellings count as true, and the match is case-sensitive.
					// YES, True1 or N all fall to the else branch and turn ApplyTilde off.
					if( pt.Equals("Y") || pt.Equals("Yes") || pt.Equals("True") || pt.Equals("TRUE") || pt.Equals("T") || pt.Equals("t") || pt.Equals("true") || pt.Equals("yes") || pt.Equals("y") )
					{
						Maxicode1.ApplyTilde = true;
					}
					else
					{
						Maxicode1.ApplyTilde = false;
					}

				}

				// A value that Convert.ToInt32 cannot parse, such as 300dpi, throws and is
				// swallowed, which keeps the previous resolution; RESOLUTION is read later and can
				// still replace it.
				if( Request.Params["IR"] != "" && Request.Params["IR"] != null )
				{

					try
					{
						Maxicode1.ImageResolution = Convert.ToInt32( Request.Params["IR"] );
					}
					catch
					{
					}

				}



				// Only the exact strings 90, 180 and 270 choose a rotation, and any other value,
				// such as 45 or 0, resets to no rotation. O is applied afterwards and wins over
				// Rotate.
				if( Request.Params["Rotate"] != "" && Request.Params["Rotate"] != null )
				{
					//Rotate the barcode to the requested orientation
					if( Request.Params["Rotate"].Equals("90") )
					{
						Maxicode1.RotationAngle = RotationAngles.Rotate90;
					}
					else if( Request.Params["Rotate"].Equals("180") )
					{
						Maxicode1.RotationAngle = RotationAngles.Rotate180;
					}
					else if( Request.Params["Rotate"].Equals("270") )
					{
						Maxicode1.RotationAngle = RotationAngles.Rotate270;
					}
					else
					{
						Maxicode1.RotationAngle = RotationAngles.RotateNoneFlipNone;
					}
				}

				if( Request.Params["O"] != "" && Request.Params["O"] != null )
				{
					//Rotate the barcode to the requested orientation
					if( Request.Params["O"].Equals("90") )
					{
						Maxicode1.RotationAngle = RotationAngles.Rotate90;
					}
					else if( Request.Params["O"].Equals("180") )
					{
						Maxicode1.RotationAngle = RotationAngles.Rotate180;
					}
					else if( Request.Params["O"].Equals("270") )
					{
						Maxicode1.RotationAngle = RotationAngles.Rotate270;
					}
					else
					{
						Maxicode1.RotationAngle = RotationAngles.RotateNoneFlipNone;
					}
				}

				

				if( Request.Params["MODE"] != "" && Request.Params["MODE"] != null )
				{
				try
					{
						// A number outside 2 to 6, such as 1 or 7, hits the default case, and
						// non-numeric text such as two throws into the catch; both give Mode2. M
						// below repeats this logic and overrides MODE.
						int mode = Convert.ToInt32( Request.Params["MODE"] );
						
						switch ( mode )
						{
                            case 2:
                                Maxicode1.EncodingMode = EncodingModes.Mode2; //Maxicode Structured
                                break;
                            case 3:
                                Maxicode1.EncodingMode = EncodingModes.Mode3; //Maxicode Structured
                                break;
                            case 4:
                                Maxicode1.EncodingMode = EncodingModes.Mode4;
                                break;
                            case 5:
                                Maxicode1.EncodingMode = EncodingModes.Mode5;
                                break;
                            case 6:
                                Maxicode1.EncodingMode = EncodingModes.Mode6;
                                break;
                            default:
                                Maxicode1.EncodingMode = EncodingModes.Mode2; //Maxicode Structured
                                break;
                        }

					}
					catch
					{
						Maxicode1.EncodingMode = EncodingModes.Mode2; //Maxicode Structured
					}
				}

				if( Request.Params["M"] != "" && Request.Params["M"] != null )
				{
					try
					{
						int mode = Convert.ToInt32( Request.Params["M"] );
						
						switch ( mode )
						{
                            case 2:
                                Maxicode1.EncodingMode = EncodingModes.Mode2; //Maxicode Structured
                                break;
                            case 3:
                                Maxicode1.EncodingMode = EncodingModes.Mode3; //Maxicode Structured
                                break;
                            case 4:
                                Maxicode1.EncodingMode = EncodingModes.Mode4;
                                break;
                            case 5:
                                Maxicode1.EncodingMode = EncodingModes.Mode5;
                                break;
                            case 6:
                                Maxicode1.EncodingMode = EncodingModes.Mode6;
                                break;
                            default:
                                Maxicode1.EncodingMode = EncodingModes.Mode2; //Maxicode Structured
                                break;
						}

					}
					catch
					{
						Maxicode1.EncodingMode = EncodingModes.Mode2; //Maxicode Structured
					}
				}

				// RESOLUTION is applied after IR, so a parseable RESOLUTION replaces any IR value;
				// unparseable input is ignored here too.
				if( Request.Params["RESOLUTION"] != "" && Request.Params["RESOLUTION"] != null )
				{
					try
					{
						Maxicode1.ImageResolution = Convert.ToInt32( Request.Params["RESOLUTION"] );
					}
					catch
					{
					}
				}


				if( Request.Params["FORMAT"] != "" && Request.Params["FORMAT"] != null )
				{
					//Set the format to what the user requested (or pick a GIF image):
					string format = Request.Params["FORMAT"];
					// Each format matches two exact spellings: jpeg or JPEG, and 1bmp or 1BMP.
					// Anything else, including Jpeg or png, produces a GIF.
					if( format.Equals("jpeg") || format.Equals("JPEG") )
					{
						Maxicode1.OneBitPerPixelImage = false;
						ImageCodecInfo jpegCodec;
						// Picks the encoder by its position in the installed list, the second
						// entry, and not by MIME type. It pairs that encoder with one Quality
						// parameter of 100, the top of the 0 to 100 range.
						jpegCodec = ImageCodecInfo.GetImageEncoders()[1];
						EncoderParameters jpegParms;
						jpegParms = new EncoderParameters(1);
						EncoderParameter jpegParm;
						jpegParm = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality,((Byte)100));
						jpegParms.Param[0] = jpegParm;
						// The content type is set before any bytes are written, so the response
						// header describes the stream that follows.
						Response.ContentType = "image/jpeg";
						Maxicode1.GetBitmapImageForBinaryStream().Save( Response.OutputStream, jpegCodec, jpegParms);
					}
					else if( format.Equals("1bmp") || format.Equals("1BMP") )
					{
						// Must be set before the bitmap is fetched so that the streamed image is the
						// one-bit one. The whole BMP is built in memory first and then copied to
						// the response.
						Maxicode1.OneBitPerPixelImage = true;
						// Unlike the JPEG and GIF branches, which save directly to the response,
						// this one writes the bitmap into a MemoryStream first.
						MemoryStream ms = new MemoryStream();
						Response.ContentType = "image/bmp";
						Bitmap img = Maxicode1.GetBitmapImageForBinaryStream();
						img.Save(ms,ImageFormat.Bmp);
						ms.WriteTo(Response.OutputStream);
						// Both the bitmap and the buffer are disposed once their bytes have been
						// copied to the response.
						img.Dispose();
						ms.Dispose();
					}
					else
					{
						// OneBitPerPixelImage is cleared in the JPEG and GIF branches, so a
						// one-bit setting does not carry over into these outputs.
						Maxicode1.OneBitPerPixelImage = false;
						Response.ContentType = "image/gif";
						Maxicode1.GetBitmapImageForBinaryStream().Save( Response.OutputStream, ImageFormat.Gif);
					}
					// Leaves Page_Load so that only one image is written per request.
					return;

				}

				if( Request.Params["I"] != "" && Request.Params["I"] != null )
				{
					//Set the format to what the user requested (or pick a GIF image):
					string format = Request.Params["I"];
					if( format.Equals("jpeg") || format.Equals("JPEG"))
					{
						Maxicode1.OneBitPerPixelImage = false;
						ImageCodecInfo jpegCodec;
						jpegCodec = ImageCodecInfo.GetImageEncoders()[1];
						EncoderParameters jpegParms;
						jpegParms = new EncoderParameters(1);
						EncoderParameter jpegParm;
						jpegParm = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality,((Byte)100));
						jpegParms.Param[0] = jpegParm;
						Response.ContentType = "image/jpeg";
                        Maxicode1.GetBitmapImageForBinaryStream().Save(Response.OutputStream, jpegCodec, jpegParms);
					}
					else if( format.Equals("1bmp") || format.Equals("1BMP") )
					{
						Maxicode1.OneBitPerPixelImage = true;
						MemoryStream ms = new MemoryStream();
						Response.ContentType = "image/bmp";
						Bitmap img = Maxicode1.GetBitmapImageForBinaryStream();
						img.Save(ms,ImageFormat.Bmp);
						ms.WriteTo(Response.OutputStream);
						img.Dispose();
						ms.Dispose();
					}
					else
					{
						Maxicode1.OneBitPerPixelImage = false;
						Response.ContentType = "image/gif";
						Maxicode1.GetBitmapImageForBinaryStream().Save( Response.OutputStream, ImageFormat.Gif);
					}
				}

				//Default to a GIF image
				if(
  (Request.Params["FORMAT"] == "" || Request.Params["FORMAT"] == null)
  &&
  (Request.Params["I"] == ""  || Request.Params["I"] == null )
)
				{
					Maxicode1.OneBitPerPixelImage = false;
					Response.ContentType = "image/gif";
					Maxicode1.GetBitmapImageForBinaryStream().Save( Response.OutputStream, ImageFormat.Gif);
				}
			}
			
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the page
		/// raises its Load event.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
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
