using HybridDSP.Net.HTTP;

namespace RapidWare.Classes
{
    /// <summary>
    /// Runs the web UI's HTTP server on the given port, on all interfaces.
    /// </summary>
    public class WebManager
    {
        private RapidWare rapidware;
        private CookieManager cookiemanager;
        private string password;
        private int port;
        private RequestHandlerFactory factory;
        private HTTPServer server;

        public WebManager(RapidWare rapidware, CookieManager cookiemanager, string password, int port)
        {
            this.rapidware = rapidware;
            this.cookiemanager = cookiemanager;
            this.password = password;
            this.port = port;
        }

        public void StartServer()
        {
            factory = new RequestHandlerFactory(rapidware, cookiemanager);
            factory.SecretPhrase = password;
            server = new HTTPServer(factory, port);
            server.Start();
        }

        public void StopServer()
        {
            if (server != null)
            {
                server.Stop();
                server = null;
            }
        }

        public int GetPortNumber()
        {
            return port;
        }

        public string GetSecretCookie()
        {
            return factory.SecretCookie;
        }
    }
}
