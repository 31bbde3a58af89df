using System;
using System.Net;

/// <summary>
/// WebClient that keeps the address the last response came from, so redirects can be detected.
/// </summary>
internal sealed class PageDownloader : WebClient
{
    private Uri responseUri;

    public Uri GetResponseUri()
    {
        return responseUri;
    }

    protected override WebResponse GetWebResponse(WebRequest request)
    {
        WebResponse response = base.GetWebResponse(request);
        responseUri = response.ResponseUri;
        return response;
    }
}
