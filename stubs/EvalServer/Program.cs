// Stand-in for the evaluation registration server (the SOAP service TELSAFEN.Eval.Evaluation
// calls, at the TELSAFEN_Eval_Evaluation setting's default URL). It always refuses: every call
// is answered with a SOAP fault, and no licence is ever issued.
using System;
using System.Net;
using System.Text;

namespace EvalServer
{
    public static class Program
    {
        public const string Prefix = "http://localhost:8731/";

        const string Fault =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Server</faultcode><faultstring>No evaluation license is issued.</faultstring>" +
            "</soap:Fault></soap:Body></soap:Envelope>";

        static void Main()
        {
            HttpListener listener = Start();
            Console.WriteLine("Registration stand-in at " + Prefix + "Evaluation.asmx (refuses every call). Press Enter to stop.");
            Console.ReadLine();
            listener.Stop();
        }

        /// <summary>Starts answering on Prefix; Stop the returned listener to end.</summary>
        public static HttpListener Start()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            listener.BeginGetContext(OnRequest, listener);
            return listener;
        }

        static void OnRequest(IAsyncResult _result)
        {
            HttpListener listener = (HttpListener)_result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(_result);
            }
            catch (Exception)
            {
                return;     // the listener was stopped
            }
            listener.BeginGetContext(OnRequest, listener);

            byte[] body = Encoding.UTF8.GetBytes(Fault);
            context.Response.StatusCode = 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
