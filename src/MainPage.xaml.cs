/*
 * Lists every stored link and lets the user add one, open one for editing or delete one. Each
 * action opens its own connection through Prihlaseni and closes it afterwards. Changes show up by
 * navigating to MainPage again, whose load reads the table anew.
 */
using System.Linq;
using System.Collections.Generic;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using SQLite.Net;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Popups;
using Windows.Storage;
using Windows.UI.Xaml.Input;

namespace ProjektBP
{
    public sealed partial class MainPage : Page
    {
        public MainPage()
        {
            this.InitializeComponent();

        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            SQLiteConnection lDB = Prihlaseni.Prihlasit();
            // Creates the Odkaz table when it does not exist yet, so the first run reads an empty
            // list instead of failing.
            lDB.CreateTable<Odkaz>();
            // ToList reads all rows before Dispose, so the list does not depend on the open
            // connection.
            List<Odkaz> lOdkazy = lDB.Table<Odkaz>().ToList();
            lDB.Dispose();
            listOdkazy.ItemsSource = lOdkazy;
        }

        private void btnPridat_Click(object sender, RoutedEventArgs e)
        {
            this.Frame.Navigate(typeof(Detail));
        }

        private void btnVymazat_Click(object sender, RoutedEventArgs e)
        {
            if(listOdkazy.SelectedItem != null)
            {
                SQLiteConnection lDB = Prihlaseni.Prihlasit();
                // Delete finds the row by the selected link's Id primary key.
                lDB.Delete((Odkaz)listOdkazy.SelectedItem);
                lDB.Dispose();
                this.Frame.Navigate(typeof(MainPage));
            }
        }

        private void listOdkazy_DoubleTapped(object sender, DoubleTappedRoutedEventArgs e)
        {
            if (listOdkazy.SelectedItem != null)
            {
                // The clone keeps Id, so saving the edited copy changes this link; Zpět leaves it
                // as it was.
                Odkaz lOdkaz = (listOdkazy.SelectedItem as Odkaz).Clone();
                this.Frame.Navigate(typeof(Detail), lOdkaz);
            }      
        }
    }
}
