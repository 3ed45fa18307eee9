// Stand-in for the radio web API that MMusicRaceScript calls: a small HTTP server on this machine.
// POST /auth/login issues a bearer token; GET /v1/discovers/trending-songs lists the songs of a
// folder to a holder of a valid token; GET /v1/songs/{id}/stream?access_token=... streams one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RadioApi
{
	/// <summary>The radio's songs are the .ogg files of a folder, by name; their ids are their places in name order, from 1.</summary>
	public class RadioServer
	{
		static RadioServer running;
		readonly HttpListener listener = new HttpListener();
		readonly HashSet<string> tokens = new HashSet<string>();

		/// <summary>The folder of the songs served.</summary>
		public string songsFolder;
		/// <summary>When set, every token is refused as invalid, as after it expired.</summary>
		public bool refuseTokens;
		/// <summary>Where it listens, as "http://127.0.0.1:PORT".</summary>
		public string address { get; private set; }

		/// <summary>The server of this process, started on a free port of the loopback address on first use.</summary>
		public static RadioServer start(string songsFolder)
		{
			if (running == null) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				running = new RadioServer { address = "http://127.0.0.1:" + port };
				running.listener.Prefixes.Add(running.address + "/");
				running.listener.Start();
				Task.Run(running.serve);
			}
			running.songsFolder = songsFolder;
			running.refuseTokens = false;
			return running;
		}

		string[] songs() { return Directory.GetFiles(songsFolder, "*.ogg").OrderBy(f => f, StringComparer.Ordinal).ToArray(); }

		async Task serve()
		{
			while (listener.IsListening) {
				HttpListenerContext context = await listener.GetContextAsync();
				try {
					answer(context);
				} catch (Exception ex) {
					reply(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
				}
			}
		}

		bool valid(string token) { return token != null && !refuseTokens && tokens.Contains(token); }

		void answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			if (request.HttpMethod == "POST" && path == "/auth/login") {
				var login = JsonConvert.DeserializeObject<Dictionary<string, string>>(new StreamReader(request.InputStream).ReadToEnd());
				if (login == null || !login.TryGetValue("username", out string user) || login["password"] != user) {
					reply(context.Response, 401, "application/json", json(new { error = "invalid_grant" }));
					return;
				}
				string token = Guid.NewGuid().ToString("N");
				lock (tokens)
					tokens.Add(token);
				reply(context.Response, 200, "application/json", json(new { access_token = token, refresh_token = Guid.NewGuid().ToString("N"), expires_in = 3600, token_type = "bearer" }));
			} else if (path == "/v1/discovers/trending-songs") {
				string bearer = request.Headers["Authorization"];
				if (bearer == null || !valid(bearer.Replace("Bearer ", ""))) {
					reply(context.Response, 401, "application/json", json(new { error = "invalid_token" }));
					return;
				}
				string[] files = songs();
				reply(context.Response, 200, "application/json", json(files.Select((f, i) => new { id = (i + 1).ToString(), name = Path.GetFileNameWithoutExtension(f) })));
			} else if (path.StartsWith("/v1/songs/") && path.EndsWith("/stream")) {
				if (!valid(request.QueryString["access_token"])) {
					reply(context.Response, 401, "application/json", json(new { error = "invalid_token" }));
					return;
				}
				string[] files = songs();
				int id;
				if (!int.TryParse(path.Split('/')[3], out id) || id < 1 || id > files.Length) {
					reply(context.Response, 404, "application/json", json(new { error = "not_found" }));
					return;
				}
				reply(context.Response, 200, "audio/ogg", File.ReadAllBytes(files[id - 1]));
			} else {
				reply(context.Response, 404, "application/json", json(new { error = "not_found" }));
			}
		}

		static byte[] json(object value) { return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)); }

		static void reply(HttpListenerResponse response, int status, string type, byte[] body)
		{
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
