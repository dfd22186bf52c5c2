// Stand-in for the Windows Runtime application model (Windows.ApplicationModel): the package is the
// running app's own folder, and resources are read from the .resw files beside the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Windows.Storage;

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        private static readonly Package current = new Package();

        private readonly StorageFolder installedLocation = new StorageFolder(AppContext.BaseDirectory);

        public static Package Current
        {
            get { return current; }
        }

        public StorageFolder InstalledLocation
        {
            get { return this.installedLocation; }
        }
    }
}

namespace Windows.ApplicationModel.Resources
{
    public sealed class ResourceLoader
    {
        private readonly Dictionary<string, string> strings;

        /// <summary>
        /// Reads the resource file NAME.resw beside the app, such as FenreVio/ExceptionMessages.resw.
        /// </summary>
        public ResourceLoader(string name)
        {
            XElement root = XElement.Load(Path.Combine(AppContext.BaseDirectory, name + ".resw"));
            this.strings = root.Elements("data").ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));
        }

        /// <summary>
        /// Throws KeyNotFoundException for a name the file does not hold.
        /// </summary>
        public string GetString(string resource)
        {
            return this.strings[resource];
        }
    }
}

namespace Windows.ApplicationModel.Store
{
    /// <summary>
    /// The store is not rebuilt: this app did not come from the store, so it has no store id.
    /// </summary>
    public static class CurrentApp
    {
        public static Guid AppId
        {
            get { return Guid.Empty; }
        }
    }
}
