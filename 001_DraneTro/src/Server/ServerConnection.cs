using System;
using DraneTro.Async;
using DraneTro.Security.Crypt;
using DraneTro.Serialization.Json;
using DraneTro.Unity;

namespace DraneTro.Server
{
    /// <summary>
    /// Calls the game server through WebApi: a request is GET &lt;apiUrl&gt;&lt;method&gt;?request=&lt;r&gt;,
    /// where r is the request's JSON text, XorCrypt-encrypted with cryptKey, in URL-escaped
    /// base64; the answer body is a JSON object encoded the same way. While a session is held it
    /// is sent as the request field "session". An answer carrying "session" and "userId" (a
    /// sign-in) starts a session; an answer carrying "error" fails the call with ServerError, or
    /// with NotAuthenticated (dropping the session) when the error is "not_authenticated".
    /// </summary>
    public class ServerConnection
    {
        private readonly string m_apiUrl;
        private readonly ICrypt m_crypt;
        private string m_session;

        public ServerConnection(string apiUrl, string cryptKey)
        {
            m_apiUrl = apiUrl;
            m_crypt = new XorCrypt(cryptKey);
        }

        public bool isAuthenticated
        {
            get { return m_session != null; }
        }

        /// <summary>
        /// Null while not signed in.
        /// </summary>
        public int? userId { get; private set; }

        /// <summary>
        /// Forgets the session; the next calls go out signed out.
        /// </summary>
        public void Reset()
        {
            m_session = null;
            userId = null;
        }

        /// <summary>
        /// Fails with ServerConnectionException: NetworkError or HttpError from the transport,
        /// InvalidResponse for a body that does not decode to a JSON object, ServerError or
        /// NotAuthenticated from the server. The given request is not changed.
        /// </summary>
        public Future<JSONObject> Send(string method, JSONObject request)
        {
            return Future.Run(() =>
            {
                var body = request == null ? JSONObject.CreateObject() : request.Copy();
                if (m_session != null)
                    body.SetField("session", m_session);

                var url = m_apiUrl + method + "?request=" + Uri.EscapeDataString(Convert.ToBase64String(m_crypt.Encrypt(body.Stringify())));

                return WebApi.GetString(url)
                    .Catch((Func<WebException, string>)(ex => { throw ToConnectionException(ex); }))
                    .Then(text => ReadResponse(text));
            });
        }

        private JSONObject ReadResponse(string text)
        {
            JSONObject response;
            try
            {
                response = JSONObject.Parse(m_crypt.Decrypt(Convert.FromBase64String(text)));
            }
            catch (Exception ex)
            {
                throw new ServerConnectionException(ServerConnectionError.InvalidResponse, ex.Message);
            }

            if (response.type != JSONObject.Type.OBJECT)
                throw new ServerConnectionException(ServerConnectionError.InvalidResponse, "not a JSON object");

            if (response.HasField("error"))
            {
                string error = response["error"];
                if (error == "not_authenticated")
                {
                    Reset();
                    throw new ServerConnectionException(ServerConnectionError.NotAuthenticated, error);
                }
                throw new ServerConnectionException(ServerConnectionError.ServerError, error);
            }

            if (response.HasField("session"))
            {
                m_session = response["session"];
                userId = response["userId"];
            }

            return response;
        }

        private static ServerConnectionException ToConnectionException(WebException ex)
        {
            var error = ex is HttpWebException ? ServerConnectionError.HttpError : ServerConnectionError.NetworkError;
            return new ServerConnectionException(error, ex.Message);
        }
    }
}
