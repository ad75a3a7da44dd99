// Stand-in for the maker's licence server, which is not rebuilt here. It listens at the address
// it is given (the program's Licence_Server setting points at this machine) and answers every
// registration with a refusal, in the JSON that First_Login reads: {"status":0,"error_msg":...}.
// It accepts nothing and hands out no account or key.
using System;
using System.Net;
using System.Text;

namespace Stubs
{
    public class LicenceServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public LicenceServer(string address)
        {
            _listener.Prefixes.Add(address);
            _listener.Start();
            _listener.BeginGetContext(Answer, null);
        }
        private void Answer(IAsyncResult result)
        {
            try
            {
                HttpListenerContext context = _listener.EndGetContext(result);
                _listener.BeginGetContext(Answer, null);
                byte[] body = Encoding.UTF8.GetBytes("{\"status\":0,\"error_msg\":\"Registration refused: this licence server is a stand-in.\",\"account_active\":0}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }
        public void Dispose()
        {
            _listener.Close();
        }
    }
}
