// Stands in for the licensing web service that JalleNix's Login dialog calls (JalleNix.TW_licensing2,
// SOAP 1.1 document/literal: Login, Register, ForgotPIN). It listens on loopback only and refuses every
// call: Login answers Error with no key, Register Error, ForgotPIN Error.
// Usage: mono LicensingServer.exe [port]   (default 8731, the port JalleNix's setting names)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace LicensingServer
{
    static class Program
    {
        const string ServiceNamespace = "http://licensing2.alpha.example/";
        const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Console.WriteLine("Licensing stand-in listening on http://127.0.0.1:{0}/", port);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to answer: {0}", e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// Reads the SOAP request and answers its operation with TW_Result Error.
        /// </summary>
        static void Answer(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);

            XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
            names.AddNamespace("soap", SoapNamespace);
            XmlNode call = request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
            string operation = call == null ? "" : call.LocalName;

            if (operation != "Login" && operation != "Register" && operation != "ForgotPIN")
            {
                Console.WriteLine("Unknown operation '{0}'", operation);
                context.Response.StatusCode = 400;
                return;
            }

            XmlNode email = call.SelectSingleNode("*/*[local-name()='Email']");
            Console.WriteLine("{0} {1}: refused", operation, email == null ? "" : email.InnerText);

            string body = string.Format(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"{0}\"><soap:Body>"
                + "<{1}Response xmlns=\"{2}\"><{1}Result><result>Error</result></{1}Result></{1}Response>"
                + "</soap:Body></soap:Envelope>",
                SoapNamespace, operation, ServiceNamespace);

            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
