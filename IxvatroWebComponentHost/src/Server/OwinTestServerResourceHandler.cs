/*
 * Answers one CEF resource request by replaying it against the in-process OWIN TestServer's
 * HttpClient, then copying the status, media type and body stream back into this ResourceHandler.
 * ProcessRequestAsync only starts the work, and ProcessAsync finishes it by calling
 * callback.Continue whether or not the request succeeded. GET requests are forwarded for http and
 * https, POST bodies are rebuilt from CEF's post-data elements, and other methods are answered
 * with the default fields. A new instance serves each request, so no two requests share response
 * fields.
 */
namespace Ixvatro.WebComponentHost.Server
{
    using System;
    using System.IO;
    using System.Net.Http;
    using global::CefSharp;
    using Microsoft.Owin.Testing;

    /// <summary>
    /// Owin Application TestServer resource handler.
    /// </summary>
    public class OwinTestServerResourceHandler : ResourceHandler
    {
        private readonly TestServer _testServer;

        /// <summary>
        /// Starts as text/html with no stream; ProcessAsync overwrites both once a response
        /// arrives.
        /// </summary>
        public OwinTestServerResourceHandler(TestServer testServer) : base("text/html", null, false)
        {
            _testServer = testServer;
        }

        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            // ProcessAsync returns at its first await, and ContinueAsync tells CEF to wait until
            // callback.Continue is called.
            this.ProcessAsync(request, callback);
            return CefReturnValue.ContinueAsync;
        }

        /// <summary>
        /// Content-Type is skipped because request headers reject it; the POST branch with several
        /// elements sets it on the content instead. The method returns the same message so that
        /// calls can be nested.
        /// </summary>
        private HttpRequestMessage CopyHeaders(IRequest request, HttpRequestMessage message)
        {
            foreach (var key in request.Headers.AllKeys)
            {
                if (!string.Equals(key, "content-type", StringComparison.OrdinalIgnoreCase))
                {
                    message.Headers.TryAddWithoutValidation(key, request.Headers[key]);
                }
            }
            return message;
        }

        /// <summary>
        /// The catch-all below keeps every failure inside this method, since an async void method
        /// has no task for a caller to observe.
        /// </summary>
        private async void ProcessAsync(IRequest request, ICallback callback)
        {
            // callback is disposed after the finally block has called Continue.
            using (callback)
            {
                try
                {
                    var uri = new Uri(request.Url);
                    HttpResponseMessage response = null;

                    if (request.Method == "GET")
                    {
                        // A ws or wss GET matches neither scheme and leaves the response fields at
                        // their defaults.
                        if (uri.Scheme == "http" || uri.Scheme == "https")
                        {
                            var httpClient = this._testServer.HttpClient;
                            response = await httpClient.SendAsync(this.CopyHeaders(request, new HttpRequestMessage(HttpMethod.Get, uri)));
                            this.StatusCode = (int)response.StatusCode;
                            this.StatusText = response.StatusCode.ToString();
                            // A response without a Content-Type gets an empty mime type.
                            this.MimeType = response.Content.Headers.ContentType == null
                                ? string.Empty
                                : response.Content.Headers.ContentType.MediaType;

                            this.Stream = await response.Content.ReadAsStreamAsync();
                        }
                    }
                    else if (request.Method == "POST")
                    {
                        var hasContent = false;
                        try
                        {
                            // A null PostData throws here and is treated as no body.
                            if (request.PostData.Elements?.Count > 0)
                            {
                                hasContent = true;
                            }
                        }
                        catch
                        {
                        }

                        var httpClient = this._testServer.HttpClient;
                        if (hasContent)
                        {
                            var elements = request.PostData.Elements;
                            if (elements.Count == 1)
                            {
                                // The bytes of a single element are decoded as UTF-8 and sent as
                                // application/json, whatever Content-Type the page used. The
                                // ByteArrayContent is replaced at once.
                                var content = new ByteArrayContent(elements[0].Bytes);
                                //Temporarily only sending strings (CT headers need to be stored in CEF
                                content = new StringContent(System.Text.Encoding.UTF8.GetString(elements[0].Bytes),
                                    System.Text.Encoding.UTF8, "application/json");

                                response = await httpClient.SendAsync(this.CopyHeaders(request, new HttpRequestMessage(HttpMethod.Post, uri) { Content = content }));
                            }
                            else if (elements.Count > 1)
                            {
                                // Several elements are joined in order, with file elements read
                                // from disk. For example, byte elements of 10 and 20 bytes give a
                                // 30-byte body, sent with the page's Content-Type such as a
                                // multipart boundary.
                                var body = new MemoryStream();
                                foreach (var element in elements)
                                {
                                    var bytes = element.Type == PostDataElementType.File ? File.ReadAllBytes(element.File) : element.Bytes;
                                    body.Write(bytes, 0, bytes.Length);
                                }
                                HttpContent content = new ByteArrayContent(body.ToArray());
                                if (request.Headers["Content-Type"] != null)
                                {
                                    content.Headers.TryAddWithoutValidation("Content-Type", request.Headers["Content-Type"]);
                                }

                                response = await httpClient.SendAsync(this.CopyHeaders(request, new HttpRequestMessage(HttpMethod.Post, uri) { Content = content }));
                            }
                        }
                        else
                        {
                            // A POST without post data is sent with an empty body.
                            response = await httpClient.SendAsync(this.CopyHeaders(request, new HttpRequestMessage(HttpMethod.Post, uri)));
                        }
                    }

                    // Copies status, mime type and body for both methods; for GET this repeats the
                    // assignments above.
                    if (response != null)
                    {
                        this.StatusCode = (int)response.StatusCode;
                        this.StatusText = response.StatusCode.ToString();
                        this.MimeType = response.Content.Headers.ContentType == null
                            ? string.Empty
                            : response.Content.Headers.ContentType.MediaType;

                        this.Stream = await response.Content.ReadAsStreamAsync();
                    }
                }
                catch (Exception)
                {
                    // Any exception ends as a 500 with no body.
                    this.StatusCode = 500;
                    this.StatusText = "InternalServerError";
                }
                finally
                {
                    // Runs on both success and failure, so CEF is never left waiting.
                    callback.Continue();
                }
            }
        }
    }
}
