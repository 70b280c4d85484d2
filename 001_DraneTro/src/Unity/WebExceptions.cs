/*
 * Exceptions for failed web requests: a base type that carries the URL, a network-failure subtype,
 * and an HTTP subtype that also keeps the response code.
 */
using System;

namespace DraneTro.Unity {
    public class WebException : Exception {

        public string Url { get; private set; }

        public WebException(string message, string url) : base(message) {
            Url = url;
        }
    }

    public class NetworkWebException : WebException {

        public NetworkWebException(string message, string url) : base(message, url) {
        }
    }

    public class HttpWebException : WebException {

        public long ResponseCode { get; private set; }

        /// <summary>
        /// For example, code 404 gives the message "HttpError: responseCode = 404".
        /// </summary>
        public HttpWebException(long responseCode, string url) : base("HttpError: responseCode = " + responseCode, url) {
            ResponseCode = responseCode;
        }
    }
}
