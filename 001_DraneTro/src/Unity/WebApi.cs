/*
 * Fetches a URL's body as text and returns a future that is completed from the request's
 * completion callback.
 */
using DraneTro.Async;
using UnityEngine.Networking;

namespace DraneTro.Unity {
    public static class WebApi {

        public static Future<string> GetString(string url) {
            return Future.Run(() => {
                var completer = new Completer<string>();

                var request = UnityWebRequest.Get(url);
                request.SendWebRequest().completed += op => {
                    // A network failure becomes NetworkWebException and an HTTP error code becomes
                    // HttpWebException carrying the status; otherwise the future gets the
                    // downloaded text.
                    if(request.isNetworkError) {
                        completer.CompleteException(new NetworkWebException(request.error, url));
                    } else if(request.isHttpError) {
                        completer.CompleteException(new HttpWebException(request.responseCode, url));
                    } else {
                        completer.Complete(request.downloadHandler.text);
                    }

                    // The request is disposed only after its text or error has been read.
                    request.Dispose();
                };

                return completer.future;
            });
        }
    }
}
