using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace FenreVio.Shared
{
    internal static class Utilities
    {
        /// <summary>
        /// Builds the error reported when an ad request fails. A status of -1 means no HTTP status
        /// was known, so the status is taken from the response inside a WebException when one is
        /// there.
        /// </summary>
        public static AdException MapHttpErrorToException(HttpStatusCode statusCode, Exception innerException)
        {
            if ((HttpStatusCode)(-1) == statusCode)
            {
                if (innerException is WebException)
                {
                    HttpWebResponse httpResponse = ((WebException)innerException).Response as HttpWebResponse;

                    if (httpResponse != null)
                    {
                        statusCode = httpResponse.StatusCode;
                    }
                }
            }

            // The message is chosen in order: a real non-200 status first, then the inner
            // exception's text, then a note that status 200 came back without an ad. If the status
            // stays -1 and there is no inner exception, the message stays empty.
            string ex = string.Empty;

            if (((HttpStatusCode)(-1) != statusCode) &&
                ((HttpStatusCode)200 != statusCode))
            {
                ex = HttpErrorMessage + statusCode + " (" + (int)statusCode + ")";
            }
            else if (null != innerException)
            {
                ex = innerException.Message;
            }
            else if (HttpStatusCode.OK == statusCode)
            {
                ex = "got http 200--why no ad?";
            }

            // Every path reports NetworkConnectionFailure, whatever the status code.
            return new AdException(ErrorCode.NetworkConnectionFailure, ex, innerException);
        }

        public static readonly string HttpErrorMessage = "HTTP error status code: ";

        /// <summary>
        /// Appends one value to a comma-separated list. The comma goes in only when the buffer
        /// already holds text, so "a" then "b" gives "a,b" with no leading comma. An empty value
        /// still adds a comma, so "a" then "" gives "a,".
        /// </summary>
        public static void AppendHttpDelimitedString(StringBuilder buffer, string textToAppend)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (textToAppend == null)
            {
                throw new ArgumentNullException("textToAppend");
            }

            if (buffer.Length != 0)
            {
                buffer.Append(HttpRequestValueDelimiter);
            }

            buffer.Append(textToAppend);
        }

        public static readonly string HttpRequestValueDelimiter = ",";

        /// <summary>
        /// Checks whether a single character needs URL encoding.
        /// </summary>
        /// <param name="ch">character to check.</param>
        /// <returns>true if encoding is required.</returns>
        public static bool UrlEncodingNeeded(char ch)
        {
            // Only ASCII letters, digits, '-', '_' and '.' pass through unencoded. Every other
            // character, including space and '~', is percent-encoded.
            if ((ch >= '0' && ch <= '9') ||
                (ch >= 'A' && ch <= 'Z') ||
                (ch >= 'a' && ch <= 'z') ||
                (('-' == ch) ||
                 ('_' == ch) ||
                 ('.' == ch)))
            {
                // no encoding required
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// UrlEncode a string.
        /// </summary>
        /// <param name="str">String to encode.</param>
        /// <returns>encoded string.</returns>
        public static string UrlEncode(string str)
        {
            if (str == null)
            {
                return null;
            }

            String result = str;
            int len = str.Length;
            bool needEncoding = false;

            // A string that needs no encoding is returned as the same instance, with nothing
            // allocated.
            for (int i = 0; i < len; i++)
            {
                if (UrlEncodingNeeded(str[i]))
                {
                    needEncoding = true;
                    break;
                }
            }

            if (needEncoding)
            {
                byte[] bytes = null;

                // Encoding works on the UTF-8 bytes, so one non-ASCII character becomes several
                // escapes. For example 'é' becomes "%c3%a9".
                bytes = System.Text.Encoding.UTF8.GetBytes(str);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    if (UrlEncodingNeeded((char)bytes[i]))
                    {
                        sb.Append("%");
                        // The hex digits are lowercase, so a space becomes "%20" and '/' becomes
                        // "%2f".
                        sb.AppendFormat(NumberFormatInfo.InvariantInfo, "{0:x2}", bytes[i]);
                    }
                    else
                    {
                        sb.Append((char)bytes[i]);
                    }
                }

                result = sb.ToString();
            }

            return result;
        }

        /// <summary>
        /// A valid number is 1 to 24 characters long. Allowed are digits, '-', '.', space, a '+'
        /// only as the first character, and balanced parentheses. A ')' with no open '(' before it
        /// fails at once.
        /// </summary>
        public static bool IsPhoneNumberValid(string number)
        {
            if (string.IsNullOrEmpty(number) ||
                (number.Length > PhoneNumMaxLen))
            {
                return false;
            }

            int parenCnt = 0;
            for (int i = 0; i < number.Length; i++)
            {
                Char c = number[i];
                if (!Char.IsDigit(c))
                {
                    if (c != '-' &&
                        c != '.' &&
                        c != ' ')
                    {
                        if (c != '+' || i != 0)
                        {
                            if (c == '(')
                            {
                                parenCnt++;
                            }
                            else if (c == ')' && parenCnt > 0)
                            {
                                parenCnt--;
                            }
                            else
                            {
                                // unexpected character
                                return false;
                            }
                        }
                    }
                }
            }

            // check if parens match
            return (parenCnt == 0);
        }

        /// <summary>
        /// Maximum number of digits of phone number.
        /// </summary>
        private static readonly int PhoneNumMaxLen = 24;
    }
}
