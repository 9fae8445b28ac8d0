/*
 * Checks the PDF417 streaming page through the shared Server. Sizes are measured with
 * Images.Module, and symbols are decoded with Response.Read, whose PDF417 metadata carries the
 * Macro PDF417 fields.
 */
using System.Drawing;
using Xunit;
using ZXing;
using ZXing.PDF417;

namespace Tests
{
	[Collection("server")]
	public class PDF417Tests
	{
		private const string Page = "003_PDF417StreamCS/src/IDAutomationStreamingPDF417.aspx?";
		private readonly Server server;

		public PDF417Tests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public void StreamsSymbolAtModuleWidthAndRowHeight()
		{
			Response response = server.Get(Page + "D=Hello%20PDF417&COL=4&ECL=3&XYR=3&X=0.05&IR=300");
			Images.AssertOneGif(response);
			// 0.05 cm at 300 pixels an inch is 5.9, rounded to 6 pixels; with XYR=3, each row is 3
			// × 6 = 18 pixels high.
			Assert.Equal(6, Images.Module(response.Image, true));
			Assert.Equal(18, Images.Module(response.Image, false));
			Result result = response.Read(BarcodeFormat.PDF_417);
			Assert.Equal("Hello PDF417", result.Text);
			// Without Macro PDF417, the metadata carries no file ID.
			Assert.Null(((PDF417ResultMetadata)result.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA]).FileId);
		}

		[Fact]
		public void MacroPDF417()
		{
			Result result = server.Get(Page + "D=Macro&MAE=T&MAF=12&MAS=3&MAL=T").Read(BarcodeFormat.PDF_417);
			PDF417ResultMetadata macro = (PDF417ResultMetadata)result.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
			Assert.Equal("Macro", result.Text);
			Assert.Equal(3, macro.SegmentIndex);
			// The file ID is written with three digits, so 12 reads as 012.
			Assert.Equal("012", macro.FileId);
			Assert.True(macro.IsLastSegment);
			// An unreadable MAF and an empty MAS should leave the file ID at 0, written as 000,
			// and the index at 0.
			PDF417ResultMetadata unchanged = (PDF417ResultMetadata)server.Get(Page + "D=Macro&MAE=T&MAF=x&MAS=").Read(BarcodeFormat.PDF_417).ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
			Assert.Equal("000", unchanged.FileId);
			Assert.Equal(0, unchanged.SegmentIndex);
		}

		[Fact]
		public void TruncatedRowsAndMode()
		{
			Response full = server.Get(Page + "D=Hello%20PDF417");
			Response truncated = server.Get(Page + "D=Hello%20PDF417&TRN=Y");
			Assert.True(truncated.Image.Width < full.Image.Width);
			Assert.Equal("Hello PDF417", truncated.Read(BarcodeFormat.PDF_417).Text);
			// The default module at 96 pixels an inch is 0.06 / 2.54 × 96 ≈ 2.3, rounded to 2, so
			// each of the 12 rows is 3 × 2 = 6 pixels high. TM=0 removes the top and bottom
			// margins, giving 72.
			Assert.Equal(12 * 3 * 2, server.Get(Page + "D=Hello%20PDF417&ROWS=12&TM=0").Image.Height);
			Response binary = server.Get(Page + "D=Hello%20PDF417&MODE=binary");
			// Byte compaction gives other bytes than text compaction but the same text.
			Assert.NotEqual(full.Body, binary.Body);
			Assert.Equal("Hello PDF417", binary.Read(BarcodeFormat.PDF_417).Text);
		}

		[Fact]
		public void FormatRotationColourAndTildeKeys()
		{
			Images.AssertFormatKeys(server, Page + "D=Formats");
			// O=270 should swap width and height.
			Images.AssertQuarterTurn(server.Get(Page).Image, server.Get(Page + "O=270").Image);
			Assert.Equal("A\u001DB", server.Get(Page + "PT=Y&D=A~d029B&MODE=binary").Read(BarcodeFormat.PDF_417).Text);
		}
	}
}
