// Stand-in for BrireLio's remote ad-config server (easypromoter): answers GDK_Initializer's three form POSTs from projects.json, reached as an HTTP proxy (http_proxy=http://127.0.0.1:PORT).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;

namespace BrireLio.ConfigServer {

	// Property names and order are those of the game's AdStatus / SelectiveAdSequenceClass / NetworkAdData.
	public class Scene { public int useIt { get; set; } public string sceneName { get; set; } public int adType { get; set; } }

	public class Network {
		public string AdType { get; set; } public int AdIndex { get; set; } public int PrimaryValue { get; set; }
		public int SecondaryValue { get; set; } public int Alt { get; set; }
	}

	public class Project {
		public string signature { get; set; } public string bundleId { get; set; } public string platform { get; set; }
		public int showAds { get; set; } public int showCrossPromoAds { get; set; } public int testAds { get; set; }
		public List<Scene> scenes { get; set; } = new List<Scene> ();
		public List<Network> networks { get; set; } = new List<Network> ();
	}

	public class Projects {
		public List<Project> projects { get; set; } = new List<Project> ();
		public static Projects Load (string file) => JsonSerializer.Deserialize<Projects> (File.ReadAllText (file), ConfigServer.Json);
	}

	public static class ConfigServer {
		public const string Host = "brirelio.io", Dir = "/products/easypromoter/files/";
		// Explicit resolver: keeps working in hosts that switch reflection-based JSON off by default (trimmed/AOT, file-based apps).
		internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { TypeInfoResolver = new DefaultJsonTypeInfoResolver () };

		// The answer body for a request, or null for an unknown path (served as 404). "path" may be absolute-form or origin-form.
		public static string Answer (string path, IDictionary<string, string> form, Projects data) {
			if (path.StartsWith ("http://", StringComparison.OrdinalIgnoreCase)) {
				var uri = new Uri (path);
				if (!uri.Host.Equals (Host, StringComparison.OrdinalIgnoreCase)) return null;
				path = uri.AbsolutePath;
			}
			int q = path.IndexOf ('?');
			if (q >= 0) path = path.Substring (0, q);
			if (!path.StartsWith (Dir)) return null;
			string file = path.Substring (Dir.Length);
			if (file != "gameAdVarStatus.php" && file != "fetchSelectiveSequenceAdStatus.php" && file != "getNetworkData.php") return null;

			string Field (string k) => form != null && form.TryGetValue (k, out var v) ? v : null;
			var p = data?.projects?.FirstOrDefault (x => x.signature == Field ("signature") && x.bundleId == Field ("bundleId") && x.platform == Field ("platform"));
			if (p == null) return "Invalid";
			switch (file) {
				case "gameAdVarStatus.php":
					return JsonSerializer.Serialize (new { p.showAds, p.showCrossPromoAds, p.testAds }, Json);
				case "fetchSelectiveSequenceAdStatus.php":
					return p.scenes == null || p.scenes.Count == 0 ? "No Data Synced" : JsonSerializer.Serialize (p.scenes, Json);
				default:
					return p.networks == null || p.networks.Count == 0 ? "No Data" : JsonSerializer.Serialize (p.networks, Json);
			}
		}

		public static Dictionary<string, string> ParseForm (string body) {
			var form = new Dictionary<string, string> ();
			foreach (var pair in (body ?? "").Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf ('=');
				string k = WebUtility.UrlDecode (eq < 0 ? pair : pair.Substring (0, eq));
				form[k] = eq < 0 ? "" : WebUtility.UrlDecode (pair.Substring (eq + 1));
			}
			return form;
		}

		// Listens on 127.0.0.1:port (0 = any free port); stop it with listener.Stop(). Port: ((IPEndPoint)listener.LocalEndpoint).Port.
		public static TcpListener Start (int port, string dataFile) {
			var data = Projects.Load (dataFile);
			var listener = new TcpListener (IPAddress.Loopback, port);
			listener.Start ();
			new Thread (() => {
				while (true) {
					TcpClient client;
					try { client = listener.AcceptTcpClient (); } catch { return; } // listener stopped
					new Thread (() => Serve (client, data)) { IsBackground = true }.Start ();
				}
			}) { IsBackground = true, Name = "ConfigServer" }.Start ();
			return listener;
		}

		static void Serve (TcpClient client, Projects data) {
			using (client) try {
				client.ReceiveTimeout = 10000;
				var stream = client.GetStream ();
				var reader = new StreamReader (stream, Encoding.Latin1); // one char per byte, so Content-Length counts chars
				var request = (reader.ReadLine () ?? "").Split (' ');
				if (request.Length < 3) return;
				var headers = new Dictionary<string, string> (StringComparer.OrdinalIgnoreCase);
				for (string line; !string.IsNullOrEmpty (line = reader.ReadLine ());) {
					int colon = line.IndexOf (':');
					if (colon > 0) headers[line.Substring (0, colon).Trim ()] = line.Substring (colon + 1).Trim ();
				}
				if (headers.TryGetValue ("Expect", out var expect) && expect.Equals ("100-continue", StringComparison.OrdinalIgnoreCase))
					Write (stream, "HTTP/1.1 100 Continue\r\n\r\n");
				int length = headers.TryGetValue ("Content-Length", out var cl) && int.TryParse (cl, out var n) ? n : 0;
				var body = new char[length];
				for (int read = 0, got; read < length && (got = reader.Read (body, read, length - read)) > 0; read += got) ;
				var form = ParseForm (new string (body));

				string answer = Answer (request[1], form, data);
				form.TryGetValue ("signature", out var signature);
				string status = answer == null ? "404 Not Found" : "200 OK";
				answer ??= "Not Found";
				string type = answer.StartsWith ("{") || answer.StartsWith ("[") ? "application/json" : "text/plain";
				Console.WriteLine ($"{request[0]} {request[1]} signature={signature} -> {(answer.Length > 60 ? answer.Substring (0, 60) : answer)}");
				var bytes = Encoding.UTF8.GetBytes (answer);
				Write (stream, $"HTTP/1.1 {status}\r\nContent-Type: {type}\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
				stream.Write (bytes, 0, bytes.Length);
			} catch (Exception e) when (e is IOException || e is SocketException || e is UriFormatException) { }
		}

		static void Write (Stream stream, string text) { var b = Encoding.ASCII.GetBytes (text); stream.Write (b, 0, b.Length); }

		public static void Main (string[] args) {
			int port = 8089;
			string dataFile = Path.Combine (AppContext.BaseDirectory, "projects.json");
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--port") port = int.Parse (args[++i]);
				else if (args[i] == "--data") dataFile = args[++i];
			}
			var listener = Start (port, dataFile);
			int actual = ((IPEndPoint)listener.LocalEndpoint).Port;
			Console.WriteLine ($"ConfigServer ({dataFile}) listening on 127.0.0.1:{actual}; run the game with http_proxy=http://127.0.0.1:{actual}");
			Thread.Sleep (Timeout.Infinite);
		}
	}
}
