// Stand-in for the game's server: plain, on 127.0.0.1 at a free port. It answers the result's ad
// recommendations from its own short list (icons served as blank PNGs) and records and prints the
// ranking entries it receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace GameApi
{
	public class GameApiServer
	{
		public string Url { get; private set; }
		public readonly List<string> RankingRequests = new List<string>();
		readonly HttpListener listener = new HttpListener();

		static readonly string[][] ads = {
			new[] { "Moon Calendar", "icons/moon.png" },
			new[] { "Old Web Page", "icons/page.html" },
			new[] { "Rice Cake Timer", "icons/timer.png" },
			new[] { "Rabbit Run", "icons/rabbit.png" },
		};

		public static GameApiServer Start()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var server = new GameApiServer { Url = "http://127.0.0.1:" + port + "/" };
			server.listener.Prefixes.Add(server.Url);
			server.listener.Start();
			Task.Run(server.Serve);
			return server;
		}

		public void Stop() { listener.Close(); }

		async Task Serve()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				var path = context.Request.Url.AbsolutePath.TrimStart('/');
				byte[] body;
				if (path == "ads/recommendations") {
					body = Encoding.UTF8.GetBytes("{\"ads\":[" + string.Join(",", ads.Select((ad, i) =>
						"{\"url\":\"" + Url + "apps/" + i + "\",\"title\":\"" + ad[0] + "\",\"icon\":\"" + Url + ad[1] + "\"}")) + "]}");
				}
				else if (path.StartsWith("icons/") && path.EndsWith(".png")) {
					body = BlankPng(57, 57);
				}
				else if (path.StartsWith("icons/")) {
					body = Encoding.UTF8.GetBytes("<html>no image</html>");
				}
				else if (path.StartsWith("ranking")) {
					lock (RankingRequests) RankingRequests.Add(path + context.Request.Url.Query);
					Console.WriteLine("GameApi: received " + path + context.Request.Url.Query);
					body = Encoding.UTF8.GetBytes("{\"result\":\"ok\"}");
				}
				else {
					context.Response.StatusCode = 404;
					body = Encoding.UTF8.GetBytes("not found");
				}
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		/// <summary>A white PNG of the given size.</summary>
		static byte[] BlankPng(int width, int height)
		{
			var raw = new MemoryStream();
			for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(Enumerable.Repeat((byte)255, width * 3).ToArray(), 0, width * 3); }
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(typed, 0, typed.Length);
			s.Write(BigEndian((int)Crc32(typed)), 0, 4);
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (var b in data) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}
	}
}
