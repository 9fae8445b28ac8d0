using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Checks on the images that the pages stream.
	/// </summary>
	public static class Images
	{
		/// <summary>
		/// The body is one whole GIF: its one header and its trailer at the end.
		/// </summary>
		public static void AssertOneGif(Response response)
		{
			Assert.Equal("image/gif", response.ContentType);
			Assert.Equal(1, Encoding.ASCII.GetString(response.Body).Split(new[] { "GIF8" }, StringSplitOptions.None).Length - 1);
			Assert.Equal(0x3B, response.Body[response.Body.Length - 1]);
		}

		/// <summary>
		/// FORMAT=jpeg gives JPEG, FORMAT wins over I, and I=1bmp gives one whole one-bit BMP in just
		/// the two colours asked for.
		/// </summary>
		public static void AssertFormatKeys(Server server, string page)
		{
			Assert.Equal("image/jpeg", server.Get(page + "&FORMAT=jpeg").ContentType);
			Assert.Equal("image/gif", server.Get(page + "&FORMAT=gif&I=jpeg").ContentType);
			Response bmp = server.Get(page + "&I=1bmp&BC=Blue&BGC=Yellow");
			Assert.Equal("image/bmp", bmp.ContentType);
			Assert.Equal(bmp.Body.Length, BitConverter.ToInt32(bmp.Body, 2));
			Assert.Equal(1, BitConverter.ToInt16(bmp.Body, 28));
			AssertBlueOnYellow(bmp.Image);
		}

		/// <summary>
		/// The turned image is the normal one a quarter turn round: width and height swapped.
		/// </summary>
		public static void AssertQuarterTurn(Bitmap normal, Bitmap turned)
		{
			Assert.Equal(normal.Width, turned.Height);
			Assert.Equal(normal.Height, turned.Width);
		}

		public static HashSet<Color> Colours(Bitmap image)
		{
			HashSet<Color> colours = new HashSet<Color>();
			for( int y = 0; y < image.Height; y++ )
			{
				for( int x = 0; x < image.Width; x++ )
				{
					colours.Add(image.GetPixel(x, y));
				}
			}
			return colours;
		}

		/// <summary>
		/// The image holds blue and yellow, and nothing else.
		/// </summary>
		public static void AssertBlueOnYellow(Bitmap image)
		{
			HashSet<Color> colours = Colours(image);
			Assert.Equal(2, colours.Count);
			Assert.Contains(colours, colour => colour.R < 50 && colour.G < 50 && colour.B > 200);
			Assert.Contains(colours, colour => colour.R > 200 && colour.G > 200 && colour.B < 50);
		}

		/// <summary>
		/// The module size in pixels along the rows (or down the columns): the greatest common
		/// divisor of the runs of one colour, leaving out those that touch the image's edge.
		/// </summary>
		public static int Module(Bitmap image, bool alongRows)
		{
			int module = 0;
			int lines = alongRows ? image.Height : image.Width;
			int length = alongRows ? image.Width : image.Height;
			for( int line = 0; line < lines; line++ )
			{
				int start = 0;
				int previous = 0;
				for( int i = 0; i <= length; i++ )
				{
					int pixel = i == length ? 0 : (alongRows ? image.GetPixel(i, line) : image.GetPixel(line, i)).ToArgb();
					if( i > 0 && (i == length || pixel != previous) )
					{
						if( start > 0 && i < length )
						{
							for( int run = i - start; run > 0; )
							{
								int rest = module % run;
								module = run;
								run = rest;
							}
						}
						start = i;
					}
					previous = pixel;
				}
			}
			return module;
		}
	}
}
