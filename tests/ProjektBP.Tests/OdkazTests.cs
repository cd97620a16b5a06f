/*
 * Tests saving, listing, deleting and editing Odkaz rows through connections from
 * Prihlaseni.Prihlasit, with each test starting from a deleted db.sqlite. Uloz inserts when Id is
 * 0 and updates otherwise, so a link lands in an existing row only if it carries that row's Id.
 * Nacti creates the table before reading, which is why tests call it first even when they ignore
 * its result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite.Net;
using Windows.Storage;
using Xunit;

namespace ProjektBP
{
    // The tests share the app's one db.sqlite, so they stay in this one class, which xunit runs in sequence.
    public class OdkazTests
    {
        public OdkazTests()
        {
            // xunit builds a new instance for each test, so every test starts without the file,
            // and File.Delete does nothing when the file is already gone.
            File.Delete(Path.Combine(ApplicationData.Current.LocalFolder.Path, "db.sqlite"));
        }

        // As MainPage_Loaded reads the list, on a connection of its own.
        private static List<Odkaz> Nacti()
        {
            SQLiteConnection lDB = Prihlaseni.Prihlasit();
            lDB.CreateTable<Odkaz>();
            return lDB.Table<Odkaz>().ToList();
        }

        // As Detail's Uložit saves the boxes into the link it was opened on (a new Odkaz from Přidat).
        private static Odkaz Uloz(string aNazev, string aUrl, string aPopis, Odkaz aOdkaz = null)
        {
            Odkaz lOdkaz = aOdkaz ?? new Odkaz();
            lOdkaz.Nazev = aNazev;
            lOdkaz.Url = aUrl;
            lOdkaz.Popis = aPopis;
            lOdkaz.Datum = DateTime.Now;
            SQLiteConnection lDB = Prihlaseni.Prihlasit();
            if (lOdkaz.Id == 0)
            {
                lDB.Insert(lOdkaz);
            }
            else
            {
                lDB.Update(lOdkaz);
            }
            return lOdkaz;
        }

        [Fact]
        public void PridaneOdkazySeVypisou()
        {
            Assert.Empty(Nacti());
            Odkaz lPrvni = Uloz("Seznam", "https://www.seznam.cz", "hledani");
            Odkaz lDruhy = Uloz("Wiki", "https://cs.wikipedia.org", null);

            List<Odkaz> lOdkazy = Nacti();

            Assert.Equal(2, lOdkazy.Count);
            // Insert wrote each autoincrement Id back into lPrvni and lDruhy, so their ids can be
            // matched against the rows read back.
            Assert.Equal(new[] { lPrvni.Id, lDruhy.Id }, lOdkazy.Select(p => p.Id));
            Assert.Equal("Seznam", lOdkazy[0].Nazev);
            Assert.Equal("https://www.seznam.cz", lOdkazy[0].Url);
            Assert.Equal("hledani", lOdkazy[0].Popis);
            Assert.Equal(lPrvni.Datum.Ticks, lOdkazy[0].Datum.Ticks);
            Assert.Equal("Wiki", lOdkazy[1].Nazev);
            // A null Popis is bound as DBNull and read back as null.
            Assert.Null(lOdkazy[1].Popis);
        }

        [Fact]
        public void VymazaniVybranehoNechaDruhy()
        {
            // This call creates the table so that the two Uloz calls can insert.
            Nacti();
            Uloz("Seznam", "https://www.seznam.cz", "");
            Uloz("Wiki", "https://cs.wikipedia.org", "");
            // Index 0 is the first saved link, Seznam, so Wiki must be the one that remains.
            Odkaz lVybrany = Nacti()[0];

            Prihlaseni.Prihlasit().Delete(lVybrany);

            Odkaz lZbyly = Assert.Single(Nacti());
            Assert.Equal("Wiki", lZbyly.Nazev);
        }

        [Fact]
        public void OtevrenyOdkazSeUlozenimZmeni()
        {
            Nacti();
            Uloz("Seznam", "https://www.seznam.cz", "hledani");
            // Uloz updates only when the Odkaz has a nonzero Id, so the single row asserted below
            // depends on Clone keeping the Id.
            Odkaz lOtevreny = Nacti()[0].Clone();

            Odkaz lUlozeny = Uloz("Seznam.cz", "https://seznam.cz", "vyhledavac", lOtevreny);

            Odkaz lRadek = Assert.Single(Nacti());
            Assert.Equal(lUlozeny.Id, lRadek.Id);
            Assert.Equal("Seznam.cz", lRadek.Nazev);
            Assert.Equal("https://seznam.cz", lRadek.Url);
            Assert.Equal("vyhledavac", lRadek.Popis);
            Assert.Equal(lUlozeny.Datum.Ticks, lRadek.Datum.Ticks);
        }

        [Fact]
        public void JePrazdnyJenSeZakladnimiHodnotami()
        {
            Assert.True(new Odkaz().JePrazdny());
            Assert.False(new Odkaz("Seznam", "https://www.seznam.cz", DateTime.Now, "hledani").JePrazdny());
            Odkaz lOdkaz = new Odkaz();
            lOdkaz.Url = "https://www.seznam.cz";
            Assert.False(lOdkaz.JePrazdny());
        }
    }
}
