// Stand-in for the groupware server that the add-in, the updater and the sync service's version
// check talk to (no such server can be had here). It serves only the calls the client code makes:
// the HTTP/JSON API /ajax/<module>?action=.. (login, config, quota, mailfilter, folders, contacts,
// user, group, account, calendar, tasks, passwordchange, image, multiple), the sync service's
// /usm-json/login|logout and the updater's /ajax/updater/update.xml with the installer it names.
// State is kept in memory, seeded from OXServer/data.json beside the program (update.xml and the
// installer lie in the same folder); nothing is written back.
// Start: mono OXServer.exe --port 8008 [--data path/to/data.json]   (port 0 picks a free port)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace OXServer
{
    public class Server
    {
        /// <summary>An answer in the server's error form.</summary>
        class Err : Exception
        {
            public readonly string Code; public readonly object[] Params;
            public Err(string code, string text, params object[] args) : base(text) { Code = code; Params = args; }
        }

        static readonly JsonMergeSettings Replace = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace };
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, JObject> sessions = new Dictionary<string, JObject>();
        readonly JObject db;
        readonly string dataDir;
        int nextId = 1000;

        public int Port { get; }

        public Server(int port, string dataFile = null)
        {
            dataFile = Path.GetFullPath(dataFile ?? Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "OXServer", "data.json"));
            db = JObject.Parse(File.ReadAllText(dataFile));
            dataDir = Path.GetDirectoryName(dataFile);
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                // GetContext throws once the listener is closed, which ends the thread.
                try { while (true) { var c = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => { try { Serve(c); } catch { } }); } } catch { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        static void Main(string[] args)
        {
            int p = Array.IndexOf(args, "--port"), d = Array.IndexOf(args, "--data");
            var server = new Server(p >= 0 ? int.Parse(args[p + 1]) : 8008, d >= 0 ? args[d + 1] : null);
            server.Start();
            Console.WriteLine("OXServer listening on http://127.0.0.1:{0}/", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        static JObject Error(Exception e)
        {
            var err = e as Err ?? new Err("SVL-0001", "Internal error: %s", e.Message);
            return new JObject { ["error"] = err.Message, ["error_params"] = JArray.FromObject(err.Params), ["code"] = err.Code,
                ["error_id"] = Guid.NewGuid().ToString("N").Substring(0, 8), ["category"] = err.Code.StartsWith("SES") ? 4 : 1 };
        }

        static JObject Answer(Func<JToken> call)
        {
            try { return new JObject { ["data"] = call(), ["timestamp"] = Now }; }
            catch (Exception e) { return Error(e); }
        }

        void Serve(HttpListenerContext c)
        {
            var rq = c.Request;
            var input = new MemoryStream();
            rq.InputStream.CopyTo(input);
            string text = Encoding.UTF8.GetString(input.ToArray());
            var q = rq.QueryString.AllKeys.Where(k => k != null).ToDictionary(k => k, k => rq.QueryString[k]);
            string path = rq.Url.AbsolutePath, type = rq.ContentType ?? "", contentType = "application/json; charset=UTF-8";
            object answer;
            Match m;
            lock (db)
            {
                try
                {
                    JToken body = null; Tuple<string, byte[]> file = null;
                    if (type.StartsWith("multipart/"))
                    {
                        var parts = Parts(input.ToArray(), type);
                        body = JToken.Parse(Encoding.UTF8.GetString(parts["json"].Item2));
                        parts.TryGetValue("file", out file);
                    }
                    else if (Regex.IsMatch(text, @"^\s*[\[{]"))
                        body = JToken.Parse(text);

                    if ((m = Regex.Match(path, "ajax/updater/(.*)")).Success)
                    {
                        string name = m.Groups[1].Value, fileName = Path.Combine(dataDir, Path.GetFileName(name));
                        contentType = name == "update.xml" ? "text/xml; charset=UTF-8" : "application/octet-stream";
                        answer = name == "update.xml" ? (object)File.ReadAllText(fileName).Replace("{server}", "http://127.0.0.1:" + Port)
                            : File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
                    }
                    else if ((m = Regex.Match(path, "usm-json/(login|logout)")).Success)
                    {
                        answer = m.Groups[1].Value == "logout" ? new JObject { ["data"] = new JObject() } : Answer(() =>
                        {
                            UserBy((string)body["user"], (string)body["password"]);
                            var data = (JObject)db["usm"].DeepClone();
                            data["sessionid"] = Guid.NewGuid().ToString("N");
                            return data;
                        });
                    }
                    else if ((m = Regex.Match(path, @"ajax/(\w+)/?(.*)")).Success)
                    {
                        string module = m.Groups[1].Value, action = module == "config" ? m.Groups[2].Value : q.TryGetValue("action", out var a) ? a : "";
                        if (module == "login" && action == "login")
                        {
                            var form = text.Split('&').Select(x => x.Split(new[] { '=' }, 2))
                                .ToDictionary(x => Unescape(x[0]), x => x.Length > 1 ? Unescape(x[1]) : "");
                            string session = Guid.NewGuid().ToString("N");
                            sessions[session] = UserBy(form.TryGetValue("name", out var n) ? n : null, form.TryGetValue("password", out var pw) ? pw : null);
                            answer = new JObject { ["session"] = session, ["random"] = Guid.NewGuid().ToString("N") };
                        }
                        else if (!q.TryGetValue("session", out var s) || s == null || !sessions.TryGetValue(s, out var user))
                            answer = Error(new Err("SES-0203", "Your session %s expired. Please start a new browser session.", s ?? ""));
                        else if (module == "image")
                        {
                            var img = db["images"][q["id"]];
                            answer = img == null ? null : Convert.FromBase64String((string)img["data"]);
                            contentType = (string)img?["type"] ?? contentType;
                        }
                        else if (module == "multiple")
                        {
                            var all = new JArray();
                            foreach (JObject call in body)
                            {
                                var args = call.Properties().Where(x => x.Name != "data").ToDictionary(x => x.Name, x => (string)x.Value);
                                var r = Answer(() => Call(args["module"], args["action"], args, call["data"], user, null, s));
                                all.Add(r);
                                if (r["error"] != null && q.TryGetValue("continue", out var go) && string.Equals(go, "false", StringComparison.OrdinalIgnoreCase)) break;
                            }
                            answer = all;
                        }
                        else answer = Answer(() => Call(module, action, q, body, user, file, s));
                    }
                    else answer = Error(new Err("SVL-0002", "Unknown path %s", path));
                }
                catch (Exception e) { answer = Error(e); }
            }
            var bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(answer is JToken t ? t.ToString(Newtonsoft.Json.Formatting.None) : (string)answer ?? "");
            c.Response.StatusCode = answer == null ? 404 : 200;
            c.Response.ContentType = contentType;
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        /// <summary>The parts of a multipart/form-data body by name: (content type, bytes).</summary>
        static Dictionary<string, Tuple<string, byte[]>> Parts(byte[] input, string type)
        {
            var parts = new Dictionary<string, Tuple<string, byte[]>>();
            string boundary = "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
            foreach (var part in Latin1.GetString(input).Split(new[] { boundary }, StringSplitOptions.None).Skip(1))
            {
                var head = Regex.Match(part, @"^\r?\n(.*?)\r?\n\r?\n", RegexOptions.Singleline);
                if (!head.Success) continue;
                string content = Regex.Replace(part.Substring(head.Length), @"\r?\n\z", "");
                parts[Regex.Match(head.Value, "name=\"([^\"]*)\"").Groups[1].Value] =
                    Tuple.Create(Regex.Match(head.Value, @"Content-Type:\s*(\S+)", RegexOptions.IgnoreCase).Groups[1].Value, Latin1.GetBytes(content));
            }
            return parts;
        }

        JObject UserBy(string login, string password) =>
            db["users"].Children<JObject>().FirstOrDefault(u => (string)u["login"] == login && (string)u["password"] == password)
            ?? throw new Err("LGI-0006", "Login failed for user %s: wrong user name or password.", login ?? "");

        JObject Obj(string store, string id, string folder) =>
            db[store].Children<JObject>().FirstOrDefault(o => (string)o["id"] == id && (folder == null || (string)o["folder_id"] == folder))
            ?? throw new Err("CON-0125", "Object %s not found in folder %s.", id ?? "", folder ?? "");

        JObject Folder(string id) => (JObject)db["folders"].FirstOrDefault(f => (string)f["id"] == id)
            ?? throw new Err("FLD-0008", "Folder %s not found.", id ?? "");

        /// <summary>A folder as answered: with "subfolders" telling whether it has children.</summary>
        JObject View(JObject folder)
        {
            var v = (JObject)folder.DeepClone();
            v["subfolders"] = db["folders"].Any(f => (string)f["folder_id"] == (string)folder["id"]);
            return v;
        }

        /// <summary>A user as answered by user/all: the user's contact data with the user's own fields over it.</summary>
        JObject UserView(JObject user)
        {
            var v = (JObject)Obj("contacts", (string)user["contact_id"], null).DeepClone();
            v.Merge(user, Replace);
            foreach (var hidden in new[] { "login", "password", "rules" }) v.Remove(hidden);
            return v;
        }

        /// <summary>Rows of the requested columns, e.g. columns=1,300.</summary>
        JArray Rows(IEnumerable<JObject> items, string columns) => new JArray(items.Select(o => new JArray(
            columns.Split(',').Select(col => o[(string)db["columns"][col.Trim()] ?? "-"] ?? JValue.CreateNull()))));

        JToken Call(string module, string action, Dictionary<string, string> q, JToken body, JObject user, Tuple<string, byte[]> file, string session)
        {
            string Q(string key) => q.TryGetValue(key, out var v) ? v : null;
            var rules = (JArray)user["rules"];
            JObject Rule(JToken id) => (JObject)rules.FirstOrDefault(r => (int)r["id"] == (int)id) ?? throw new Err("MFR-0015", "No rule with id %s.", (int)id);
            switch (module + "/" + action)
            {
                case "login/logout":
                    sessions.Remove(session);
                    return new JObject();
                case "quota/mail":
                    return db["quota"];
                case "mailfilter/config":
                    return db["mailfilterConfig"];
                case "mailfilter/list":
                    var flag = Q("flag");
                    return new JArray(rules.Where(r => flag == null || (r["flags"]?.Values<string>().Contains(flag) ?? false))
                        .Select(r => { var v = r.DeepClone(); v["position"] = rules.IndexOf(r); return v; }));
                case "mailfilter/new":
                    ((JObject)body).Remove("position");
                    body["id"] = rules.Select(r => (int)r["id"] + 1).DefaultIfEmpty(0).Max();
                    rules.Add(body);
                    return body["id"];
                case "mailfilter/update":
                    var rule = Rule(body["id"]);
                    rule.Merge(body, Replace);
                    rule.Remove("position");
                    return null;
                case "mailfilter/delete":
                    Rule(body["id"]).Remove();
                    return null;
                case "mailfilter/reorder":
                    var order = body.Select(id => (int)id).ToList();
                    user["rules"] = new JArray(rules.OrderBy(r => order.IndexOf((int)r["id"]) is int i && i >= 0 ? i : int.MaxValue).ToList());
                    return null;
                case "mailfilter/deletescript":
                    user["rules"] = new JArray();
                    return null;
                case "mailfilter/getscript":
                    return string.Join("\n", rules.Select(r => "# " + r["rulename"]));
                case "folders/get":
                    return View(Folder(Q("id")));
                case "folders/list":
                    return Rows(db["folders"].Children<JObject>().Where(f => (string)f["folder_id"] == Q("parent")
                        && (Q("all") == "1" || (bool?)f["subscribed"] != false)).Select(View), Q("columns"));
                case "folders/path":
                    var path = new List<JObject>();
                    for (var f = Folder(Q("id")); f != null; f = (JObject)db["folders"].FirstOrDefault(x => (string)x["id"] == (string)f["folder_id"]))
                        path.Add(View(f));
                    return Rows(path, Q("columns"));
                case "folders/update":
                    var folder = Folder(Q("id"));
                    folder.Merge(body, Replace);
                    folder["last_modified"] = Now;
                    return folder["id"];
                case "folders/new":
                    var parent = Folder(Q("folder_id"));
                    body["folder_id"] = parent["id"];
                    body["id"] = (string)parent["module"] == "mail" ? parent["id"] + "/" + body["title"] : (++nextId).ToString();
                    body["last_modified"] = Now;
                    ((JArray)db["folders"]).Add(body);
                    return body["id"];
                case "folders/clear":
                    foreach (var store in new[] { "contacts", "calendar", "tasks" })
                        foreach (var o in db[store].Where(o => body.Values<string>().Contains((string)o["folder_id"])).ToList())
                            o.Remove();
                    return new JArray();
                case "contacts/getuser":
                    return Obj("contacts", (string)db["users"].First(u => (string)u["id"] == Q("id"))["contact_id"], null);
                case "contacts/get":
                case "calendar/get":
                    return Obj(module, Q("id"), Q("folder"));
                case "contacts/update":
                    var contact = Obj("contacts", Q("id"), Q("folder"));
                    contact.Merge(body, Replace);
                    contact["last_modified"] = Now;
                    if (file != null) SetImage(contact, file);
                    else if (body["image1"] != null && string.IsNullOrEmpty((string)body["image1"])) SetImage(contact, null);
                    return new JObject();
                case "contacts/new":
                case "tasks/new":
                    body["id"] = (++nextId).ToString();
                    body["folder_id"] = Q("folder");
                    body["created_by"] = user["id"];
                    body["last_modified"] = Now;
                    ((JArray)db[module]).Add(body);
                    if (file != null) SetImage((JObject)body, file);
                    return new JObject { ["id"] = body["id"] };
                case "user/all":
                    return Rows(db["users"].Children<JObject>().Select(UserView), Q("columns"));
                case "group/search":
                    var pattern = new Regex("^" + Regex.Escape((string)body["pattern"] ?? "*").Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase);
                    return new JArray(db["groups"].Where(g => pattern.IsMatch((string)g["name"]) || pattern.IsMatch((string)g["display_name"])));
                case "account/all":
                    return Rows(db["accounts"].Children<JObject>(), Q("columns"));
                case "passwordchange/update":
                    if ((string)body["old_password"] != (string)user["password"])
                        throw new Err("PSW-0005", "The current password is not correct.");
                    user["password"] = body["new_password"];
                    return new JObject();
                default:
                    if (module != "config") throw new Err("SVL-0010", "Unknown action %s in module %s.", action, module);
                    var value = action.Split('/').Aggregate(db["config"], (t, key) => t?[key]);
                    return value ?? throw new Err("CFG-0001", "No configuration value at %s.", action);
            }
        }

        /// <summary>Stores a contact's picture (or removes it when file is null) and sets its image fields.</summary>
        void SetImage(JObject contact, Tuple<string, byte[]> file)
        {
            var images = (JObject)db["images"];
            string id = (string)contact["id"];
            contact.Remove("image1");
            if (file == null) { images.Remove(id); contact.Remove("image1_url"); contact["number_of_images"] = 0; return; }
            images[id] = new JObject { ["type"] = file.Item1, ["data"] = Convert.ToBase64String(file.Item2) };
            contact["image1_url"] = "/ajax/image/contact/picture?folder=" + contact["folder_id"] + "&id=" + id;
            contact["number_of_images"] = 1;
        }
    }
}
