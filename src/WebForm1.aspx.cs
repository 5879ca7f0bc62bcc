using System;
using System.Web;

namespace KsięgaGości
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        /// <summary>
        /// The same key is used when writing and when reading the cookie, so both must change
        /// together.
        /// </summary>
        private const string idNazwaUżytkownika = "nazwaUżytkownika"; //używany jako klucz do przechowywania
        // informacji o nazwie użytkownika, która zostanie zapisana w ciasteczku

        protected void Page_Load(object sender, EventArgs e)
        {
            wyświetlWpisy(); //wyświetla wpisy
        }

        /// <summary>
        /// Runs before view state and posted values are applied, so a name typed by the user on
        /// postback overwrites the cookie value loaded here.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            // The cookie only fills an empty box, so it never replaces text already present.
            if (TextBox1.Text == "") //sprawdza czy spełnione zostały podane warunki
            {
                String nazwaUżytkownikaZcookie = przypomnijNazwęUżytkownika(); //wywołuje metodę służącą
                //do przypomnienia nazwy użytkownika
                if (nazwaUżytkownikaZcookie != null) //jeżeli przypomnienie nazwy się powiodło
                    TextBox1.Text = nazwaUżytkownikaZcookie; //przepisuje nazwę użytkownika z cookie 
                    //do pola zawierającego nazwę
            }
        }
        
        /// <summary>
        /// Służy do wyświetlania wpisów w postaci linii
        /// </summary>
        private void wyświetlWpisy()
        {
            Wpisy wpisy = (Wpisy)Application[Global.idWpisy];
            //uzyskuje dostęp do jedynej instancji klasy wpisy, która została zapisana 
            //podczas uruchomienia aplikacji

            Label1.Text = "Wpisy:<P>"; //inicjalizuje Label instrukcją, która przechowuje początkowy tekst
            // Entries are stored oldest first; walking from Liczba - 1 down to 0 lists newest
            // first, and an empty store shows only the heading.
            for(int i = wpisy.Liczba - 1; i >= 0; i--) //wyświetla od ostatniego wpisu
            {
                // Colour depends on the stored index, not the display position, so an entry keeps
                // its colour as new ones are added above it.
                Label1.Text += "<FONT COLOR=\"" + (i % 2 == 0 ? "blue" : "navy")+"\">"; 
                Label1.Text += "<B>" + HttpUtility.HtmlEncode(wpisy[i].NazwaUżytkownika) + "</B><BR>";
                Label1.Text += "</FONT>"; 
                // Encoding comes before the newline replacement, otherwise the inserted BR tags
                // would themselves be escaped.
                Label1.Text += HttpUtility.HtmlEncode(wpisy[i].Treść).Replace("\n", "<BR>") + "<BR>"; 
                //dzieli wpisy na linie tak, by tekst poprzedniego wpisu nie znalazł się w jednym wierszu z 
                //następnym wpisem
                
                Label1.Text += "<BR>Dodano " + wpisy[i].Data + " z komputera <I>" + HttpUtility.HtmlEncode(wpisy[i].AdresIP) + "</I>";
                Label1.Text += "<P><HR WIDTH=\"10%\" ALIGN=\"left\"><P>";

                // nazwy użytkowników wyświetlane są na przemian w kolorach blue i navy, pogrubioną czcionką
                // pod treścią wpisu wyświetlana jest informacja o czasie dodania i adresie IP twórcy
                // wpisy oddzielone są poziomą linią
            }
        }

        protected void Button1_Click(object sender, EventArgs e) 
        {
            // These checks repeat the page validators on the server, since client-side validation
            // can be bypassed.
            string userName = TextBox1.Text;
            string text = TextBox2.Text;

            if (userName == "")
            {//sprawdza, czy użytkownik podał swoją nazwę
                // An error replaces the whole list in the label, so entries are not shown on a
                // failed post until the next load.
                Label1.Text = "Błąd: brak nazwy użytkownika";
                Label1.ForeColor = System.Drawing.Color.Red;
            }
            else if (text == "") 
            { //sprawdza, czy użytkownik podał treść wpisu
                Label1.Text = "Błąd: brak treści wpisu";
                Label1.ForeColor = System.Drawing.Color.Red;
            }
            else 
            {
                // The cookie is refreshed on every successful post, so the three days count from
                // the last entry.
                zapamiętajNazwęUżytkownika(userName); //zapisuje nazwę użytkownika
                //w cookie, aby w przyszłości nie było potrzeby jej wpisywać
                Wpis wpis = new Wpis(userName, text, DateTime.Now, Request.UserHostAddress); //tworzy wpis na podstawie danych
                //podanych przez użytkownika i ustawionego czasu oraz adresu IP
                Wpisy wpisy = (Wpisy)Application[Global.idWpisy]; //pobiera obiekt Wpisy przechowywany w stanie aplikacji

                wpisy.Dodaj(wpis); //wpis jest dodawany do zbioru wpisów

                // Page_Load already rendered the list before this handler ran, so it is rebuilt to
                // include the new entry.
                wyświetlWpisy(); //aktualizuje wyświetlane wpisy
            }
        }

        /// <summary>
        /// Służy do zapamiętania pola nazwaUżytkownika i zapisania go 
        /// w cookie
        /// </summary>
        private void zapamiętajNazwęUżytkownika(String nazwaUżytkownika)
        {
            // The name is stored as given, so a later read returns it unchanged for the text box.
            HttpCookie ciasteczkoZNazwąUżytkownika = new HttpCookie(
            idNazwaUżytkownika, nazwaUżytkownika); 
            //tworzy nowy obiekt typu HttpCookie
            // w pierwszym polu wpisany jest użyty wcześniej klucz dla ID nazwy użytkownika
            // w drugim polu jest nazwa użytkownika
            ciasteczkoZNazwąUżytkownika.Expires = DateTime.Now.AddDays(3); 
            //ustawia wygaśnięcie 3 dni od aktualnego czasu

            Response.Cookies.Add(ciasteczkoZNazwąUżytkownika); //dodaje cookie do istniejących już cookie
        }
       
        /// <summary>
        /// Służy do przypomnienia sobie nazwy użytkownika, jeżeli jest przechowywana w cookie.
        /// Zwraca wartość typu string, null w wypadku niepowodzenia
        /// </summary>
        private String przypomnijNazwęUżytkownika()
        {
            // A missing cookie yields null, which the caller treats as no remembered name.
            if (Request.Cookies[idNazwaUżytkownika] != null) //jeżeli zapisana w ciasteczku
                //nazwa użytkownika istnieje
                return Request.Cookies[idNazwaUżytkownika].Value; //zwraca wartość nazwy użytkownika
            else return null;
        }
    }
}
