using Xunit;

/// <summary>The guestbook's jobs, each through HTTP against the site served by start.sh.</summary>
public class TestyStrony
{
    [Fact]
    public void WpisySąWczytywanePoPonownymStarcie()
    {
        using var strona = new Strona();
        Assert.Matches("^[^\n]*: Aplikacja została uruchomiona\n", strona.Rejestr);
        strona.Get();
        strona.Post("Ala", "Pierwszy");
        strona.Post("Ola", "Drugi");
        string lista = strona.Lista;
        strona.Stop();
        strona.Start();
        strona.Get();
        Assert.Equal(lista, strona.Lista);
    }

    [Fact]
    public void ListaPokazujeNajnowszyWpisPierwszyIKodujeTekst()
    {
        using var strona = new Strona();
        strona.Get();
        strona.Post("A & B", "x");
        strona.Post("C", "1 & 2\r\n3");
        Assert.Matches("^Wpisy:<P><FONT COLOR=\"navy\"><B>C</B><BR></FONT>1 &amp; 2\r<BR>3<BR><BR>Dodano [^<]+ z komputera " +
            "<I>127.0.0.1</I><P><HR WIDTH=\"10%\" ALIGN=\"left\"><P><FONT COLOR=\"blue\"><B>A &amp; B</B>", strona.Lista);
    }

    [Fact]
    public void DodanyWpisStajeNaGórzeListyIWPliku()
    {
        using var strona = new Strona();
        Assert.Contains("Wpisy:", strona.Get());
        strona.Post("Ala", "Pierwszy");
        strona.Post("Ola", "Drugi wpis");
        Assert.StartsWith("Wpisy:<P><FONT COLOR=\"navy\"><B>Ola</B>", strona.Lista);
        Assert.Contains("<Treść>Drugi wpis</Treść>", strona.Plik("Wpisy.xml"));
    }

    [Fact]
    public void BrakNazwyLubTreściDajeBłądINieDodajeWpisu()
    {
        using var strona = new Strona();
        strona.Get();
        Assert.Contains("<span id=\"Label1\" style=\"color:Red;\">Błąd: brak nazwy użytkownika</span>", strona.Post("", "x"));
        Assert.Contains("<span id=\"Label1\" style=\"color:Red;\">Błąd: brak treści wpisu</span>", strona.Post("Ala", ""));
        Assert.Equal("", strona.Plik("Wpisy.xml"));
        Assert.Contains("<span id=\"Label1\">Wpisy:<P>", strona.Post("Ala", "x"));
    }

    [Fact]
    public void ZbytDługaNazwaPokazujeKomunikatWalidatora()
    {
        using var strona = new Strona();
        strona.Get();
        Assert.Matches("id=\"ValidationSummary1\"[^>]*>\\s*Popraw dane:<ul><li>Nazwa użytkownika może mieć najwyżej 30 znaków</li></ul>",
            strona.Post(new string('a', 31), "x"));
    }

    [Fact]
    public void NazwaJestPamiętanaWCiasteczku()
    {
        using var strona = new Strona();
        strona.Get();
        strona.Post("Ala", "x");
        var ciasteczko = strona.Ciasteczka.GetAllCookies()["nazwaUżytkownika"];
        Assert.Equal("Ala", ciasteczko.Value);
        Assert.InRange(ciasteczko.Expires - DateTime.Now, TimeSpan.FromHours(71.9), TimeSpan.FromHours(72));
        Assert.Contains("value=\"Ala\" name=\"TextBox1\"", strona.Get());
        strona.Post("Ola", "y");
        Assert.StartsWith("Wpisy:<P><FONT COLOR=\"navy\"><B>Ola</B>", strona.Lista);
    }

    [Fact]
    public void BłądŻądaniaJestLogowany()
    {
        using var strona = new Strona();
        strona.Get("brak.aspx");
        strona.Post("Ala", "<b>");
        Assert.Equal(2, strona.Rejestr.Split("Błąd w sesji 127.0.0.1").Length - 1);
    }

    [Fact]
    public void PrzeładowanieZamykaIUruchamiaAplikację()
    {
        string kopia = Strona.Kopia(c => c);
        using var strona = new Strona(kopia);
        File.SetLastWriteTime(kopia + "/Web.config", DateTime.Now);
        Strona.Czekaj(() => strona.Rejestr.Contains("Zamknięcie aplikacji"), 30);
        strona.Get();
        Assert.Matches("uruchomiona\n(.*\n)*.*Zamknięcie aplikacji\n(.*\n)*.*uruchomiona\n", strona.Rejestr);
    }
}
