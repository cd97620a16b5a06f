// Stand-in for the UWP host's Windows.Storage.ApplicationData, which does not exist off Windows:
// Current.LocalFolder.Path is a real folder for the app's data on this machine, made when missing.
// It is compiled into the tests alone; the UWP app gets the real one from Windows.
using System;
using System.IO;

namespace Windows.Storage
{
    public sealed class ApplicationData
    {
        public static ApplicationData Current { get; } = new ApplicationData();

        public StorageFolder LocalFolder { get; } = new StorageFolder(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ProjektBP", "LocalState"));
    }

    public sealed class StorageFolder
    {
        public string Path { get; }

        public StorageFolder(string aCesta)
        {
            Directory.CreateDirectory(aCesta);
            Path = aCesta;
        }
    }
}
