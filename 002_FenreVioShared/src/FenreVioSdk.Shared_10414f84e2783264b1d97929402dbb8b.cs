namespace FenreVio.Shared
{
    /// <summary>
    /// Represents a method to be called when a new ad is available or if there is an error.
    /// </summary>
    /// <value>adPlacement is the AdPlacement object.
    /// <para>exception is the AdException object.</para>
    /// </value>
    internal delegate void NewAdSubscriber(AdPlacement adPlacement, AdException exception);

    /// <summary>
    /// Represents a method to be called when a web request has completed.
    /// </summary>
    internal delegate void WebRequestCompleteCallback(IWebRequestWrapper request);

    /// <summary>
    /// interface defining the contract for making http requests and receiving responses</summary>
    internal interface IWebRequestWrapper
    {
		HttpResponseData Response {
			get;
		}
		void Cancel();
		/// <summary>
		/// The callback receives the same wrapper, whose Response then holds the result.
		/// </summary>
		void SendAsyncRequest(WebRequestCompleteCallback webRequestCallback);
	}
}
