// Stand-in for the app's three download hosts (downloads.example, media-cdn.example, videos.example):
// a small HTTP server on 127.0.0.1 that serves one folder. Requests reach it as a proxy, through the
// standard http_proxy setting, so the URLs in the code stay as they are; the path of the URL names
// the file, whatever the host. A missing file is a 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Hosts
{
	public class FileServer : IDisposable
	{
		readonly TcpListener listener;
		readonly string root;
		/// <summary>Bytes a second; 0 sends at once. A slow server lets a run see download progress.</summary>
		public int rate;

		public FileServer(string root)
		{
			this.root = root;
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
		public string ProxyUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

		void Serve()
		{
			try
			{
				while (true)
				{
					TcpClient c = listener.AcceptTcpClient();
					new Thread(() => Answer(c)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		void Answer(TcpClient client)
		{
			using (client)
			using (NetworkStream s = client.GetStream())
			{
				try
				{
					StreamReader r = new StreamReader(s, Encoding.ASCII);
					string[] request = (r.ReadLine() ?? "").Split(' ');
					while (!string.IsNullOrEmpty(r.ReadLine())) { }
					if (request.Length < 2) return;
					string path = request[1].StartsWith("http://") ? new Uri(request[1]).AbsolutePath : request[1].Split('?')[0];
					string file = Path.Combine(root, Uri.UnescapeDataString(path.TrimStart('/')));
					bool found = !path.Contains("..") && File.Exists(file);
					byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
					// Proxy-Connection as well: a client that reaches the server as its proxy reads that one,
					// and would otherwise send its next request on this closed connection.
					string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
						"\r\nContent-Length: " + body.Length + "\r\nContent-Type: application/octet-stream\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n";
					byte[] h = Encoding.ASCII.GetBytes(head);
					s.Write(h, 0, h.Length);
					int chunk = rate > 0 ? Math.Max(1, rate / 10) : body.Length;
					for (int i = 0; i < body.Length; i += chunk)
					{
						s.Write(body, i, Math.Min(chunk, body.Length - i));
						if (rate > 0) Thread.Sleep(100);
					}
				}
				catch (IOException) { }
			}
		}

		public void Dispose() { listener.Stop(); }
	}
}
