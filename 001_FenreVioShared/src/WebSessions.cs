namespace FenreVio.Shared
{
    /// <summary>
    /// Called with the finished request, whose Response then holds the result.
    /// </summary>
    internal delegate void WebRequestCompleteCallback(IWebRequestWrapper request);

    internal interface IWebRequestWrapper
    {
        void SendAsyncRequest(WebRequestCompleteCallback webRequestCallback);

        void Cancel();

        HttpResponseData Response { get; }
    }
}
