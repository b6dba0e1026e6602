// Stand-in of the NIST time server (http://nist.time.gov/actualtime.cgi) that DateTimeNist asks.
// It serves HTTP on 127.0.0.1 and is meant to be set as the HTTP proxy: it answers any GET,
// proxied or not, with <timestamp time="…" delay="0"/>, the time being microseconds since
// 1970 (UTC) from this machine's clock, as the real server answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TimeServer
{
	public sealed class NistTimeServer : IDisposable
	{
		private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		private readonly List<string> requests = new List<string>();

		public NistTimeServer()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		// The address to give as the HTTP proxy.
		public Uri Url { get { return new Uri("http://127.0.0.1:" + Port + "/"); } }

		// The request lines served so far (e.g. "GET http://nist.time.gov/actualtime.cgi?lzbc=siqm9b HTTP/1.1").
		public List<string> Requests { get { lock (requests) return new List<string>(requests); } }

		private void Serve()
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				using (client)
				{
					try { Answer(client.GetStream()); }
					catch (IOException) { }
				}
			}
		}

		private void Answer(NetworkStream stream)
		{
			var reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine();
			string line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
			if (requestLine == null) return;
			lock (requests) requests.Add(requestLine);

			long micro = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10;
			bool get = requestLine.StartsWith("GET ", StringComparison.Ordinal);
			string body = get ? "<timestamp time=\"" + micro + "\" delay=\"0\"/>" : "";
			string head = (get ? "HTTP/1.1 200 OK" : "HTTP/1.1 405 Method Not Allowed") + "\r\n"
				+ "Content-Type: text/xml\r\nContent-Length: " + Encoding.ASCII.GetByteCount(body)
				+ "\r\nConnection: close\r\n\r\n";
			byte[] bytes = Encoding.ASCII.GetBytes(head + body);
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}

		public void Dispose()
		{
			listener.Stop();
		}
	}
}
