// Stand-in for the Unity engine's WWW and WWWForm: a GET, or a POST of the form's fields, sent over
// HttpClient (the process proxy setting applies; https answers must chain to TrustedRoot when the host
// sets one, as a device with that root installed, else to the system's roots); a coroutine that yields
// it waits until the answer is in, which the first check awaits (a local server answers well within a frame),
// so the reply is in by the next frame however fast the host runs frames.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Fields to POST, sent form-url-encoded.</summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>One web request, running in the background from the moment it is made.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>The root certificate that https answers must chain to; null for the system's roots.</summary>
        public static X509Certificate2 TrustedRoot;

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task task;
        byte[] data;
        string failure;
        Texture2D image;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            task = Task.Run(() => Fetch(url, form));
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                SocketsHttpHandler handler = new SocketsHttpHandler();
                if (TrustedRoot != null)
                {
                    handler.SslOptions.CertificateChainPolicy = new X509ChainPolicy { TrustMode = X509ChainTrustMode.CustomRootTrust };
                    handler.SslOptions.CertificateChainPolicy.CustomTrustStore.Add(TrustedRoot);
                }
                using (HttpClient client = new HttpClient(handler))
                using (HttpResponseMessage response = form == null
                    ? await client.GetAsync(url, cancel.Token)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields), cancel.Token))
                {
                    data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public override bool keepWaiting => !task.Wait(10000);
        public bool isDone => task.IsCompleted;

        /// <summary>Null on success; otherwise the reason, with the status code when the server answered.</summary>
        public string error => isDone ? failure : null;
        public byte[] bytes => isDone ? data : null;
        public string text => isDone && data != null ? Encoding.UTF8.GetString(data) : "";

        /// <summary>The answer as a texture (read once).</summary>
        public Texture2D texture
        {
            get
            {
                if (image == null)
                {
                    image = new Texture2D(2, 2);
                    image.LoadImage(bytes);
                }
                return image;
            }
        }

        public void Dispose() => cancel.Cancel();
    }
}
