using Xunit;

/// <summary>Apart from TestyStrony, so that its wait for a timed-out session runs beside them.</summary>
public class TestySesji
{
    [Fact]
    public void SesjaJestLogowanaNaStarcieIPoCzasieBezczynności()
    {
        using var strona = new Strona(Strona.Kopia(c => c.Replace("<sessionState", "<sessionState timeout=\"1\"")));
        Strona.Czekaj(() => strona.Rejestr.Contains("Koniec sesji"), 150);
        Assert.Matches(@"Start sesji, użytkownik: 127\.0\.0\.1\n.*Koniec sesji, użytkownik: 127\.0\.0\.1\n$", strona.Rejestr);
    }
}
