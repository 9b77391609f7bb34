/*
 * Declares a factory contract that returns a request handler for a given server request.
 */
namespace HybridDSP.Net.HTTP
{
    public interface IHTTPRequestHandlerFactory
    {
        IHTTPRequestHandler CreateRequestHandler(HTTPServerRequest request);
    }
}
