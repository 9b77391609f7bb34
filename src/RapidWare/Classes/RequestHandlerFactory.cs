/*
 * Creates a new WebHandler for every incoming HTTP request, and all of them share this factory.
 * SecretCookie and SecretPhrase therefore hold the login state for the whole server. The cookie is
 * generated at construction, and the handler generates a new one on every login and logout.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using HybridDSP.Net.HTTP;

namespace RapidWare.Classes
{
    class RequestHandlerFactory : IHTTPRequestHandlerFactory
    {
        RapidWare rapidware;
        CookieManager cookiemanager;
        public String SecretCookie { get; set; }
        public String SecretPhrase { get; set; }
        /// <summary>
        /// Reads 8 random bytes as two ints and clears each sign bit with int.MaxValue. It joins
        /// the two non-negative decimals as text, so 123 and 45 give "12345".
        /// </summary>
        public void GenerateSecretCookie()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[8];
                rng.GetBytes(bytes);
                SecretCookie = "" + (BitConverter.ToInt32(bytes, 0) & int.MaxValue) + "" + (BitConverter.ToInt32(bytes, 4) & int.MaxValue);
            }
        }
        public RequestHandlerFactory(RapidWare rapidware, CookieManager cookiemanager)
        {
            this.rapidware = rapidware;
            this.cookiemanager = cookiemanager;
            GenerateSecretCookie();            
        }

        public IHTTPRequestHandler CreateRequestHandler(HTTPServerRequest request)
        {
            return new WebHandler(rapidware, cookiemanager, this);
        }
    }
}
