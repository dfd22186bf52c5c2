/*
 * Reads the installed package's manifest once to learn the app's runtime type and whether an
 * internet client capability is declared. ValidateRequiredCapabilities loads the manifest on first
 * use and then throws AdException if internetClient or internetClientServer is missing. Two static
 * flags remember that the manifest was read and that validation passed. When no manifest file is
 * found, a warning is written and the manifest counts as loaded with no capabilities, so
 * validation then throws. A failed check is not remembered, so later calls check again and throw
 * again without reading the manifest a second time. Sensors is always true.
 */
using Windows.ApplicationModel;
using System.Xml.Linq;
using System;
using System.Diagnostics;
using Windows.Storage;
using Windows.Storage.Streams;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenreVio.Shared
{
    internal static class ManifestCapabilities
    {
        private const string CapNetworking = "ID_CAP_NETWORKING";
        private const string CapIdentityDevice = "ID_CAP_IDENTITY_DEVICE";
        private const string CapIdentityUser = "ID_CAP_IDENTITY_USER";
        private const string CapLocation = "ID_CAP_LOCATION";
        private const string CapMicrophone = "ID_CAP_MICROPHONE";
        private const string CapMediaLib = "ID_CAP_MEDIALIB";
        private const string CapGamerServices = "ID_CAP_GAMERSERVICES";
        private const string CapPhoneDialer = "ID_CAP_PHONEDIALER";
        private const string CapPushNotification = "ID_CAP_PUSH_NOTIFICATION";
        private const string CapWebBrowserComponent = "ID_CAP_WEBBROWSERCOMPONENT";
        /// <summary>
        /// Only these two capability names set InternetClient, and declaring either one satisfies
        /// the check.
        /// </summary>
        private const string CapInternetClient = "internetClient";
        private const string CapInternetClientServer = "internetClientServer";
        
        private const string RuntimeTypeSilverlight = "Silverlight";

        /// <summary>
        /// Stays null unless the manifest's first Application element has a StartPage or EntryPoint
        /// attribute.
        /// </summary>
        internal static string RuntimeType { get; private set; }
        internal static bool InternetClient { get; private set; }
        internal static bool Sensors
        {
            get { return true; }
            private set { }
        }

        static readonly string ManifestFileName = "AppxManifest.xml";
        /// <summary>
        /// These names use the {namespace}local form, so manifest elements in any other namespace
        /// do not match.
        /// </summary>
        static readonly string ApplicationsTag = "{http://schemas.microsoft.com/appx/2010/manifest}Applications";
        static readonly string ApplicationTag = "{http://schemas.microsoft.com/appx/2010/manifest}Application";
        static readonly string CapabilitiesTag = "{http://schemas.microsoft.com/appx/2010/manifest}Capability";
        static readonly string NameAttribute = "Name";

        static bool ManifestIsLoaded = false;
        static bool CapabilitiesAreValidated = false;

        async private static Task LoadManifest()
        {
            var installFolder = Package.Current.InstalledLocation;

            try
            {
                // Check if a file called "AppxManifest.xml" exists in the current application's installation folder.
                // If so, return the file.
                StorageFile manifestFile = await installFolder.GetFileAsync(ManifestFileName);

                // Return a random access stream for reading the content of the file using the OpenAsync function defined in the StorageFile class. 
                IRandomAccessStream manifestFileStream = await manifestFile.OpenAsync(Windows.Storage.FileAccessMode.Read);
                // Wraps the WinRT stream as a .NET Stream so that XElement.Load can read it.
                var manifestStream = manifestFileStream.AsStreamForRead();

                // Call the static Load() function defined in XDocument to load an XML document from a stream.
                XElement manifestXmlDocument = XElement.Load(manifestStream);

                // Applications must be a direct child of the root, and only its first Application
                // element is examined.
                XElement appsElem = manifestXmlDocument.Element(ApplicationsTag);
                if (appsElem != null)
                {
                    XElement applicationXmlElement = appsElem.Element(ApplicationTag);
                    if (applicationXmlElement != null)
                    {
                        ParseRuntimeType(applicationXmlElement);
                    }
                }

                // Get the list of all the 'Capability' elements, iterate through it, use the Attribute() function defined in XElement in order to get the value of the 'Name' attribute
                // on each element and call another function to parse it.
                foreach (var item in manifestXmlDocument.Descendants(CapabilitiesTag))
                {
                    // The Name attribute is looked up with no namespace, matching the unqualified
                    // attribute on each Capability element.
                    XAttribute attribute = item.Attribute(XName.Get(NameAttribute));

                    if (attribute != null)
                    {
                        SetCapability(attribute.Value);
                    }
                }

                // Dispose the stream.
                manifestFileStream.Dispose();
            }
            catch (FileNotFoundException)
            {
                // Only a missing file is handled here. Any other error propagates before the flag
                // below is set, so the next call tries to load the manifest again.
                Debug.WriteLine("WARNING: Application manifest (AppxManifest.xml) is not found. Cannot validate capabilities.");
            }
            
            ManifestIsLoaded = true;
        }

        private static void ParseRuntimeType(XElement appElem)
        {
            if (appElem != null)
            {
                // When both attributes are present, EntryPoint is checked second, so "XAML" is the
                // value that remains.
                XAttribute wwaAttribute = appElem.Attribute("StartPage");
                if (wwaAttribute != null)
                {
                    RuntimeType = "WWA"; 
                }

                XAttribute xamlAttribute = appElem.Attribute("EntryPoint");
                if (xamlAttribute != null)
                {
                    RuntimeType = "XAML";
                }
            }
        }

        private static void SetCapability(string cap)
        {
            switch (cap)
            {
                case CapInternetClient:
                case CapInternetClientServer:
                    InternetClient = true;
                    break;
                default:
                    break;
            }
        }

        internal async static Task ValidateRequiredCapabilities()
        {
            if (!ManifestIsLoaded)
            {
                await ManifestCapabilities.LoadManifest();
            }

            if (!CapabilitiesAreValidated)
            {
                List<string> missingCapList = new List<string>();

                if (!InternetClient)
                {
                    missingCapList.Add(CapInternetClient);
                }
                
                if (missingCapList.Count > 0)
                {
                    // The message is built from the manifest file name and a comma-separated list
                    // of the missing capabilities.
                    throw new AdException(AdErrorKind.ClientConfiguration, 
                        string.Format(Shared.ExceptionMessages.CapabilitiesMissing, ManifestFileName, string.Join(", ", missingCapList.ToArray())));
                }

                // Set only after a passing check, so later calls skip the check entirely.
                CapabilitiesAreValidated = true;
            }
        }
    }
}
