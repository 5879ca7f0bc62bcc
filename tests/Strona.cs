using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// The site started with start.sh in a fresh folder on a free port, used as a browser uses it:
/// GET, then POST the form back with its hidden fields. Stops the server when disposed.
/// </summary>
sealed class Strona : IDisposable
{
    public static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string Folder = Directory.CreateTempSubdirectory().FullName;
    public readonly CookieContainer Ciasteczka = new CookieContainer();
    private readonly string site;
    private readonly HttpClient http;
    private Process serwer;
    private string ostatnia = "";

    [DllImport("libc")]
    private static extern int kill(int pid, int sig);

    public Strona(string site = null)
    {
        this.site = site ?? Path.Combine(Repo, "src");
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        http = new HttpClient(new SocketsHttpHandler
        {
            CookieContainer = Ciasteczka,
            ResponseHeaderEncodingSelector = (_, _) => Encoding.UTF8,
            RequestHeaderEncodingSelector = (_, _) => Encoding.UTF8,
        }) { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
        Start();
    }

    /// <summary>A copy of the built site, whose Web.config the test may change.</summary>
    public static string Kopia(Func<string, string> zmianaConfig = null)
    {
        string kopia = Directory.CreateTempSubdirectory().FullName;
        Process.Start("cp", new[] { "-r", Path.Combine(Repo, "src") + "/.", kopia }).WaitForExit();
        string config = Path.Combine(kopia, "Web.config");
        File.WriteAllText(config, (zmianaConfig ?? (c => c))(File.ReadAllText(config)));
        return kopia;
    }

    public void Start()
    {
        var start = new ProcessStartInfo("bash") { WorkingDirectory = Folder, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(Repo, "start.sh"));
        start.ArgumentList.Add(http.BaseAddress.Port.ToString());
        start.ArgumentList.Add(site);
        serwer = Process.Start(start);
        serwer.ErrorDataReceived += (_, _) => { };
        serwer.BeginErrorReadLine();
        Czekaj(() => { try { return http.GetAsync("").Result.IsSuccessStatusCode; } catch { return false; } }, 60);
    }

    public void Stop()
    {
        kill(serwer.Id, 15);
        serwer.WaitForExit(10000);
    }

    public void Dispose() => Stop();

    public HttpResponseMessage Żądanie(string ścieżka) => http.GetAsync(ścieżka).Result;

    public string Get(string ścieżka = "") => ostatnia = Żądanie(ścieżka).Content.ReadAsStringAsync().Result;

    /// <summary>Posts the last page's form back with the name and text typed in.</summary>
    public HttpResponseMessage Post(string nazwa, string treść)
    {
        var pola = Regex.Matches(ostatnia, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        pola["TextBox1"] = nazwa;
        pola["TextBox2"] = treść;
        pola["Button1"] = "Dodaj wpis";
        var odpowiedź = http.PostAsync("WebForm1.aspx", new FormUrlEncodedContent(pola)).Result;
        ostatnia = odpowiedź.Content.ReadAsStringAsync().Result;
        return odpowiedź;
    }

    public string Lista => Regex.Match(ostatnia, "<span id=\"Label1\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value;

    public string Plik(string nazwa)
    {
        string ścieżka = Path.Combine(Folder, @"C:\Prywatne\" + nazwa);
        return File.Exists(ścieżka) ? File.ReadAllText(ścieżka) : "";
    }

    public string Rejestr => Plik("RejestrZdarzeń.txt");

    public static void Czekaj(Func<bool> warunek, int sekundy)
    {
        var koniec = DateTime.Now.AddSeconds(sekundy);
        while (!warunek() && DateTime.Now < koniec)
            Thread.Sleep(500);
    }
}
