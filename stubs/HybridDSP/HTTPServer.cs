// Stand-in for the HybridDSP.Net.HTTP server library, which no registry serves: the members that
// RapidWare calls, handing the HTTP work on to .NET's HttpListener.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace HybridDSP.Net.HTTP
{
    /// <summary>
    /// Listens on all interfaces on the port and serves each request on a pool thread with the
    /// handler that the factory creates for it.
    /// </summary>
    public class HTTPServer
    {
        private IHTTPRequestHandlerFactory factory;
        private HttpListener listener;

        public HTTPServer(IHTTPRequestHandlerFactory factory, int port)
        {
            this.factory = factory;
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            try
            {
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(Serve, context);
            }
        }

        private void Serve(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HTTPServerRequest request = new HTTPServerRequest(context.Request);
            HTTPServerResponse response = new HTTPServerResponse(context.Response);
            try
            {
                factory.CreateRequestHandler(request).HandleRequest(request, response);
            }
            catch
            {
                // The client went away or the handler failed: the connection is closed below.
            }
            finally
            {
                try
                {
                    context.Response.Close();
                }
                catch
                {
                }
            }
        }
    }

    public class HTTPServerRequest
    {
        private HttpListenerRequest request;

        public HTTPServerRequest(HttpListenerRequest request)
        {
            this.request = request;
        }

        /// <summary>
        /// Path and query as sent.
        /// </summary>
        public string URI
        {
            get { return request.RawUrl; }
        }

        /// <summary>
        /// The header's value, or "" when it was not sent.
        /// </summary>
        public string Get(string header)
        {
            return request.Headers[header] ?? "";
        }

        public Stream GetRequestStream()
        {
            return request.InputStream;
        }
    }

    public class HTTPServerResponse
    {
        public enum HTTPStatus
        {
            HTTP_OK = 200,
            HTTP_PARTIAL_CONTENT = 206
        }

        private HttpListenerResponse response;

        public HTTPServerResponse(HttpListenerResponse response)
        {
            this.response = response;
        }

        public void Add(string header, string value)
        {
            response.AppendHeader(header, value);
        }

        public string ContentType
        {
            get { return response.ContentType; }
            set { response.ContentType = value; }
        }

        public long ContentLength
        {
            get { return response.ContentLength64; }
            set { response.ContentLength64 = value; }
        }

        public HTTPStatus Status
        {
            get { return (HTTPStatus)response.StatusCode; }
            set { response.StatusCode = (int)value; }
        }

        public bool KeepAlive
        {
            get { return response.KeepAlive; }
            set { response.KeepAlive = value; }
        }

        /// <summary>
        /// Sends the status and headers and returns the stream for the body.
        /// </summary>
        public Stream Send()
        {
            return response.OutputStream;
        }
    }
}
