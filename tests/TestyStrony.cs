using Xunit;

/// <summary>The guestbook's jobs, each through HTTP against the site served by start.sh.</summary>
public class TestyStrony
{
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
}
