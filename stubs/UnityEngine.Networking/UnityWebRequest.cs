// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): real HTTP through System.Net.Http to the URL given.
// Send() starts the request on a worker thread and returns an AsyncOperation that is done once the response, or
// the failure to get one, is in. The body sent is the upload handler's bytes; the body received goes to the
// download handler. No proxy is used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    // What the stand-in reads of a multipart form section to write it into the body.
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string fileName { get; }
        string contentType { get; }
    }

    public abstract class UploadHandler
    {
        internal byte[] payload = new byte[0];

        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            payload = data ?? new byte[0];
        }
    }

    public abstract class DownloadHandler
    {
        internal byte[] received = new byte[0];

        // The body received so far (empty until the response is in, and when there was none).
        public byte[] data
        {
            get { return received; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(received); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            this.request = request;
        }

        public override bool isDone
        {
            get { return request.isDone; }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        private readonly string url;
        private readonly string method;
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private UnityWebRequestAsyncOperation operation;
        private volatile bool done;
        private long status;
        private string failure;
        private bool networkFailure;

        private UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public bool isDone
        {
            get { return done; }
        }

        // True when no HTTP response came back (the host could not be reached, the URL was bad, ...).
        public bool isNetworkError
        {
            get { return done && networkFailure; }
        }

        // The failure's message, or the status line for an HTTP status of 400 or more; null otherwise.
        public string error
        {
            get { return done ? failure : null; }
        }

        // The HTTP status code; 0 until a response is in, and when none came.
        public long responseCode
        {
            get { return done ? status : 0; }
        }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest request = new UnityWebRequest(uri, "GET");
            request.downloadHandler = new DownloadHandlerBuffer();
            return request;
        }

        // The fields are sent form-url-encoded.
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in formFields)
            {
                if (body.Length > 0)
                {
                    body.Append('&');
                }
                body.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value ?? string.Empty));
            }
            UnityWebRequest request = new UnityWebRequest(uri, "POST");
            request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body.ToString()));
            request.uploadHandler.contentType = "application/x-www-form-urlencoded";
            request.downloadHandler = new DownloadHandlerBuffer();
            return request;
        }

        // The sections are sent as multipart/form-data.
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            string boundary = Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            foreach (IMultipartFormSection section in multipartFormSections)
            {
                StringBuilder head = new StringBuilder();
                head.Append("--").Append(boundary).Append("\r\n");
                head.Append("Content-Disposition: form-data; name=\"").Append(section.sectionName).Append('"');
                if (section.fileName != null)
                {
                    head.Append("; filename=\"").Append(section.fileName).Append('"');
                }
                head.Append("\r\n");
                if (section.contentType != null)
                {
                    head.Append("Content-Type: ").Append(section.contentType).Append("\r\n");
                }
                head.Append("\r\n");
                Write(body, head.ToString());
                byte[] data = section.sectionData ?? new byte[0];
                body.Write(data, 0, data.Length);
                Write(body, "\r\n");
            }
            Write(body, "--" + boundary + "--\r\n");
            UnityWebRequest request = new UnityWebRequest(uri, "POST");
            request.uploadHandler = new UploadHandlerRaw(body.ToArray());
            request.uploadHandler.contentType = "multipart/form-data; boundary=" + boundary;
            request.downloadHandler = new DownloadHandlerBuffer();
            return request;
        }

        private static void Write(MemoryStream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        // A Content-Type set here is used in place of the upload handler's.
        public void SetRequestHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public AsyncOperation Send()
        {
            if (operation != null)
            {
                return operation;
            }
            operation = new UnityWebRequestAsyncOperation(this);
            HttpRequestMessage message;
            try
            {
                message = BuildMessage();
            }
            catch (Exception e)
            {
                Finish(0, e.Message, true);
                return operation;
            }
            DownloadHandler receiver = downloadHandler;
            Task.Run(() => Run(message, receiver));
            return operation;
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
            string contentType = uploadHandler != null ? uploadHandler.contentType : null;
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    contentType = header.Value;
                }
                else
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.payload);
                if (contentType != null)
                {
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
            }
            return message;
        }

        private async Task Run(HttpRequestMessage message, DownloadHandler receiver)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(message, cancel.Token))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (receiver != null)
                    {
                        receiver.received = body;
                    }
                    long code = (long)response.StatusCode;
                    string statusError = code >= 400 ? "HTTP/" + response.Version + " " + code + " " + response.ReasonPhrase : null;
                    Finish(code, statusError, false);
                }
            }
            catch (Exception e)
            {
                Finish(0, e.Message, true);
            }
            finally
            {
                message.Dispose();
            }
        }

        private void Finish(long code, string message, bool network)
        {
            status = code;
            failure = message;
            networkFailure = network;
            done = true;
        }

        // Abandons a request still under way.
        public void Dispose()
        {
            if (!done)
            {
                cancel.Cancel();
            }
        }
    }
}
