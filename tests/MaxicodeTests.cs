/*
 * Checks the MaxiCode streaming page through the shared Server. Each test builds a query from Page
 * and its keys, then reads the streamed image back with ZXing.Net through Response.Read or checks
 * its size and colours with Images.
 */
using System;
using System.Drawing;
using Xunit;
using ZXing;

namespace Tests
{
	[Collection("server")]
	public class MaxicodeTests
	{
		private const string Page = "001_MaxicodeStreamCS/src/IDAutomationMaxicodeImage.aspx?";
		private readonly Server server;

		public MaxicodeTests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public void StreamsModeTwoSymbolWithPrimaryMessage()
		{
			Response response = server.Get(Page + "D=Hello%20MaxiCode&M=2&PC=152382802&CO=840&SC=001&IR=300");
			Images.AssertOneGif(response);
			// 1.11 inches at 300 pixels an inch is about 333 pixels, so 320 to 346 allows 13
			// either way.
			Assert.InRange(response.Image.Width, 320, 346);
			// The decoded text puts postal code, country and class ahead of the message, each
			// followed by character 29.
			Assert.Equal("152382802\u001D840\u001D001\u001DHello MaxiCode", response.Read(BarcodeFormat.MAXICODE).Text);
		}

		[Fact]
		public void DataKeyWinsOverBarcodeUnlessEmpty()
		{
			Assert.Equal("Two", server.Get(Page + "Barcode=One&D=Two&M=4").Read(BarcodeFormat.MAXICODE).Text);
			Assert.Equal("One", server.Get(Page + "Barcode=One&D=&M=4").Read(BarcodeFormat.MAXICODE).Text);
		}

		[Fact]
		public void TildeCodesOnlyWithPT()
		{
			Assert.Equal("A\u001DB", server.Get(Page + "PT=Y&M=4&D=A~d029B").Read(BarcodeFormat.MAXICODE).Text);
			// Without PT, the tilde code is encoded as it stands.
			Assert.Equal("A~d029B", server.Get(Page + "M=4&D=A~d029B").Read(BarcodeFormat.MAXICODE).Text);
		}

		[Fact]
		public void ResolutionRotationAndColours()
		{
			Bitmap normal = server.Get(Page + "D=Size&IR=300").Image;
			Bitmap turned = server.Get(Page + "D=Size&IR=300&O=90").Image;
			Images.AssertQuarterTurn(normal, turned);
			// Doubling the resolution should about double the width, within 30 pixels.
			Assert.InRange(server.Get(Page + "D=Size&IR=600").Image.Width, 2 * normal.Width - 30, 2 * normal.Width + 30);
			// An IR that is not a number should give the same size as no IR at all.
			Assert.Equal(server.Get(Page + "D=Size").Image.Size, server.Get(Page + "D=Size&IR=abc").Image.Size);
			Images.AssertBlueOnYellow(server.Get(Page + "D=Colours&BC=Blue&BGC=Yellow").Image);
		}

		[Fact]
		public void FormatKeys()
		{
			Images.AssertFormatKeys(server, Page + "D=Formats");
		}

		[Fact]
		public void RefusedPostalCodeIsAnError()
		{
			Response response = server.Get(Page + "D=Hello&M=2&PC=ABC&CO=840&SC=001");
			// Mode 2 takes a numeric postal code, so zint refuses ABC; the request must end in
			// status 500 with no image type.
			Assert.Equal(500, response.Status);
			Assert.DoesNotContain("image", response.ContentType);
		}
	}
}
