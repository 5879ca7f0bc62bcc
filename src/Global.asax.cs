using System;
using System.IO;
using System.Web.UI;

namespace KsięgaGości
{
    /// <summary>
    /// Application-wide event handlers; every event also appends a timestamped line to the text
    /// log, and a failed write is swallowed so logging never stops the event itself.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        public const string idWpisy = "wpisy";
        //ID wpisów używane jako klucza do przechowywania w stanie aplikacji 
        // jednego egzemplarza tej klasy
        private const string nazwaPlikuTxt="C:\\Prywatne\\RejestrZdarzeń.txt";
        //ścieżka do pliku umożliwiającego zapis rejestru zdarzeń
        private const string nazwaPlikuXml = "C:\\Prywatne\\Wpisy.xml";
        //ścieżka do pliku służącego do zapisu wpisów w formie xml
        private const string idAdresIP = "adresIP";
        //klucz do przechowywania w sesji adresu użytkownika


        protected void Application_Start(object sender, EventArgs e)
        {

            // Logged before the store is created, so the start line appears even if loading the
            // entries file fails.
            DopiszDoRejestruZdarzeń("Aplikacja została uruchomiona");
            ScriptManager.ScriptResourceMapping.AddDefinition("jquery",
                new ScriptResourceDefinition
                {
                    Path = "~/Scripts/jquery-2.0.3.min.js",
                    DebugPath = "~/Scripts/jquery-2.0.3.min.js",
                    CdnPath = "http://ajax.microsoft.com/ajax/jQuery/jquery-2.0.3.min.js",
                    CdnDebugPath = "http://ajax.microsoft.com/ajax/jQuery/jquery-2.0.3.min.js"
                });
            //update umożliwiający użycie skryptów jquery w projekcie. Zawiera link do CDN,
            //z którego skrypty zostaną pobrane po stronie użytkownika. Skrypty w repozytorium
            //na wypadek, gdyby z jakichś przyczyn ich pobranie jednak okazało się niemożliwe.
            Application.Add(idWpisy, new Wpisy(nazwaPlikuXml)); //tworzy jedyny obiekt klasy Wpisy,
            //który będzie używany przez aplikację przechowując potrzebne dane
        }

        /// <summary>
        /// The address is kept in the session because Session_End has no request to read it from.
        /// </summary>
        protected void Session_Start(object sender, EventArgs e)
        {
            Session[idAdresIP] = Request.UserHostAddress;
            DopiszDoRejestruZdarzeń("Start sesji, użytkownik: " + Request.UserHostAddress);
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {
            
            // Only the address is logged, not the exception, so the log shows where an error came
            // from but not what it was.
            DopiszDoRejestruZdarzeń("Błąd w sesji "+Request.UserHostAddress);
        
        
        }

        protected void Session_End(object sender, EventArgs e)
        {
            // Reads the address saved in Session_Start; Request is not available here.
            DopiszDoRejestruZdarzeń("Koniec sesji, użytkownik: " + Session[idAdresIP]);
        }

        protected void Application_End(object sender, EventArgs e)
        {
            DopiszDoRejestruZdarzeń("Zamknięcie aplikacji");
        
        }

        /// <summary>
        /// Służy do dopisywania linii do rejestru zdarzeń
        /// </summary>
        /// <param name="wpis"> Wpis do rejestru zdarzeń</param>
        /// <returns> Zwraca prawdę, jeżeli wykonanie zostało zakończone pomyślnie</returns>
        public static bool DopiszDoRejestruZdarzeń(string wpis) //służy do zapisu do rejestru zdarzeń
        {
            // Any failure (missing folder, locked file, no permission) returns false instead of
            // throwing, and no caller shown checks the result.
            try
            {
                // The second argument opens the file for appending, creating it if absent, so
                // earlier lines are kept.
                using (StreamWriter sw = new StreamWriter(nazwaPlikuTxt, true))
                {
                    sw.WriteLine(DateTime.Now.ToString() + ": " + wpis); 
                    //wpis jest dopisywany na końcu(as appendix) ze znacznikiem czasu do pliku rejestru
                    //zdarzeń
                }
                return true; //zwraca prawdę, gdy zapis się powiedzie
            }
            catch {
                return false; //zwraca fałsz, gdy zapis się nie uda
            }
        }
    }
}
