// Stand-in for the game's score server, on 127.0.0.1: keeps the posted scores (name, score, key,
// ver) per table in memory, answers a request carrying `limit` with the marker and the best
// scores, and the version request (/version) with its latest version number.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class ScoreServer
{
    class Entry
    {
        public string name, key, ver;
        public int score;
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, List<Entry>> tables = new Dictionary<string, List<Entry>>();

    public int LatestVersion;
    public string Url { get; private set; }

    public ScoreServer(int latestVersion)
    {
        LatestVersion = latestVersion;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] answer = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(body)));
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    string Answer(string path, System.Collections.Specialized.NameValueCollection form)
    {
        if (path == "/version") return LatestVersion.ToString();
        lock (tables)
        {
            List<Entry> table;
            if (!tables.TryGetValue(path, out table)) tables[path] = table = new List<Entry>();
            if (form["limit"] != null)
            {
                return "MAGICTOKEN_64564564564" + string.Join("\n", table.OrderByDescending(e => e.score).Take(int.Parse(form["limit"]))
                    .Select((e, i) => (i + 1) + ". " + e.name + "  -  " + e.score));
            }
            table.Add(new Entry { name = form["name"], score = int.Parse(form["score"]), key = form["key"], ver = form["ver"] });
            return "OK";
        }
    }
}
