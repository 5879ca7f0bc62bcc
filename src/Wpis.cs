using System;

namespace KsięgaGości
{
    /// <summary>
    /// Jeden wpis do księgi gości: kto, co, kiedy i z jakiego adresu
    /// </summary>
    public class Wpis
    {
        public string NazwaUżytkownika { get; private set; }
        public string Treść { get; private set; }
        public DateTime Data { get; private set; }
        public string AdresIP { get; private set; }

        public Wpis(string nazwaUżytkownika, string treść, DateTime data, string adresIP)
        {
            NazwaUżytkownika = nazwaUżytkownika;
            Treść = treść;
            Data = data;
            AdresIP = adresIP;
        }
    }
}
