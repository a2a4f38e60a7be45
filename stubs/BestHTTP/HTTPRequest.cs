// Stand-in for BestHTTP (HTTPRequest, HTTPResponse), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Cookies;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }

        internal HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }
    }

    // The exchange runs on HttpClient off the main thread; the result is handed over (and the callback called)
    // by HTTPUpdateDelegator on the frame after Send.
    public class HTTPRequest
    {
        static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler { UseCookies = false }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        Task<HTTPResponse> task;

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public List<Cookie> Cookies { get; set; }
        public HTTPRequestStates State { get; internal set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }
        internal int SentFrame { get; private set; }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Cookies = new List<Cookie>();
            State = HTTPRequestStates.Initial;
        }

        // Form field, sent url-encoded in the body of a POST.
        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public HTTPRequest Send()
        {
            var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri);
            if (MethodType == HTTPMethods.Post) message.Content = new FormUrlEncodedContent(fields);
            if (Cookies != null && Cookies.Count > 0)
            {
                var header = new StringBuilder();
                foreach (Cookie c in Cookies)
                {
                    if (header.Length > 0) header.Append("; ");
                    header.Append(c.Name).Append('=').Append(c.Value);
                }
                message.Headers.TryAddWithoutValidation("Cookie", header.ToString());
            }
            CancellationToken token = cancel.Token;
            task = Task.Run(async () =>
            {
                using (message)
                using (HttpResponseMessage reply = await Client.SendAsync(message, token).ConfigureAwait(false))
                {
                    byte[] data = await reply.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    return new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, data);
                }
            });
            State = HTTPRequestStates.Processing;
            SentFrame = HTTPUpdateDelegator.Track(this);
            return this;
        }

        // Waits at most `timeout` for the exchange, then records its outcome. Main thread only.
        internal void Complete(TimeSpan timeout)
        {
            bool done;
            try { done = task.Wait(timeout); }
            catch (AggregateException) { done = true; }
            if (!done)
            {
                cancel.Cancel();
                State = HTTPRequestStates.TimedOut;
                Exception = new TimeoutException("Request to " + Uri + " timed out");
                return;
            }
            if (task.IsCompletedSuccessfully)
            {
                Response = task.Result;
                State = HTTPRequestStates.Finished;
            }
            else
            {
                Exception = task.Exception == null ? new OperationCanceledException() : task.Exception.GetBaseException();
                State = HTTPRequestStates.Error;
            }
        }
    }
}
