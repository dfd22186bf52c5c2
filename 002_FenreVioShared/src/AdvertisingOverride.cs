/*
 * Reads optional name=value settings from a file in the app's local folder when the object is
 * constructed. Callers get a value through a callback, and only when that name was present in the
 * file. A missing or unreadable file leaves the settings empty, so no callback ever fires.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Windows.Storage;

namespace FenreVio.Shared
{
    internal class AdvertisingOverride
    {
        const string FILE_NAME = "AdvertisingOverride.ini";

        const string TOKEN_PARAM = "param";
        const string TOKEN_VALUE = "value";

        const string PATTERN_PARAM = @"(?<" + TOKEN_PARAM + @">[\w\-_]+)";
        const string PATTERN_VALUE = @"(?<" + TOKEN_VALUE + @">.+?)";

        /// <summary>
        /// Matches a whole line of the form name = value, with surrounding spaces dropped. For
        /// example "  AdServerUrl = abc  " gives name "AdServerUrl" and value "abc". Names may hold
        /// letters, digits, underscores and hyphens. Lines with no "=" or with an empty value do
        /// not match and are ignored.
        /// </summary>
        const string PATTERN_PARAM_VALUE_LINE = "^\\s*" + PATTERN_PARAM + "\\s*=\\s*" + PATTERN_VALUE + "\\s*$";

        const RegexOptions regexOptions = RegexOptions.CultureInvariant | RegexOptions.Singleline;

        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        readonly Regex regexSingleParam = new Regex(PATTERN_PARAM_VALUE_LINE, regexOptions);

        public AdvertisingOverride()
        {
            LoadFromFile();
        }

        public void LookupServerUrl(Action<string> action)
        {
            LookupParam("AdServerUrl", action);
        }

        /// <summary>
        /// Always returns null; a found value reaches the caller only through the action, and only
        /// when the name matches exactly with its case.
        /// </summary>
        private string LookupParam(string param, Action<string> action)
        {
            string result;

            if (parameters.TryGetValue(param, out result))
            {
                action(result);
            }

            return null;
        }

        /// <summary>
        /// Reads the override file from the app's local folder, one name=value pair a line; a
        /// missing file means no overrides.
        /// </summary>
        private void LoadFromFile()
        {
            string text;
            try
            {
                // The asynchronous read is waited on here, so the constructor returns with every
                // parameter already loaded.
                text = StorageUtils.ReadText(ApplicationData.Current.LocalFolder, FILE_NAME).GetAwaiter().GetResult();
            }
            catch (StorageException)
            {
                return;
            }

            // Splitting a CRLF file on both characters leaves empty strings between them, but
            // these fail the pattern and are skipped.
            foreach (string line in text.Split('\r', '\n'))
            {
                ParseLine(line);
            }
        }

        private void ParseLine(string line)
        {
            var match = regexSingleParam.Match(line);

            if (match.Success)
            {
                var param = match.Groups[TOKEN_PARAM].Value;
                var value = match.Groups[TOKEN_VALUE].Value;

                // A name that appears twice in the file makes Add throw ArgumentException, which
                // passes out of the constructor.
                parameters.Add(param, value);
            }
        }
    }
}
