using System;
using System.Net;

/// <summary>
/// Reads the text behind a URL (http, https or file); the program's one page fetcher.
/// </summary>
public sealed class ConfigReader
{
    /// <summary>
    /// True with the text when the URL could be read; false (and "") otherwise.
    /// </summary>
    public bool GetFileContent(string url, out string content)
    {
        content = "";
        try
        {
            using (WebClient client = new WebClient())
            {
                content = client.DownloadString(url);
            }
            return true;
        }
        catch (Exception ex)
        {
            AppContext.Log.WriteEvent("ConfigReader|GetFileContent|" + url, ex);
            return false;
        }
    }
}
