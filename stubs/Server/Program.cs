/*
 * Stands in for the web services the program calls, on http://127.0.0.1:<port>/ (default 8085):
 * the news feed and changelog, the app directory with its config feed and app pages, help and
 * lookup pages, the update feed, bug reports, images (the web service's /i/ pages and upload, and
 * an Imgur-style image host under /imagehost), and the game launcher's account list. Shipped files live in www/
 * ("{origin}" in text files becomes this server's origin); what is posted is kept in the data
 * folder. Usage: Server.exe [port] [--data DIR] [--app DIR [--release 1.8.0]], where --app packs
 * a build folder as the update feed's newer release.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace Velrorel.Alt1.Server
{
    class Program
    {
        static string origin, www, images, bugs, releases;
        static object storeLock = new object();

        static void Main(string[] args)
        {
            int port = 8085;
            string data = "serverdata", app = null, release = "1.8.0";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--app") app = args[++i];
                else if (args[i] == "--release") release = args[++i];
                else port = int.Parse(args[i]);
            }
            origin = "http://127.0.0.1:" + port;
            www = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
            images = Directory.CreateDirectory(Path.Combine(data, "images")).FullName;
            bugs = Directory.CreateDirectory(Path.Combine(data, "bugs")).FullName;
            releases = Directory.CreateDirectory(Path.Combine(data, "releases")).FullName;
            if (app != null)
            {
                PackRelease(app, release);
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(origin + "/");
            listener.Start();
            Console.WriteLine("listening on " + origin + ", data in " + Path.GetFullPath(data));
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var path = Regex.Replace(req.Url.AbsolutePath, "/{2,}", "/");
            Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery);
            try
            {
                Match m;
                if (path.StartsWith("/imagehost/")) ImageHost(ctx, path.Substring("/imagehost".Length));
                else if (path == "/news/messages.php") Messages(ctx);
                else if (path == "/news/changes.php") Send(ctx, 200, "application/json", ReadText("news/changes.json"));
                else if (path == "/submitbug.php") BugReport(ctx);
                else if (path == "/i/upload.php") Upload(ctx, false);
                else if (path == "/launcher/accounts") Accounts(ctx);
                else if ((m = Regex.Match(path, @"^/downloads/alt1squirrel/(?:[^/]+/)?(RELEASES|[^/]+\.nupkg)$")).Success) SendFile(ctx, Path.Combine(releases, m.Groups[1].Value));
                else if ((m = Regex.Match(path, @"^/(pp|obj)-(.+)$")).Success) Lookup(ctx, m.Groups[1].Value == "pp" ? "Player" : "Object", m.Groups[2].Value);
                else if ((m = Regex.Match(path, @"^/i/(\w+)$")).Success) ImagePage(ctx, m.Groups[1].Value);
                else if ((m = Regex.Match(path, @"^/i/(\w+)\.(png|jpg|gif)$")).Success) SendFile(ctx, FindImage(m.Groups[1].Value) ?? "-");
                else Static(ctx, path);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Send(ctx, 500, "text/plain", e.Message);
            }
        }

        /// <summary>
        /// The Imgur-style image host under /imagehost: /3/upload.json, DELETE /3/image/{deletehash},
        /// the images as /{id}.{ext} and their thumbnails as /{id}m.{ext}.
        /// </summary>
        static void ImageHost(HttpListenerContext ctx, string path)
        {
            Match m;
            if (path == "/3/upload.json") Upload(ctx, true);
            else if ((m = Regex.Match(path, @"^/3/image/(\w+)$")).Success) Delete(ctx, m.Groups[1].Value);
            else if ((m = Regex.Match(path, @"^/(\w+)\.(png|jpg|gif)$")).Success && FindImage(m.Groups[1].Value) != null) SendFile(ctx, FindImage(m.Groups[1].Value));
            else if ((m = Regex.Match(path, @"^/(\w+)m\.(png|jpg|gif)$")).Success && FindImage(m.Groups[1].Value) != null) SendThumb(ctx, FindImage(m.Groups[1].Value));
            else Send(ctx, 404, "application/json", "{\"data\":{\"error\":\"Not found\"},\"success\":false,\"status\":404}");
        }

        static void Send(HttpListenerContext ctx, int status, string type, string text)
        {
            Send(ctx, status, type, Encoding.UTF8.GetBytes(text));
        }

        static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        static void SendFile(HttpListenerContext ctx, string file)
        {
            if (!File.Exists(file))
            {
                Send(ctx, 404, "text/plain", "not found");
                return;
            }
            var ext = Path.GetExtension(file).ToLower();
            var types = new Dictionary<string, string> { { ".html", "text/html; charset=utf-8" }, { ".json", "application/json" }, { ".js", "application/javascript" }, { ".css", "text/css" }, { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".gif", "image/gif" }, { ".ico", "image/x-icon" } };
            var type = types.ContainsKey(ext) ? types[ext] : "application/octet-stream";
            if (type.StartsWith("text") || type.StartsWith("application/j"))
            {
                Send(ctx, 200, type, File.ReadAllText(file).Replace("{origin}", origin));
            }
            else
            {
                Send(ctx, 200, type, File.ReadAllBytes(file));
            }
        }

        /// <summary>
        /// Files under www/: a folder gives its index.html, and "/name" also finds "name.html".
        /// </summary>
        static void Static(HttpListenerContext ctx, string path)
        {
            var file = Path.GetFullPath(Path.Combine(www, Uri.UnescapeDataString(path).TrimStart('/')));
            if (!file.StartsWith(www))
            {
                Send(ctx, 403, "text/plain", "forbidden");
                return;
            }
            if (Directory.Exists(file)) file = Path.Combine(file, "index.html");
            else if (!File.Exists(file) && File.Exists(file + ".html")) file += ".html";
            SendFile(ctx, file);
        }

        static string ReadText(string wwwFile)
        {
            return File.ReadAllText(Path.Combine(www, wwwFile)).Replace("{origin}", origin);
        }

        static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(title) + "</title></head>\n<body>\n" + body + "\n</body></html>\n";
        }

        static NameValueCollection ReadForm(HttpListenerRequest req)
        {
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                return HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
        }

        static string RandomId(int length)
        {
            var chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            var bytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
        }

        /// <summary>
        /// ?json gives the feed (www/news/messages.json), ?id=N one message as a page, otherwise a
        /// page of all messages, narrowed by ?tags=a,b and to those newer than ?version=x.y.z.
        /// </summary>
        static void Messages(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            var feed = ReadText("news/messages.json");
            if (Regex.IsMatch(ctx.Request.Url.Query, @"[?&]json(=|&|$)"))
            {
                Send(ctx, 200, "application/json", feed);
                return;
            }
            IEnumerable<JToken> list = JArray.Parse(feed);
            if (q["id"] != null) list = list.Where(x => (string)x["id"] == q["id"]);
            if (q["tags"] != null) list = list.Where(x => q["tags"].Split(',').Any(t => x["tags"]?.Values<string>().Contains(t) == true));
            if (q["version"] != null && Version.TryParse(q["version"], out var since)) list = list.Where(x => x["version"] == null || new Version((string)x["version"]) > since);
            var items = list.ToList();
            if (q["id"] != null && items.Count == 0)
            {
                Send(ctx, 404, "text/html; charset=utf-8", Page("Message not found", "<p>No message " + HttpUtility.HtmlEncode(q["id"]) + ".</p>"));
                return;
            }
            var body = string.Concat(items.Select(x => "<article id=\"" + x["id"] + "\"><h2>" + HttpUtility.HtmlEncode((string)x["title"]) + "</h2>\n<p>" + HttpUtility.HtmlEncode((string)x["text"]) + "</p>" + ((string)x["url"] is string u && u != "" ? "<p><a href=\"" + HttpUtility.HtmlAttributeEncode(u) + "\">" + HttpUtility.HtmlEncode(u) + "</a></p>" : "") + "</article>\n"));
            Send(ctx, 200, "text/html; charset=utf-8", Page(items.Count == 1 ? (string)items[0]["title"] : "News", body == "" ? "<p>No messages.</p>" : body));
        }

        /// <summary>
        /// POST stores the form field "body" as the next numbered report; GET ?id=N gives it back.
        /// </summary>
        static void BugReport(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "POST")
            {
                SendFile(ctx, Path.Combine(bugs, int.TryParse(ctx.Request.QueryString["id"], out var id) ? id + ".txt" : "-"));
                return;
            }
            var text = ReadForm(ctx.Request)["body"];
            if (string.IsNullOrEmpty(text))
            {
                Send(ctx, 400, "text/plain", "Empty bug report.");
                return;
            }
            int n;
            lock (storeLock)
            {
                n = Directory.GetFiles(bugs, "*.txt").Length + 1;
                File.WriteAllText(Path.Combine(bugs, n + ".txt"), text);
            }
            Send(ctx, 200, "text/plain", "Bug report #" + n + " received, thank you.");
        }

        static string FindImage(string id)
        {
            return Directory.GetFiles(images, id + ".*").FirstOrDefault(f => !f.EndsWith(".del"));
        }

        /// <summary>
        /// Takes the form field "image" (base64), and on /i/upload.php an optional reserved "id" of 3
        /// to 5 word characters. Stores the image, and a delete hash file naming it, and answers in
        /// the Imgur API's shape; the API path wants a Client-ID Authorization header.
        /// </summary>
        static void Upload(HttpListenerContext ctx, bool api)
        {
            // Any value after "Client-ID " is accepted here, unlike Imgur, which checks that the
            // client ID is registered and refuses an unknown one.
            if (api && !(ctx.Request.Headers["Authorization"] ?? "").StartsWith("Client-ID "))
            {
                Send(ctx, 403, "application/json", "{\"data\":{\"error\":\"Authentication required\"},\"success\":false,\"status\":403}");
                return;
            }
            var form = ReadForm(ctx.Request);
            byte[] bytes;
            int width, height;
            string ext;
            try
            {
                // Only a base64 "image" field in a URL-encoded form body is read. Imgur's upload
                // also accepts a multipart file or an image URL; this stub answers both with the
                // 400 below.
                bytes = Convert.FromBase64String(form["image"] ?? "");
                using (var img = Image.FromStream(new MemoryStream(bytes)))
                {
                    width = img.Width;
                    height = img.Height;
                    ext = img.RawFormat.Equals(ImageFormat.Jpeg) ? "jpg" : img.RawFormat.Equals(ImageFormat.Gif) ? "gif" : "png";
                }
            }
            catch (Exception)
            {
                Send(ctx, 400, "application/json", "{\"data\":{\"error\":\"Image format not supported\"},\"success\":false,\"status\":400}");
                return;
            }
            string id, deletehash = RandomId(15);
            lock (storeLock)
            {
                id = form["id"];
                if (id == null || !Regex.IsMatch(id, @"^\w{3,5}$") || FindImage(id) != null)
                {
                    do id = RandomId(5); while (FindImage(id) != null);
                }
                File.WriteAllBytes(Path.Combine(images, id + "." + ext), bytes);
                File.WriteAllText(Path.Combine(images, deletehash + ".del"), id + "." + ext);
            }
            // The data object carries only these fields, while Imgur's upload answer also includes
            // others such as title, description and views.
            var data = new { id, deletehash, type = ext == "jpg" ? "image/jpeg" : "image/" + ext, width, height, size = bytes.Length, datetime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), link = origin + "/imagehost/" + id + "." + ext };
            Send(ctx, 200, "application/json", JsonConvert.SerializeObject(new { data, success = true, status = 200 }));
        }

        static void Delete(HttpListenerContext ctx, string deletehash)
        {
            var del = Path.Combine(images, deletehash + ".del");
            // This path serves only DELETE by delete hash and needs no Authorization header. On
            // Imgur, a GET of /3/image/{id} returns the image's details, and its API calls require
            // a client ID.
            if (ctx.Request.HttpMethod != "DELETE" || !File.Exists(del))
            {
                Send(ctx, 404, "application/json", "{\"data\":{\"error\":\"Unable to find an image with the hash " + deletehash + "\"},\"success\":false,\"status\":404}");
                return;
            }
            lock (storeLock)
            {
                File.Delete(Path.Combine(images, File.ReadAllText(del)));
                File.Delete(del);
            }
            Send(ctx, 200, "application/json", "{\"data\":true,\"success\":true,\"status\":200}");
        }

        static void ImagePage(HttpListenerContext ctx, string id)
        {
            var file = FindImage(id);
            if (file == null)
            {
                Send(ctx, 404, "text/html; charset=utf-8", Page("Image not found", "<p>There is no image i/" + HttpUtility.HtmlEncode(id) + ".</p>"));
                return;
            }
            Send(ctx, 200, "text/html; charset=utf-8", Page("Image i/" + id, "<img src=\"/i/" + Path.GetFileName(file) + "\" alt=\"i/" + id + "\">"));
        }

        /// <summary>
        /// A thumbnail ("m" after the id): the stored image scaled to fit 320x320.
        /// </summary>
        static void SendThumb(HttpListenerContext ctx, string file)
        {
            using (var img = Image.FromFile(file))
            {
                var scale = Math.Min(1, 320.0 / Math.Max(img.Width, img.Height));
                using (var small = new Bitmap(img, (int)Math.Ceiling(img.Width * scale), (int)Math.Ceiling(img.Height * scale)))
                using (var ms = new MemoryStream())
                {
                    small.Save(ms, ImageFormat.Png);
                    Send(ctx, 200, "image/png", ms.ToArray());
                }
            }
        }

        static void Lookup(HttpListenerContext ctx, string kind, string name)
        {
            name = Uri.UnescapeDataString(name);
            Send(ctx, 200, "text/html; charset=utf-8", Page(kind + ": " + name, "<h1>" + HttpUtility.HtmlEncode(name) + "</h1>\n<p>" + kind + " lookup.</p>"));
        }

        /// <summary>
        /// The accounts of the game session named by "Authorization: Bearer &lt;session id&gt;", from
        /// www/launcher/accounts.json ({"sessions": {"&lt;id&gt;": [accounts]}}).
        /// </summary>
        static void Accounts(HttpListenerContext ctx)
        {
            var auth = Regex.Match(ctx.Request.Headers["Authorization"] ?? "", @"^Bearer (.+)$");
            var accounts = auth.Success ? JObject.Parse(ReadText("launcher/accounts.json"))["sessions"][auth.Groups[1].Value] : null;
            if (accounts == null)
            {
                Send(ctx, 401, "application/json", "{\"error\":\"invalid session\"}");
                return;
            }
            Send(ctx, 200, "application/json", new JObject { ["accounts"] = accounts }.ToString());
        }

        /// <summary>
        /// Packs a build folder as lib/net48/* in &lt;data&gt;/releases/Alt1-&lt;version&gt;-full.nupkg
        /// and writes the RELEASES line for it.
        /// </summary>
        static void PackRelease(string appDir, string version)
        {
            var name = "Alt1-" + version + "-full.nupkg";
            var pkg = Path.Combine(releases, name);
            File.Delete(pkg);
            using (var zip = ZipFile.Open(pkg, ZipArchiveMode.Create))
            {
                using (var w = new StreamWriter(zip.CreateEntry("Alt1.nuspec").Open()))
                {
                    w.Write("<?xml version=\"1.0\"?><package><metadata><id>Alt1</id><version>" + version + "</version><authors>VelroRel</authors><description>Alt1 Toolkit</description></metadata></package>");
                }
                var root = Path.GetFullPath(appDir).TrimEnd('/', '\\');
                foreach (var f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntryFromFile(f, "lib/net48/" + f.Substring(root.Length + 1).Replace('\\', '/'));
                }
            }
            string sha1;
            using (var s = File.OpenRead(pkg))
            using (var hash = SHA1.Create())
            {
                sha1 = BitConverter.ToString(hash.ComputeHash(s)).Replace("-", "");
            }
            File.WriteAllText(Path.Combine(releases, "RELEASES"), sha1 + " " + name + " " + new FileInfo(pkg).Length + "\n");
            Console.WriteLine("update feed: " + name);
        }
    }
}
