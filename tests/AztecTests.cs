/*
 * Requests the Aztec streaming page through the shared Server, building each query from Page and
 * its keys. The streamed images are then checked for module width, margins, captions and layout
 * with Images, and decoded with ZXing.Net through Response.Read, or with a plain BarcodeReader
 * where one symbol is cut out of the image.
 */
using System.Drawing;
using Xunit;
using ZXing;

namespace Tests
{
	[Collection("server")]
	public class AztecTests
	{
		private const string Page = "002_AztecStreamCS/src/IDAutomationStreamingAztec.aspx?";
		private readonly Server server;

		public AztecTests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public void StreamsSymbolAtModuleWidth()
		{
			Response response = server.Get(Page + "D=Hello%20Aztec&X=0.1&IR=300&ECL=36");
			Images.AssertOneGif(response);
			// 12 is 0.1 cm at 300 pixels an inch: 0.1 / 2.54 × 300 ≈ 11.8, rounded to 12.
			Assert.Equal(12, Images.Module(response.Image, true));
			Assert.Equal("Hello Aztec", response.Read(BarcodeFormat.AZTEC).Text);
			// M=20 expects 6: 20 thousandths of an inch × 300 pixels an inch = 6 pixels.
			Assert.Equal(6, Images.Module(server.Get(Page + "D=Hello%20Aztec&M=20&IR=300").Image, true));
		}

		[Fact]
		public void MarginsInCentimetres()
		{
			Bitmap none = server.Get(Page + "D=Margins&IR=300&LM=0&TM=0").Image;
			Bitmap margins = server.Get(Page + "D=Margins&IR=300&LM=1&TM=0.5").Image;
			// Margins go on both sides. 1 cm at 300 pixels an inch is 118 pixels, so the image is
			// 236 wider; 0.5 cm is 59, so it is 118 taller.
			Assert.Equal(none.Width + 236, margins.Width);
			Assert.Equal(none.Height + 118, margins.Height);
		}

		[Fact]
		public void CaptionsAboveAndBelow()
		{
			Bitmap plain = server.Get(Page + "D=Caption&IR=300").Image;
			Response response = server.Get(Page + "D=Caption&IR=300&CA=Top&CB=Bottom&CTC=Red&CFS=14&CTA=Far");
			Bitmap captioned = response.Image;
			Assert.True(captioned.Height > plain.Height + 100);
			Assert.Equal("Caption", response.Read(BarcodeFormat.AZTEC).Text);
			// Starts at the full width and falls to the leftmost strongly red pixel in the top
			// quarter, where the top caption lies; far alignment should put that pixel in the
			// right half.
			int redLeft = captioned.Width;
			for( int y = 0; y < captioned.Height / 4; y++ )
			{
				for( int x = 0; x < captioned.Width; x++ )
				{
					Color pixel = captioned.GetPixel(x, y);
					if( pixel.R > 200 && pixel.G < 50 && pixel.B < 50 )
					{
						redLeft = System.Math.Min(redLeft, x);
					}
				}
			}
			Assert.InRange(redLeft, captioned.Width / 2, captioned.Width);
		}

		[Fact]
		public void ReaderInitialisationAndStructuredAppend()
		{
			Assert.NotEqual(server.Get(Page + "D=Init&RI=N").Body, server.Get(Page + "D=Init&RI=Y").Body);
			// ZXing.Net gives the structured-append header as text: the ID between spaces, then
			// the part's index and the count as letters.
			Bitmap image = server.Get(Page + "D=ABCDEF&NS=2&MA=M7&IR=300").Image;
			// Each half is expected to hold one of the two symbols that NS=2 lays side by side;
			// the stub splits ABCDEF into ABC and DEF.
			int half = image.Width / 2;
			Assert.Equal(" M7 ABABC", Read(image.Clone(new Rectangle(0, 0, half, image.Height), image.PixelFormat)));
			Assert.Equal(" M7 BBDEF", Read(image.Clone(new Rectangle(half, 0, image.Width - half, image.Height), image.PixelFormat)));
		}

		private static string Read(Bitmap image)
		{
			// Unlike Response.Read, this names no format. If nothing is found, Decode gives null
			// and reading Text throws, which fails the test.
			return new BarcodeReader().Decode(image).Text;
		}

		[Fact]
		public void FormatRotationColourAndTildeKeys()
		{
			Images.AssertFormatKeys(server, Page + "CA=Caption");
			Images.AssertQuarterTurn(server.Get(Page + "CA=Caption").Image, server.Get(Page + "CA=Caption&Rotate=90").Image);
			Assert.Equal("A\u001DB", server.Get(Page + "PT=Y&D=A~d029B&X=0.1").Read(BarcodeFormat.AZTEC).Text);
		}
	}
}
