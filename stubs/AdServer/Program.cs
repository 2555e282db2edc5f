// Stand-in for the game's ad configuration server (adconfig.example) and cross-promotion server
// (promo.example): a minimal ASP.NET Core app on 127.0.0.1 that answers the game's form posts from the
// data files in AdServerData/ (one per bundle id) and serves blank PNG placeholders for the ad images.
// The game's https URLs stay as they are; the host points the process proxy here: the app takes the proxy's
// CONNECT itself, then serves TLS with a self-signed certificate for both host names made at start
// (the host makes the engine stand-in trust it), so only the path is routed. Plain http is not answered.
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Pipelines;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace AdServer
{
    /// <summary>Starts and stops the ad server stand-in in this process.</summary>
    public static class AdServerHost
    {
        const string Files = "/products/easypromoter/files/";
        const string Images = "/products/easypromoter/ads/";
        static WebApplication app;
        static Dictionary<string, JsonNode> games;

        /// <summary>The proxy address, http://127.0.0.1:port, while running.</summary>
        public static string BaseUrl { get; private set; }

        /// <summary>The self-signed certificate served for adconfig.example and promo.example.</summary>
        public static X509Certificate2 Certificate { get; } = CreateCertificate();

        /// <summary>Starts on 127.0.0.1 (port 0 takes a free port) and returns the proxy address; returns it again when already running.</summary>
        public static async Task<string> StartAsync(int port = 0)
        {
            if (app != null)
                return BaseUrl;
            string dir = Path.Combine(Path.GetDirectoryName(typeof(AdServerHost).Assembly.Location), "AdServerData");
            games = Directory.GetFiles(dir, "*.json").ToDictionary(Path.GetFileNameWithoutExtension, f => JsonNode.Parse(File.ReadAllText(f)));
            app = Build(port, Answer);
            await app.StartAsync();
            BaseUrl = ProxyUrl(app);
            return BaseUrl;
        }

        /// <summary>An app on 127.0.0.1:port that a client reaches with it as its proxy: it takes the CONNECT, then TLS with Certificate, then answers each request.</summary>
        public static WebApplication Build(int port, RequestDelegate answer)
        {
            WebApplicationBuilder builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
            builder.WebHost.UseKestrelCore().ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port, listen =>
            {
                listen.Use(next => async connection =>
                {
                    if (await Connected(connection))
                        await next(connection);
                });
                listen.UseHttps(Certificate);
            }));
            WebApplication built = builder.Build();
            built.Run(answer);
            return built;
        }

        /// <summary>The proxy address of a started app.</summary>
        public static string ProxyUrl(WebApplication started)
        {
            return "http://127.0.0.1:" + new Uri(started.Urls.First()).Port;
        }

        /// <summary>Reads a proxy's CONNECT head and answers that the tunnel is open; false for anything else.</summary>
        static async Task<bool> Connected(ConnectionContext connection)
        {
            byte[] end = Encoding.ASCII.GetBytes("\r\n\r\n");
            while (true)
            {
                ReadResult read = await connection.Transport.Input.ReadAsync();
                SequenceReader<byte> head = new SequenceReader<byte>(read.Buffer);
                if (head.TryReadTo(out ReadOnlySequence<byte> text, end))
                {
                    bool connect = Encoding.ASCII.GetString(text).StartsWith("CONNECT ");
                    connection.Transport.Input.AdvanceTo(head.Position);
                    if (!connect)
                        return false;
                    await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
                    return true;
                }
                if (read.IsCompleted)
                    return false;
                connection.Transport.Input.AdvanceTo(read.Buffer.Start, read.Buffer.End);
            }
        }

        static X509Certificate2 CreateCertificate()
        {
            CertificateRequest request = new CertificateRequest("CN=adconfig.example", ECDsa.Create(ECCurve.NamedCurves.nistP256), HashAlgorithmName.SHA256);
            SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("adconfig.example");
            names.AddDnsName("promo.example");
            request.CertificateExtensions.Add(names.Build());
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        }

        /// <summary>Stops the server.</summary>
        public static async Task StopAsync()
        {
            if (app == null)
                return;
            await app.StopAsync();
            await app.DisposeAsync();
            app = null;
            BaseUrl = null;
        }

        /// <summary>Completes when the process is asked to stop (Ctrl+C, SIGTERM).</summary>
        internal static Task WaitForShutdownAsync()
        {
            return app.WaitForShutdownAsync();
        }

        /// <summary>Answers one of the game's requests from the data files.</summary>
        public static async Task Answer(HttpContext context)
        {
            HttpRequest request = context.Request;
            string path = request.Path.Value ?? "";
            if (HttpMethods.IsGet(request.Method) && path.StartsWith(Images))
            {
                string name = path.Substring(Images.Length);
                if (games.Values.Any(g => Rows(g, "ads").Any(a => (string)a["link"] == name)))
                {
                    bool icon = name.Contains("ICON");
                    context.Response.ContentType = "image/png";
                    await context.Response.Body.WriteAsync(BlankPng(icon ? 64 : 192, icon ? 64 : 108));
                    return;
                }
            }
            else if (HttpMethods.IsPost(request.Method) && request.HasFormContentType && path.StartsWith(Files))
            {
                string text = Reply(path.Substring(Files.Length), await request.ReadFormAsync());
                if (text != null)
                {
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    await context.Response.WriteAsync(text);
                    return;
                }
            }
            context.Response.StatusCode = 404;
        }

        static string Reply(string file, IFormCollection form)
        {
            string signature = form["signature"];
            games.TryGetValue((string)form["bundleId"] ?? "", out JsonNode game);
            bool signed = game != null && (string)game["signature"] == signature;
            switch (file)
            {
                case "gameAdVarStatus.php":
                    return game == null ? "Invalid Bundle Id" : !signed ? "Invalid Signature" : game["status"].ToJsonString();
                case "fetchSelectiveSequenceAdStatus.php":
                    return game == null ? "Invalid Bundle Id" : !signed ? "Invalid Signature" : Rows(game, "sceneAds").Any() ? Wrap(Rows(game, "sceneAds")) : "No Data Synced";
                case "getNetworkData.php":
                    return game == null ? "No game found for this bundle id" : !signed ? "Invalid Signature" : Rows(game, "networkAds").Any() ? Wrap(Rows(game, "networkAds")) : "No game data synced";
                case "fetchCrossPromoAdId.php":
                    return game == null ? "Invalid Bundle Id" : !signed ? "Invalid Signature" : Wrap(Rows(game, "adIds"));
                case "fetchCrossPromoAdDataV2.php":
                    // Here the bundleId, bundleId1, ... fields carry the advertised apps' ad ids.
                    HashSet<string> ids = form.Where(f => f.Key.StartsWith("bundleId")).Select(f => (string)f.Value).ToHashSet();
                    List<JsonNode> account = games.Values.Where(g => (string)g["signature"] == signature).ToList();
                    if (account.Count == 0)
                        return "Invalid Signature";
                    List<JsonNode> ads = account.SelectMany(g => Rows(g, "ads")).Where(a => ids.Contains((string)a["adId"]))
                        .Select(a => (JsonNode)new JsonObject { ["link"] = (string)a["link"], ["storeLink"] = (string)a["storeLink"], ["adType"] = (string)a["adType"], ["advertisedAppName"] = (string)a["advertisedAppName"] })
                        .ToList();
                    return ads.Count == 0 ? "No Ad Data" : Wrap(ads);
            }
            return null;
        }

        static IEnumerable<JsonNode> Rows(JsonNode game, string key)
        {
            return game[key] is JsonArray rows ? rows : Enumerable.Empty<JsonNode>();
        }

        /// <summary>The {"AdsData": [...]} wrapper that the game's JsonHelper reads.</summary>
        static string Wrap(IEnumerable<JsonNode> rows)
        {
            return new JsonObject { ["AdsData"] = new JsonArray(rows.Select(r => r.DeepClone()).ToArray()) }.ToJsonString();
        }

        /// <summary>A transparent RGBA PNG of the given size.</summary>
        static byte[] BlankPng(int width, int height)
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                zlib.Write(new byte[(width * 4 + 1) * height]);
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    /// <summary>Runs the stand-in alone: dotnet run --project stubs/AdServer [port] (default 8080).</summary>
    static class Program
    {
        static async Task Main(string[] args)
        {
            string url = await AdServerHost.StartAsync(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Console.WriteLine("AdServer listening on " + url + ", a proxy to https://adconfig.example and https://promo.example (Ctrl+C stops)");
            await AdServerHost.WaitForShutdownAsync();
            await AdServerHost.StopAsync();
        }
    }
}
