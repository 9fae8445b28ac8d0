/*
 * Runs the program's start script with bash on a free loopback port for the whole test run, and
 * lets tests request its pages. The constructor finds the folder holding start and waits until the
 * server answers; Dispose stops it. Get turns any answer, error statuses included, into a
 * Response, whose Image and Read decode the body afresh on each call. ServerCollection makes xUnit
 * share one Server among the classes marked with the server collection.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using ZXing;

namespace Tests
{
	/// <summary>
	/// Starts the README's start command on a free loopback port, and stops it after the tests.
	/// </summary>
	public class Server : IDisposable
	{
		private readonly Process start;
		private readonly string address;

		public Server()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs from the test binaries' folder. TrimEnd is needed because the path ends in a
			// slash, which GetDirectoryName would only strip.
			while( !File.Exists(Path.Combine(root, "start")) )
			{
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			}
			// Port 0 lets the system choose; the listener is stopped so that the server can bind
			// the port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			address = "http://127.0.0.1:" + port + "/";
			ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(root, "start"));
			info.UseShellExecute = false;
			info.Environment["PORT"] = port.ToString();
			start = Process.Start(info);
			// Only failures with no HTTP answer are retried: 300 tries of 200 ms, about a minute.
			// After that, the exception escapes.
			for( int tries = 0; ; tries++ )
			{
				try
				{
					Get("");
					break;
				}
				catch( WebException error ) when( error.Response == null && tries < 300 )
				{
					Thread.Sleep(200);
				}
			}
		}

		/// <summary>
		/// The status, content type and body of a request to the path.
		/// </summary>
		public Response Get(string path)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address + path);
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch( WebException error ) when( error.Response != null )
			{
				response = (HttpWebResponse)error.Response;
			}
			using( response )
			{
				MemoryStream body = new MemoryStream();
				response.GetResponseStream().CopyTo(body);
				return new Response((int)response.StatusCode, response.ContentType, body.ToArray());
			}
		}

		public void Dispose()
		{
			Process.Start("kill", "-TERM " + start.Id).WaitForExit();
			start.WaitForExit();
		}
	}

	public class Response
	{
		public readonly int Status;
		public readonly string ContentType;
		public readonly byte[] Body;

		public Response(int status, string contentType, byte[] body)
		{
			Status = status;
			ContentType = contentType;
			Body = body;
		}

		public Bitmap Image
		{
			get { return new Bitmap(new MemoryStream(Body)); }
		}

		/// <summary>
		/// What ZXing.Net reads from the image, or null.
		/// </summary>
		public Result Read(BarcodeFormat format)
		{
			BarcodeReader reader = new BarcodeReader();
			reader.Options.PossibleFormats = new[] { format };
			// ZXing.Net reads MaxiCode only as a pure barcode image.
			reader.Options.PureBarcode = format == BarcodeFormat.MAXICODE;
			reader.Options.TryHarder = true;
			return reader.Decode(Image);
		}
	}

	[CollectionDefinition("server")]
	public class ServerCollection : ICollectionFixture<Server>
	{
	}
}
