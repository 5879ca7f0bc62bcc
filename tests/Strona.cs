using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// The site served by start.sh from a fresh folder on a free port, used as a browser uses it:
/// GET, then POST the form back with its hidden fields. Disposing it stops the server.
/// </summary>
sealed class Strona : IDisposable
{
    static readonly string repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly CookieContainer Ciasteczka = new CookieContainer();
    readonly string folder = Directory.CreateTempSubdirectory().FullName, site;
    readonly HttpClient http;
    Process serwer;
    string ostatnia = "";

    [DllImport("libc")]
    static extern int kill(int pid, int sig);

    public Strona(string site = null)
    {
        this.site = site ?? Path.Combine(repo, "src");
        var wolny = new TcpListener(IPAddress.Loopback, 0);
        wolny.Start();
        var adres = new Uri("http://" + wolny.LocalEndpoint + "/");
        wolny.Stop();
        http = new HttpClient(new SocketsHttpHandler
        {
            CookieContainer = Ciasteczka,
            ResponseHeaderEncodingSelector = (_, _) => Encoding.UTF8,
            RequestHeaderEncodingSelector = (_, _) => Encoding.UTF8,
        }) { BaseAddress = adres };
        Start();
    }

    /// <summary>A copy of the built site with its Web.config changed by the test.</summary>
    public static string Kopia(Func<string, string> zmiana)
    {
        string kopia = Directory.CreateTempSubdirectory().FullName, config = kopia + "/Web.config";
        Process.Start("cp", new[] { "-r", repo + "/src/.", kopia }).WaitForExit();
        File.WriteAllText(config, zmiana(File.ReadAllText(config)));
        return kopia;
    }

    public void Start()
    {
        serwer = Process.Start(new ProcessStartInfo("bash", [repo + "/start.sh", http.BaseAddress.Port.ToString(), site])
            { WorkingDirectory = folder });
        Czekaj(() => { try { return http.GetAsync("").Result.IsSuccessStatusCode; } catch { return false; } }, 60);
    }

    public void Stop()
    {
        kill(serwer.Id, 15);
        serwer.WaitForExit();
    }

    public void Dispose() => Stop();

    public string Get(string ścieżka = "") => ostatnia = http.GetAsync(ścieżka).Result.Content.ReadAsStringAsync().Result;

    /// <summary>Posts the last page's form back with the name and text typed in; returns the new page.</summary>
    public string Post(string nazwa, string treść)
    {
        var pola = Regex.Matches(ostatnia, "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        pola["TextBox1"] = nazwa;
        pola["TextBox2"] = treść;
        pola["Button1"] = "Dodaj wpis";
        var odpowiedź = http.PostAsync("WebForm1.aspx", new FormUrlEncodedContent(pola)).Result;
        return ostatnia = odpowiedź.Content.ReadAsStringAsync().Result;
    }

    public string Lista => Regex.Match(ostatnia, "<span id=\"Label1\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value;

    public string Plik(string nazwa)
    {
        string ścieżka = folder + @"/C:\Prywatne\" + nazwa;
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
