// Stand-in for the Cytetia web service and its sign-in service: an HTTP server on 127.0.0.1 that answers from a data file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Excel4Cytetia.CytetiaSvc;

namespace CytetiaServer
{
    public class Session
    {
        public string Id;
        public Record User;
        public DateTime LastUsed;
    }

    /// <summary>
    /// Usage: CytetiaServer.exe &lt;port&gt; [dataFile]. Tests start it in-process with Server.Start(0) (a free port)
    /// and end it with Stop(). SOAP requests are POSTs to any path; the sign-in endpoints live under /oauth/.
    /// </summary>
    public class Server
    {
        public DataStore Data { get; private set; }
        public int Port { get; private set; }
        /// <summary>Base URL, e.g. "http://127.0.0.1:8080/"; the add-in's custom API URL may be any path below it.</summary>
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
        public TimeSpan SessionTimeout = TimeSpan.FromHours(8);
        public bool Verbose;

        HttpListener listener;
        Thread thread;
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        readonly Dictionary<string, OAuthToken> tokens = new Dictionary<string, OAuthToken>();

        class OAuthToken
        {
            public string Secret, Callback, Verifier;
            public Record Org;
            public bool Access;
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CytetiaServer.exe <port> [dataFile]");
                Environment.Exit(2);
            }
            Server server = Start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            server.Verbose = true;
            Console.WriteLine("listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts the server on the port (0: a free one) with the data file (null: data.json beside the program).</summary>
        public static Server Start(int port, string dataFile = null)
        {
            if (dataFile == null)
            {
                // Beside the program; a test runner may have shadow-copied it, so also its code base and the app base.
                dataFile = new[]
                {
                    Path.GetDirectoryName(typeof(Server).Assembly.Location),
                    Path.GetDirectoryName(new Uri(typeof(Server).Assembly.CodeBase).LocalPath),
                    AppDomain.CurrentDomain.BaseDirectory
                }.Select(d => Path.Combine(d, "data.json")).FirstOrDefault(File.Exists) ?? "data.json";
            }
            var server = new Server { Data = DataStore.Load(dataFile) };
            for (int attempt = 0; ; attempt++)
            {
                int p = port;
                if (p == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    p = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try
                {
                    l.Start();
                }
                catch (HttpListenerException)
                {
                    l.Close();
                    if (port != 0 || attempt > 20) throw;
                    continue;
                }
                server.listener = l;
                server.Port = p;
                break;
            }
            server.thread = new Thread(server.Loop) { IsBackground = true, Name = "CytetiaServer" };
            server.thread.Start();
            return server;
        }

        public void Stop()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>Ends every session, so that the next call with an old session gets the expired-session fault.</summary>
        public void ExpireSessions()
        {
            lock (sessions) sessions.Clear();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        internal void Log(string line)
        {
            if (Verbose) Console.WriteLine(line);
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                Log(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + (ctx.Request.Headers["SOAPAction"] ?? ""));
                if (path.StartsWith("/oauth/", StringComparison.OrdinalIgnoreCase))
                {
                    OAuth(ctx, path.Substring(7).ToLowerInvariant());
                }
                else if (path.Equals("/Pages/Account/Echo.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    // The sign-in callback page: it shows what it was given, one "name=value" line each.
                    NameValueCollection q = ctx.Request.QueryString;
                    Text(ctx, 200, string.Join("\n", q.AllKeys.Where(k => k != null).Select(k => k + "=" + q[k])) + "\n");
                }
                else if (path.Equals("/Pages/Integrations/SAML/login_error.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    Text(ctx, 200, "Sign-in failed: the organization is not known.\n");
                }
                else if (path.Equals("/app/login", StringComparison.OrdinalIgnoreCase))
                {
                    Session s = FindSession(ctx.Request.QueryString["session"]);
                    string target = ctx.Request.QueryString["targetUrl"];
                    Text(ctx, s == null ? 403 : 200, s == null ? "Session expired or invalid.\n"
                        : "Signed in as " + s.User["DisplayName"] + (target == null ? "" : "; showing " + target) + "\n");
                }
                else if (ctx.Request.HttpMethod == "POST")
                {
                    Soap.Handle(this, ctx);
                }
                else
                {
                    Text(ctx, 200, "Cytetia stand-in service (" + Data.Organization.Name + ")\n");
                }
            }
            catch (Exception ex)
            {
                Log("error: " + ex);
                try
                {
                    ctx.Response.StatusCode = 500;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                try
                {
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        static void Text(HttpListenerContext ctx, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        #region Sessions

        public Record Authenticate(string userName, string password)
        {
            string expected;
            Record user = userName == null ? null : Data.LoginUsers.FirstOrDefault(u => string.Equals((string)u["UserName"], userName, StringComparison.OrdinalIgnoreCase));
            if (user == null || !Data.Passwords.TryGetValue(userName, out expected) || expected != password)
            {
                throw new FaultException("Invalid user name or password");
            }
            return user;
        }

        public string NewSession(Record user)
        {
            var s = new Session { Id = Guid.NewGuid().ToString("N"), User = user, LastUsed = DateTime.UtcNow };
            lock (sessions) sessions[s.Id] = s;
            return s.Id;
        }

        Session FindSession(string id)
        {
            lock (sessions)
            {
                Session s;
                if (id == null || !sessions.TryGetValue(id, out s)) return null;
                if (DateTime.UtcNow - s.LastUsed > SessionTimeout)
                {
                    sessions.Remove(id);
                    return null;
                }
                s.LastUsed = DateTime.UtcNow;
                return s;
            }
        }

        public Session GetSession(SessionHeader header)
        {
            Session s = FindSession(header == null ? null : header.ID);
            if (s == null) throw new FaultException("Session expired or invalid, please log in again");
            return s;
        }

        public void EndSession(SessionHeader header)
        {
            GetSession(header);
            lock (sessions) sessions.Remove(header.ID);
        }

        #endregion

        #region OAuth (federated sign-in)

        /// <summary>The OAuth parameters of a request: query string, form body and the "Authorization: OAuth" header.</summary>
        static NameValueCollection OAuthParameters(HttpListenerRequest request)
        {
            var p = new NameValueCollection(request.QueryString);
            if (request.HasEntityBody && (request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    p.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                }
            }
            string auth = request.Headers["Authorization"];
            if (auth != null && auth.StartsWith("OAuth ", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string part in auth.Substring(6).Split(','))
                {
                    int eq = part.IndexOf('=');
                    if (eq < 0) continue;
                    p[Uri.UnescapeDataString(part.Substring(0, eq).Trim())] = Uri.UnescapeDataString(part.Substring(eq + 1).Trim().Trim('"'));
                }
            }
            return p;
        }

        OAuthToken Issue(string prefix, out string token)
        {
            token = prefix + Guid.NewGuid().ToString("N");
            var t = new OAuthToken { Secret = Guid.NewGuid().ToString("N") };
            lock (tokens) tokens[token] = t;
            return t;
        }

        OAuthToken Token(string token, bool access)
        {
            OAuthToken t;
            lock (tokens)
            {
                return token != null && tokens.TryGetValue(token, out t) && t.Access == access ? t : null;
            }
        }

        void OAuth(HttpListenerContext ctx, string step)
        {
            NameValueCollection p = OAuthParameters(ctx.Request);
            string site = ctx.Request.Url.GetLeftPart(UriPartial.Authority);
            switch (step)
            {
                case "request_token":
                    {
                        ulong number;
                        Record org = ulong.TryParse(p["organization_id"], out number)
                            ? Data.Records.FirstOrDefault(r => r.Type.TypeName == "Organization" && Convert.ToUInt64(r["OrganizationNumber"]) == number) : null;
                        if (org == null)
                        {
                            Text(ctx, 400, "Unknown organization");
                            return;
                        }
                        string token;
                        OAuthToken t = Issue("rt", out token);
                        t.Callback = p["oauth_callback"];
                        t.Org = org;
                        Text(ctx, 200, "oauth_token=" + token + "&oauth_token_secret=" + t.Secret + "&oauth_callback_confirmed=true");
                        return;
                    }
                case "authorize":
                    {
                        // The stand-in signs in the organization's first user without asking.
                        string token = p["oauth_token"];
                        OAuthToken t = Token(token, false);
                        if (t == null)
                        {
                            ctx.Response.Redirect(site + "/Pages/Integrations/SAML/login_error.aspx");
                            return;
                        }
                        t.Verifier = Guid.NewGuid().ToString("N").Substring(0, 10);
                        string callback = string.IsNullOrEmpty(t.Callback) || t.Callback == "oob" ? site + "/Pages/Account/Echo.aspx" : t.Callback;
                        ctx.Response.Redirect(callback + (callback.Contains("?") ? "&" : "?") + "oauth_token=" + Uri.EscapeDataString(token)
                            + "&oauth_verifier=" + t.Verifier);
                        return;
                    }
                case "access_token":
                    {
                        string requestToken = p["oauth_token"];
                        OAuthToken t = Token(requestToken, false);
                        if (t == null || t.Verifier == null || t.Verifier != p["oauth_verifier"])
                        {
                            Text(ctx, 401, "Invalid request token or verifier");
                            return;
                        }
                        lock (tokens) tokens.Remove(requestToken);
                        string token;
                        OAuthToken access = Issue("at", out token);
                        access.Access = true;
                        access.Org = t.Org;
                        Text(ctx, 200, "oauth_token=" + token + "&oauth_token_secret=" + access.Secret);
                        return;
                    }
                case "session":
                    {
                        OAuthToken t = Token(p["oauth_token"], true);
                        if (t == null)
                        {
                            Text(ctx, 401, "Invalid access token");
                            return;
                        }
                        Text(ctx, 200, NewSession(Data.LoginUsers.First(u => Data.OrganizationOf(u) == t.Org)));
                        return;
                    }
                default:
                    Text(ctx, 404, "Not found");
                    return;
            }
        }

        #endregion
    }
}
