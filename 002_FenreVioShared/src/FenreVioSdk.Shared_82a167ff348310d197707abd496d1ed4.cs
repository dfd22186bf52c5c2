/*
 * Static helpers for the HTTP layer: turning HTTP failures into AdException values, building
 * comma-separated header values, percent-encoding strings for URLs and checking phone-number text.
 * They keep no state beyond the readonly strings and the length limit declared here.
 */
using System;
using System.Net;
using System.Text;
using Windows.UI.Core;
using Windows.ApplicationModel;
using FenreVio.Shared;

namespace FenreVio.Shared
{
    static class Utilities
    {
        public static readonly string HttpErrorMessage = "HTTP error status code: ";
        public static readonly string HttpRequestValueDelimiter = ",";
        private static readonly int PhoneNumMaxLen = 24;

        public static AdException MapHttpErrorToException(HttpStatusCode statusCode,
            Exception innerException)
        {
            WebException webException;
            // A status of -1 marks the status as unknown; the method then tries to recover the
            // real status from the HTTP response carried by a WebException.
            if (statusCode == (HttpStatusCode)(-1))
            {
                webException = innerException as WebException;
                if (webException != null)
                {
                    HttpWebResponse response = webException.Response as HttpWebResponse;
                    if (response != null)
                    {
                        statusCode = response.StatusCode;
                    }
                }
            }

            string message = String.Empty;
            // A known non-OK status gives, for example, "HTTP error status code: NotFound (404)";
            // otherwise the inner exception's message is used; otherwise a 200 yields a note that
            // no ad came back; otherwise the message stays empty.
            if ((statusCode != (HttpStatusCode)(-1)) && (statusCode != HttpStatusCode.OK))
            {
                message = HttpErrorMessage + statusCode + " (" + (Int32) statusCode + ")"; 
            }
            else if (innerException != null)
            {
                message = innerException.Message;
            }
            else if (statusCode == HttpStatusCode.OK)
            {
                message = "got http 200--why no ad?";
            }

            // The kind is NetworkConnectionFailure whatever the status.
            return new AdException(AdErrorKind.NetworkConnectionFailure, message, innerException);
        }



        /// <summary>
        /// Puts the delimiter only between items: appending "a" and then "b" to an empty buffer
        /// gives "a,b"; null arguments throw.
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
                buffer.Append(Utilities.HttpRequestValueDelimiter);
            }
            buffer.Append(textToAppend);
        }

        /// <summary>
        /// Letters, digits, '-', '_' and '.' pass unchanged; everything else, including any byte
        /// above 127 cast to char, needs encoding.
        /// </summary>
        public static Boolean UrlEncodingNeeded(char ch)
        {
            // no need to encode these characters (base64 converted to octet string plus '.' and '-')
            if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || ('-' == ch || '_' == ch || '.' == ch))
            {
                return false;
            }

            return true;
        }

        public static String UrlEncode(String str)
        {
            if (str == null)
            {
                return null;
            }
            int len = str.Length;

            String ret = str;

            // Scans first, so a string needing no encoding is returned as the same instance
            // without building a new one.
            bool encodingRequired = false;
            for (int i = 0; i < len; i++)
            {
                if (UrlEncodingNeeded(str[i]))
                {
                    encodingRequired = true;
                    break;
                }
            }

            if (encodingRequired)
            {
                byte[] bytes = null;
                // convert to byte[]
                {
                    // Encodes the UTF-8 bytes, not the chars, so a non-ASCII character becomes
                    // several escapes: "é" gives "%c3%a9" and "a b" gives "a%20b", with lowercase
                    // hex digits.
                    bytes = System.Text.Encoding.UTF8.GetBytes(str); 
                }

                int cBytes = bytes.Length;

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < cBytes; i++)
                {
                    if (Utilities.UrlEncodingNeeded((char)bytes[i]))
                    {
                        sb.Append("%");
                        sb.AppendFormat(System.Globalization.NumberFormatInfo.InvariantInfo, "{0:x2}", bytes[i]);
                    }
                    else
                    {
                        sb.Append((char)bytes[i]);
                    }
                }
                ret = sb.ToString();
            }
            return ret;
        }

        // Phone number should contain only digits, space, dash (-),
        // dot (.), parentheses and leading plus (+).
        public static Boolean IsPhoneNumberValid(string number)
        {
            // Null, empty or longer than 24 characters is invalid.
            if (string.IsNullOrEmpty(number) || number.Length > PhoneNumMaxLen)
            {
                return false;
            }

            Int32 openParenthesesCount = 0;
            for (int i=0; i < number.Length; ++i)
            {
                char c = number[i];
                if (!Char.IsDigit(c) && (c != '-' && c != '.' && c != ' '))
                {
                    // '+' is allowed only at index 0; other characters reach the parenthesis
                    // check, where '(' opens and ')' must close an open one, so "(12)3" passes,
                    // ")(" fails at once and "1+2" fails at the '+'.
                    if ( c != '+' || i != 0 )
                    {
                        if ( c == '(' )
                        {
                            ++openParenthesesCount;
                        }
                        else if ( c == ')' && openParenthesesCount > 0 )
                        {
                            --openParenthesesCount;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            // Unclosed parentheses fail: "(12" returns false.
            return openParenthesesCount == 0;
        }
    }
}
