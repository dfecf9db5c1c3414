/*
 * Pairs a FileSystemWatcher with a filter string in a plain holder, and sends tracking requests
 * for certain offer-screen events. StartAppTracking picks a base URL by OfferSlot, logs the event,
 * and hands any non-empty URL to FirePixelInWeb. FirePixelInWeb appends the query string of the
 * publisher URL and requests the result on a thread-pool thread. Failures are logged and swallowed
 * at each of the three levels, so callers never see an exception.
 */
using System;
using System.IO;
using System.Threading;

/// <summary>
/// Only stores the two references; it does not configure, start or dispose the watcher.
/// </summary>
public sealed class FileWatcherHolder
{
    private FileSystemWatcher _watcher;
    private String _filter;

    public FileSystemWatcher GetWatcher()
    {
        return _watcher;
    }

    public void SetWatcher(FileSystemWatcher value)
    {
        _watcher = value;
    }

    public String GetFilter()
    {
        return _filter;
    }

    public void SetFilter(String value)
    {
        _filter = value;
    }
}

public sealed class AppTrackingUtils
{
    internal void StartAppTracking(OfferSlot eventName)
    {
        try
        {
            String trackingUrl = "";
            // Left true for the two URLs whose query is a single percent-encoded q= parameter, so
            // the appended publisher query must be encoded to stay inside it. The other two URLs
            // take plain &-separated parameters and set it to false.
            Boolean encodeQuery = true;
            switch (eventName)
            {
                case OfferSlot.SliderFreeClean:
                    // this is to track the Start Button - clean everything completely free click
                    trackingUrl = "http://events.tracker.example/tracker.svc/trackOffersView/?q=pxl%3DWGF5325_WGF5207_WGF2680%26x-count%3D1%26";
                    break;
                case OfferSlot.SliderUpgradeNow:
                    encodeQuery = false;
                    trackingUrl = "https://www.offers.example/inw/mtrack/?metd=trackWebOffersView&x-fetch=1&x-count=1&pxl=WGU5326_WGU5208_WGU2681&";

                    break;
                case OfferSlot.SliderAfterCleanUpgradeNow:
                    encodeQuery = false;
                    trackingUrl = "https://www.offers.example/inw/mtrack/?metd=trackWebOffersAccepted&x-fetch=1&x-count=1&pxl=WGA5327_WGA5209_WGA2682&";

                    break;
                case OfferSlot.TrialCleanedUpgradeNow:
                    trackingUrl = "http://events.tracker.example/tracker.svc/trackOffersAccepted/?q=pxl%3DWGT5328_WGT5210_WGT2683%26x-count%3D1%26";

                    break;
                // Any other slot leaves the URL empty, so the event is logged but no request is
                // made.
                default:
                    break;

            }

            AppContext.Log.WriteEvent("StartAppButtonTracking: {0}", eventName.ToString());
            if (!String.IsNullOrEmpty(trackingUrl))
            {

                FirePixelInWeb(trackingUrl, encodeQuery);
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.WriteEvent("cAppTrackingUtils|StartAppTracking|", ex);
        }
    }

    private void FirePixelInWeb(String baseUrl, bool encodeQuery)
    {
        try
        {
            Uri uri = new Uri(AppContext.GetUrlParamsPublisher(AppContext.GetSiteUrl(), false, 0, "none", "", true, ""));
            // Substring(1) drops the leading '?'; an empty query makes it throw, and the outer
            // catch logs that. The replace renames a pxl parameter to offerpxl, so it does not
            // clash with the pxl already in the base URL. A pxl at the very start of the query has
            // no leading & and keeps its name.
            String publisherQuery = uri.Query.Substring(1).Replace("&pxl=", "&offerpxl=");
            if (encodeQuery)
                publisherQuery = System.Web.HttpUtility.UrlEncode(publisherQuery);
            String fullUrl = baseUrl + publisherQuery;

            // The request runs on a pool thread so the caller does not wait on the network. The
            // inner catch is needed because an unhandled exception on a pool thread ends the
            // process.
            ThreadPool.QueueUserWorkItem(new WaitCallback(x =>
            {
                try
                {
                    AppContext.Log.WriteEvent("GetHtmlCodeFromWebPage| Start " + fullUrl);
                    // The returned page is discarded; only the request itself matters.
                    AppContext.GetHtmlCodeFromWebPage(fullUrl, false);
                    AppContext.Log.WriteEvent("GetHtmlCodeFromWebPage| End");

                }
                catch (Exception ex)
                {
                    AppContext.Log.WriteEvent("cAppTrackingUtils|FirePixelInWeb|ThreadStart", ex);
                }
            }));
        }
        catch (System.Exception ex)
        {
            AppContext.Log.WriteEvent("cAppTrackingUtils|FirePixelInWeb|", ex);
        }
    }
}
