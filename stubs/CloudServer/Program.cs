// Stand-in for the cloud storage service: serves a local folder as one account's cloud over
// HTTPS on localhost, answering the service gateway, sign-in, folder browsing and file downloads.
//
//   dotnet CloudServer.dll --root DIR --user ID --password PWD [--port 8443] [--last-token T]
//
// The folder given by --root is the home folder, id -3; its subfolders are the backed-up PCs.
// Names in the served folder are percent-decoded before they are served (a file named
// "..%2Fx.txt" is served as "../x.txt"), after these endings are taken off:
//   NAME.deleted   the entry is served as NAME, marked deleted (isorigdeleted 1);
//   NAME.failonce  the entry is served as NAME; a file's first download, or a folder's first
//                  browse, answers HTTP 503;
//   NAME.dropsonce the file is served as NAME, and its first download breaks off the connection
//                  halfway;
//   NAME.slow      the file is served as NAME, sent in 20 parts 150 ms apart (time to pause it).
// With --last-token, password sign-in answers status 504, and a sign-in with that last token
// answers 0; without it, a wrong password answers 2.
// The certificate for localhost is made at the first start under ~/.cloud-standin and is
// trusted for Mono with "cert-sync --user".
using System.Diagnostics;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

var options = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2)
{
    options[args[i].TrimStart('-')] = args[i + 1];
}
string root = Path.GetFullPath(options["root"]);
int port = int.Parse(options.GetValueOrDefault("port", "8443"));
string user = options["user"], password = options["password"];
string lastToken = options.GetValueOrDefault("last-token");
string host = "localhost:" + port;

var tokens = new HashSet<string>();
var ids = new Dictionary<string, string> { ["-3"] = root };
var idOfPath = new Dictionary<string, string> { [root] = "-3" };
var failed = new HashSet<string>();
int nextId = 1000;

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k => k.ListenLocalhost(port, l => l.UseHttps(Certificate())));
var app = builder.Build();

app.MapPost("/member/requestservicegateway/", async (HttpRequest req) =>
{
    await ReadRequest(req);
    return Reply("requestservicegateway", "0", new XElement("servicegateway", host));
});

app.MapPost("/member/acquiretoken/", async (HttpRequest req) =>
{
    XElement r = await ReadRequest(req);
    string token = (string)r.Element("token");
    if (!string.IsNullOrEmpty(token))
    {
        if (lastToken == null || token != lastToken || (string)r.Element("userid") != user)
        {
            return Reply("aaa", "2");
        }
        lock (tokens) tokens.Add(token);
        return Reply("aaa", "0", new XElement("inforelay", host), new XElement("webrelay", host));
    }
    if ((string)r.Element("userid") != user || (string)r.Element("password") != password)
    {
        return Reply("aaa", "2");
    }
    if (lastToken != null)
    {
        return Reply("aaa", "504");
    }
    string newToken = Guid.NewGuid().ToString("N");
    lock (tokens) tokens.Add(newToken);
    return Reply("aaa", "0", new XElement("token", newToken), new XElement("inforelay", host), new XElement("webrelay", host));
});

app.MapPost("/folder/browse/", async (HttpRequest req) =>
{
    XElement r = await ReadRequest(req);
    string dir = ValidToken((string)r.Element("token")) ? PathOf((string)r.Element("folderid")) : null;
    if (dir == null || !Directory.Exists(dir))
    {
        return Reply("browse", dir == null ? "218" : "219");
    }
    if (FirstTime(dir, ".failonce"))
    {
        return Results.StatusCode((int)HttpStatusCode.ServiceUnavailable);
    }
    var entries = new List<XElement>();
    foreach (string sub in Directory.GetDirectories(dir).OrderBy(p => p, StringComparer.Ordinal))
    {
        entries.Add(new XElement("folder", new XElement("id", IdOf(sub)), new XElement("rawfoldername", RawName(sub)),
            new XElement("treesize", Directory.GetFiles(sub, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length)),
            new XElement("isorigdeleted", sub.EndsWith(".deleted") ? 1 : 0)));
    }
    if ((string)r.Element("type") != "FOLDER")
    {
        foreach (string file in Directory.GetFiles(dir).OrderBy(p => p, StringComparer.Ordinal))
        {
            entries.Add(new XElement("file", new XElement("id", IdOf(file)), new XElement("rawfilename", RawName(file)),
                new XElement("size", new FileInfo(file).Length),
                new XElement("createdtime", File.GetLastWriteTime(file).ToString("yyyy-MM-dd HH:mm:ss")),
                new XElement("isorigdeleted", file.EndsWith(".deleted") ? 1 : 0)));
        }
    }
    return Reply("browse", "0", entries.ToArray());
});

