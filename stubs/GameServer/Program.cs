// Stands in for the game's server: serves /api/user/<entry of src/URLCreate.cs> on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class Program
	{
		private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>GameServer [port [database file]]; the port defaults to GAME_SERVER's, the file to gameserver.sqlite.</summary>
		public static void Main(string[] args)
		{
			string setting = Environment.GetEnvironmentVariable("GAME_SERVER");
			int port = args.Length > 0 ? int.Parse(args[0]) : setting != null ? new Uri(setting).Port : 5080;
			WebApplication app = Start(port, args.Length > 1 ? args[1] : "gameserver.sqlite");
			Console.WriteLine("Game server stand-in listening on " + app.Urls.First());
			app.WaitForShutdown();
		}

		/// <summary>Starts listening on 127.0.0.1:port (0 picks a free port, see app.Urls) with its players in dbPath.</summary>
		public static WebApplication Start(int port, string dbPath)
		{
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
			WebApplication app = builder.Build();
			Store store = new Store(dbPath);
			Server server = new Server(store);
			app.Lifetime.ApplicationStopped.Register(store.Dispose);
			app.Map("/api/user/{action}", async (HttpRequest request, string action) =>
			{
				if (!Server.Actions.Contains(action))
					return Results.NotFound();
				Dictionary<string, string> p = await Params(request);
				Dictionary<string, object> answer;
				lock (server)
				{
					answer = server.Answer(action, p);
				}
				return Results.Text(JsonSerializer.Serialize(answer, Json), "application/json; charset=utf-8");
			});
			app.StartAsync().GetAwaiter().GetResult();
			return app;
		}

		// Query and form fields; a key sent twice (zombieFinishPK.do's userId) keeps its last value.
		private static async Task<Dictionary<string, string>> Params(HttpRequest request)
		{
			Dictionary<string, string> p = new Dictionary<string, string>();
			foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in request.Query)
				p[kv.Key] = kv.Value[kv.Value.Count - 1];
			if (request.HasFormContentType)
				foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in await request.ReadFormAsync())
					p[kv.Key] = kv.Value[kv.Value.Count - 1];
			return p;
		}
	}
}
