/*
 * Declares the handler contract: one call receives a server request and the response to fill.
 */
namespace HybridDSP.Net.HTTP
{
    public interface IHTTPRequestHandler
    {
        void HandleRequest(HTTPServerRequest request, HTTPServerResponse response);
        
    }

}