app.MapGet("/webrelay/directdownload/{token}/", async (string token, string fi, HttpContext context) =>
{
    HttpResponse response = context.Response;
    string file = ValidToken(token) ? PathOf(fi) : null;
    Log("GET directdownload fi=" + fi + " " + (file == null ? "?" : RawName(file)));
    if (file == null || !File.Exists(file))
    {
        response.StatusCode = (int)HttpStatusCode.NotFound;
        return;
    }
    if (FirstTime(file, ".failonce"))
    {
        response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
        return;
    }
    byte[] data = File.ReadAllBytes(file);
    response.ContentType = "application/octet-stream";
    response.ContentLength = data.Length;
    int chunk = file.EndsWith(".slow") ? Math.Max(1, data.Length / 20) : Math.Max(1, data.Length);
    bool drop = FirstTime(file, ".dropsonce");
    if (drop)
    {
        chunk = Math.Max(1, data.Length / 2);
    }
    for (int at = 0; at < data.Length; at += chunk)
    {
        if (drop && at > 0)
        {
            context.Abort();
            return;
        }
        await response.Body.WriteAsync(data, at, Math.Min(chunk, data.Length - at));
        if (chunk < data.Length)
        {
            await response.Body.FlushAsync();
            await Task.Delay(150);
        }
    }
});

Console.WriteLine("Serving " + root + " at https://" + host);
app.Run();

static void Log(string line)
{
    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line);
}

async Task<XElement> ReadRequest(HttpRequest req)
{
    XElement r = XElement.Parse(await new StreamReader(req.Body).ReadToEndAsync());
    Log(req.Path + " " + string.Join(" ", r.Elements().Where(e => e.Name != "password").Select(e => e.Name + "=" + e.Value)));
    return r;
}

IResult Reply(string name, string status, params XElement[] content)
{
    Log("  status " + status);
    return Results.Content(new XElement(name, new XElement("status", status), content).ToString(), "text/xml");
}

// True for an entry with the marker the first time it is asked for, false after.
bool FirstTime(string path, string marker)
{
    lock (failed) return path.EndsWith(marker) && failed.Add(path);
}

bool ValidToken(string token)
{
    lock (tokens) return token != null && tokens.Contains(token);
}

string PathOf(string id)
{
    lock (ids) return id != null && ids.TryGetValue(id, out string path) ? path : null;
}

string IdOf(string path)
{
    lock (ids)
    {
        if (!idOfPath.TryGetValue(path, out string id))
        {
            id = (nextId++).ToString();
            idOfPath[path] = id;
            ids[id] = path;
        }
        return id;
    }
}

static string RawName(string path)
{
    string name = Path.GetFileName(path);
    foreach (string marker in new[] { ".deleted", ".failonce", ".dropsonce", ".slow" })
    {
        if (name.EndsWith(marker))
        {
            name = name.Substring(0, name.Length - marker.Length);
        }
    }
    return Uri.UnescapeDataString(name);
}

static X509Certificate2 Certificate()
{
    string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cloud-standin");
    string certFile = Path.Combine(dir, "localhost.pem"), keyFile = Path.Combine(dir, "localhost.key");
    if (File.Exists(certFile) && File.Exists(keyFile))
    {
        X509Certificate2 kept = X509Certificate2.CreateFromPemFile(certFile, keyFile);
        if (kept.NotAfter > DateTime.Now.AddDays(1))
        {
            return kept;
        }
    }
    Directory.CreateDirectory(dir);
    using RSA rsa = RSA.Create(2048);
    var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddDnsName("localhost");
    names.AddIpAddress(IPAddress.Loopback);
    request.CertificateExtensions.Add(names.Build());
    using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(365));
    File.WriteAllText(certFile, made.ExportCertificatePem());
    File.WriteAllText(keyFile, rsa.ExportRSAPrivateKeyPem());
    using (Process sync = Process.Start("cert-sync", "--user " + certFile))
    {
        sync.WaitForExit();
    }
    return X509Certificate2.CreateFromPemFile(certFile, keyFile);
}
