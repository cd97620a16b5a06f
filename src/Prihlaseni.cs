/*
 * Opens a new connection to db.sqlite in the app's local folder on every call, and the caller must
 * dispose it.
 */
using Windows.Storage;

using SQLite.Net;
using SQLite.Net.Platform.WinRT;


namespace ProjektBP
{
    class Prihlaseni
    {
        public static SQLiteConnection Prihlasit()
        {
            string lCesta = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, "db.sqlite");
            var lDB = new SQLiteConnection(new SQLitePlatformWinRT(), lCesta, storeDateTimeAsTicks: true);
            return lDB;
        }
    }
}
