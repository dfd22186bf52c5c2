// Stand-in for the FenreVio ad service, which cannot be had here and is not rebuilt. A small HTTP
// server on 127.0.0.1 (the port from its argument) that prints each request's URL and answers the
// client's placement requests with a reply built from the request's own query:
// GET /v3/Delivery/Placement gives an ad, or an "err" reply when the pid (ad unit id) is empty;
// any other path gives 404.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;

namespace AdServer
{
    public static class Program
    {
        private const string PlacementPath = "/v3/Delivery/Placement";

        public static void Main(string[] args)
        {
            string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Console.WriteLine(context.Request.RawUrl);
                Answer(context, prefix);
            }
        }

        private static void Answer(HttpListenerContext context, string prefix)
        {
            HttpListenerResponse response = context.Response;
            if (context.Request.HttpMethod != "GET" || context.Request.Url.AbsolutePath != PlacementPath)
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }

            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string name in context.Request.QueryString.AllKeys)
            {
                if (name != null)
                {
                    query[name] = context.Request.QueryString[name];
                }
            }

            object reply;
            if (string.IsNullOrEmpty(Value(query, "pid")))
            {
                reply = new { adrsp = new { status = "err", message = "The request names no ad unit (pid)." } };
            }
            else
            {
                reply = new
                {
                    adrsp = new
                    {
                        status = "ok",
                        rdr = new[] { new { c = "html5_w8", value = prefix + "renderers/standin.js" } },
                        ad = new { pid = Value(query, "pid"), w = Value(query, "w"), h = Value(query, "h"), kwh = Value(query, "kwh") },
                        prm = query
                    }
                };
            }

            byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
            response.ContentType = "application/json";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private static string Value(Dictionary<string, string> query, string name)
        {
            string value;
            return query.TryGetValue(name, out value) ? value : string.Empty;
        }
    }
}
