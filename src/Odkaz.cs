/*
 * Holds one saved link as a row of the SQLite table, with a blank default form and a copy that
 * keeps its row key.
 */
using System;
using SQLite.Net.Attributes;

namespace ProjektBP
{
    class Odkaz
    {
        /// <summary>
        /// Id stays 0 until an insert assigns it, which is how Detail tells a new link from a
        /// stored one.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Nazev { get; set; }
        public string Url { get; set; }
        public DateTime Datum { get; set; }
        public string Popis { get; set; }
        public bool JePrazdny()
        {
            if (Url == "base" && Nazev == "base" && Popis == "base")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public Odkaz(string Nazev, string Url, DateTime Datum, string Popis)
        {
            this.Datum = Datum; this.Url = Url; this.Nazev = Nazev; this.Popis= Popis;
        }
        public Odkaz()
        {
            // "base" in all three texts marks the link as blank for JePrazdny.
            Datum = DateTime.MinValue;
            Url = "base";
            Nazev = "base";
            Popis = "base";
        }
        public Odkaz Clone()
        {
            Odkaz lOdkaz = new Odkaz(Nazev, Url, Datum, Popis);
            lOdkaz.Id = Id;
            return lOdkaz;
        }
    }
}
