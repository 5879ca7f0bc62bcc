using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace KsięgaGości
{
    /// <summary>
    /// Wszystkie wpisy, od najstarszego, zapisywane w pliku xml. Jeden egzemplarz obsługuje
    /// wszystkie żądania, więc dodawanie i zapis odbywają się pod blokadą.
    /// </summary>
    public class Wpisy
    {
        private readonly string nazwaPlikuXml;
        private readonly List<Wpis> lista = new List<Wpis>();

        /// <summary>
        /// Wczytuje wpisy zapisane wcześniej w pliku; brak pliku oznacza brak wpisów
        /// </summary>
        public Wpisy(string nazwaPlikuXml)
        {
            this.nazwaPlikuXml = nazwaPlikuXml;
            if (File.Exists(nazwaPlikuXml))
                foreach (XElement w in XDocument.Load(nazwaPlikuXml).Root.Elements("Wpis"))
                    lista.Add(new Wpis((string)w.Element("NazwaUżytkownika"), (string)w.Element("Treść"),
                        (DateTime)w.Element("Data"), (string)w.Element("AdresIP")));
        }

        public int Liczba
        {
            get { return lista.Count; }
        }

        public Wpis this[int indeks]
        {
            get { return lista[indeks]; }
        }

        /// <summary>
        /// Dopisuje wpis na końcu i zapisuje całą listę z powrotem do pliku
        /// </summary>
        public void Dodaj(Wpis wpis)
        {
            lock (lista)
            {
                lista.Add(wpis);
                new XElement("Wpisy", lista.Select(w => new XElement("Wpis",
                    new XElement("NazwaUżytkownika", w.NazwaUżytkownika), new XElement("Treść", w.Treść),
                    new XElement("Data", w.Data), new XElement("AdresIP", w.AdresIP)))).Save(nazwaPlikuXml);
            }
        }
    }
}
