/*
 * Edits one link. The navigation parameter is either a copy of a stored link or null, and null
 * yields a blank new link. The boxes are filled on load unless the link is blank. Saving copies
 * the boxes back into the link, writes it to the database and returns to the list.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using SQLite.Net;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace ProjektBP
{
    public sealed partial class Detail : Page
    {

        private Odkaz lOdkaz;
        public Detail()
        {
            this.InitializeComponent();
            // The boxes start empty, so a new link shows blank fields because Detail_Loaded leaves
            // them untouched.
            Cistit();
        }

        public void Cistit()
        {
            boxDatum.Text = "";
            boxNazev.Text = "";
            boxPopis.Text = "";
            boxUrl.Text = "";
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.Parameter != null)
            {
                lOdkaz = (Odkaz)e.Parameter;
            }
            else
            {
                // A new Odkaz holds the "base" values that JePrazdny treats as blank, and Id 0,
                // which makes btnUlozit_Click insert it.
                lOdkaz = new Odkaz();
            }
        }

        private void Detail_Loaded(object sender, RoutedEventArgs e)
        {
            if (!lOdkaz.JePrazdny())
            {
                boxDatum.Text = lOdkaz.Datum.ToString();
                boxNazev.Text = lOdkaz.Nazev;
                boxPopis.Text = lOdkaz.Popis;
                boxUrl.Text = lOdkaz.Url;
            }
        }
        private void NactiDoOdkazu()
        {
            lOdkaz.Nazev = boxNazev.Text;
            lOdkaz.Url = boxUrl.Text;
            lOdkaz.Popis = boxPopis.Text;
            // The date is always replaced by the save time, so text typed into the Datum box is
            // never read back.
            lOdkaz.Datum = DateTime.Now;
        }
        private void btnZpet_Click(object sender, RoutedEventArgs e)
        {
            this.Frame.Navigate(typeof(MainPage));
        }

        private void btnUlozit_Click(object sender, RoutedEventArgs e)
        {
            NactiDoOdkazu();
            SQLiteConnection lDB = Prihlaseni.Prihlasit();
            // A new link (Id 0, from Přidat) is inserted; an opened one keeps its Id and is updated.
            if (lOdkaz.Id == 0)
            {
                lDB.Insert(lOdkaz);
            }
            else
            {
                lDB.Update(lOdkaz);
            }
            // The connection is closed before leaving because each Prihlasit call opens a new one.
            lDB.Dispose();
            this.Frame.Navigate(typeof(MainPage));
            
        }
    }
}
