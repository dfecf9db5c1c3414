/*
 * Resolves the country code and matching phone number, then downloads per-IP campaign parameters
 * and stores them in both the registry and configuration through AppContext.
 * SetCountryCodeAndPhoneFromWeb runs as the first step of DownloadAllRuntimeParams. The IP lookup
 * result becomes a file name on the parameter server. That file is saved to a debug path, reread
 * as sections by ParamSectionReader and merged into one dictionary. On every exit path the finally
 * block records the IP, a timestamp and a completion flag, and writes default tracking values when
 * no parameter file was fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

public sealed class RuntimeParamsLoader
{
    /// <summary>
    /// One reader serves every web fetch here. GetFileContent reports success as its return value
    /// and gives the text through its out argument.
    /// </summary>
    private ConfigReader _configReader = new ConfigReader();

    public void SetCountryCodeAndPhoneFromWeb()
    {
        try
        {
            // "cd" caches the country code. Any stored non-empty value, including the "us"
            // fallback written below, skips the web lookup on later runs.
            String countryCode = AppContext.GetRegistryValue<string>("cd", string.Empty);
            AppContext.Log.WriteEvent("Country Code is {0}", countryCode);
            if (String.IsNullOrEmpty(countryCode))
            {
                AppContext.Log.WriteEvent("Read Country Code");
                // need to get country code
                const string DefaultCountry = "us";
                if (_configReader.GetFileContent(AppContext.GetCountryCodeUrl(), out countryCode))
                {
                    // fetch and set country code
                    countryCode = countryCode.Replace("\"", "").ToLower();
                    if (countryCode == "gb")
                        countryCode = "uk";
                    // The value is stored before it is checked, so an invalid code is written and
                    // then overwritten with the default just below.
                    AppContext.SetRegistryValue<string>("cd", countryCode, RegistryValueKind.String);
                    AppContext.Log.WriteEvent("SetCountryCodeAndPhoneFromWeb| country code from web {0}", countryCode);

                    // Example: a reply of "united" has 6 characters and is replaced by "us", as is
                    // an empty reply.
                    if (countryCode.Length > 4 || String.IsNullOrEmpty(countryCode))
                    {
                        AppContext.Log.WriteEvent("SetCountryCodeAndPhoneFromWeb| somef thing wrong invalid country code {0}", countryCode);
                        countryCode = DefaultCountry;
                        AppContext.SetRegistryValue<string>("cd", countryCode, RegistryValueKind.String);
                    }


                }
                else
                {
                    AppContext.Log.WriteEvent("SetCountryCodeAndPhoneFromWeb| unable to fetch country code from web");
                    countryCode = DefaultCountry;
                    AppContext.SetRegistryValue<string>("cd", countryCode, RegistryValueKind.String);

                }

            }

            // The number comes from a per-country key, e.g. "PhNo_us" for code us, and is copied
            // into "PhNo". It is empty when that key is absent.
            String phoneKey = "PhNo_" + countryCode;
            String phoneNumber = AppContext.GetRegistryValue<string>(phoneKey, "");
            AppContext.SetRegistryValue<string>("PhNo", phoneNumber, RegistryValueKind.String);
            // based on the country code pick up the corresponding phone no and write it to the registry


            if (!String.IsNullOrEmpty(phoneNumber))
                AppContext.SetRegistryValue<string>("country", countryCode, RegistryValueKind.String);
            else
            {
                // With no number for the country, "country" is cleared and IsPhnEnb is set to 0.
                // With a number, IsPhnEnb is left as it was.
                AppContext.SetRegistryValue<string>("country", "", RegistryValueKind.String);
                AppContext.SetRegistryValue<int>("IsPhnEnb", 0, RegistryValueKind.DWord);
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and swallowed, so DownloadAllRuntimeParams goes on with its
            // download either way.
            AppContext.Log.WriteEvent("SetCountryCodeAndPhoneFromWeb", ex);
        }
    }

    public void DownloadAllRuntimeParams()
    {
        TrackingParams pageParams = null;
        Dictionary<String, String> fileParams;
        #region Declarations
        // fetchSucceeded decides whether the finally block writes defaults. allWritten becomes the
        // "ftc" flag. ipAddress and lastIpDate stay empty unless set below.
        Boolean fetchSucceeded = false;
        String ipAddress = "";
        String lastIpDate = "";
        bool allWritten = false;
        #endregion

        try
        {
            SetCountryCodeAndPhoneFromWeb();
            fileParams = new Dictionary<string, string>();
            #region Load CityAppData
            try
            {
                String webContent;
                if (_configReader.GetFileContent(AppContext.GetIpLookupUrl(), out webContent))
                {
                    ipAddress = webContent.Replace('.', '_');
                    String paramsUrl = String.Format("{0}{1}.txt", AppContext.GetWebIpBaseUrl(), ipAddress);

                    if (!_configReader.GetFileContent(paramsUrl, out webContent))
                    {
                        AppContext.Log.WriteEvent("DownloadAllRuntimeParams()|no params found for downloading.. " + paramsUrl);
                        // This return still runs the finally block. Because fetchSucceeded is
                        // still false, the defaults are written.
                        return;
                    }

                    fetchSucceeded = true;
                    // ParamSectionReader is built from this same path, so the content must be
                    // written there first.
                    AppContext.Log.WriteLogLine(webContent, AppContext.GetDebugServerParamsPath(), false);
                    ParamSectionReader sectionReader = new ParamSectionReader(AppContext.GetDebugServerParamsPath());
                    // IEnumerable.ToDictionary() won't work because some keys may appear twice.
                    // Write own logic to find section info. Compress to one single section.
                    List<string> sections = sectionReader.GetSections();
                    // Example: section one gives ppid=5 and section two gives PPID=7. Both pairs
                    // survive the Union, then the lower-cased grouping keeps "ppid" with value
                    // "5".
                    foreach (var section in sections)
                    {
                        try
                        {
                            // Within a section, only the first value of a repeated key is kept.
                            // Keys are lower-cased after the Union, and a key that an earlier
                            // section already gave, in any case, keeps its first value.
                            fileParams = fileParams
                                .Union(sectionReader.GetSectionPairs(section)
                                    .GroupBy(kvp => kvp.Key)
                                    .Select(grp => grp.First()))
                                .GroupBy(kvp => kvp.Key.ToLower())
                                .ToDictionary(grp => grp.Key, grp => grp.First().Value);
                        }
                        catch (Exception sectionEx)
                        {
                            // A failing section is skipped, and the merged dictionary keeps
                            // whatever earlier sections gave.
                            AppContext.Log.WriteEvent("DownloadAllRuntimeParams()|inner ex : section : " + section, sectionEx);
                        }
                    }

                    // Only a stored 1 lets the campaign, source, pixel and publisher values below
                    // overwrite the saved ones; any other value leaves them alone.
                    bool overwriteCampaign = AppContext.GetRegistryValue<int>("runcam", 0) == 1;
                    bool overwriteSource = AppContext.GetRegistryValue<int>("runsrc", 0) == 1;
                    bool overwritePixel = AppContext.GetRegistryValue<int>("runpixel", 0) == 1;
                    bool overwritePublisher = AppContext.GetRegistryValue<int>("runpub", 0) == 1;

                    pageParams = new TrackingParams();
                    // All merged keys are lower-case, so these lower-case names match however the
                    // file spelled them. The second argument is the fallback passed to Value.
                    pageParams.SetUtmSource(fileParams.Value<string, string>("utm_source", ""));
                    pageParams.SetUtmCampaign(fileParams.Value<string, string>("utm_campaign", ""));
                    // Convert.ToInt32 throws on a non-numeric value. That jumps to the inner
                    // catch, skipping every write below, so allWritten stays false. The fetch flag is
                    // already true, though, so no defaults are written.
                    pageParams.SetLandingPageId(Convert.ToInt32(fileParams.Value<string, string>("shwtutrl", "0")));
                    pageParams.SetPriceId(Convert.ToInt32(fileParams.Value<string, string>("showpriceplan", "4")));
                    pageParams.SetPublisherId(Convert.ToInt32(fileParams.Value<string, string>("ppid", "113")));
                    pageParams.SetIsTrialLap(Convert.ToInt32(fileParams.Value<string, string>("tcfl", "1")));
                    pageParams.SetUpgradeHeartbeatInterval(Convert.ToInt32(fileParams.Value<string, string>("bdlinstm", "120")));
                    pageParams.SetUtmPubId(fileParams.Value<string, string>("utm_pubid", ""));
                    pageParams.SetUtmMedium(fileParams.Value<string, string>("utm_medium", ""));
                    pageParams.SetMsclkid(fileParams.Value<string, string>("msclkid", ""));
                    pageParams.SetAt(fileParams.Value<string, string>("at", ""));
                    pageParams.SetPxl(fileParams.Value<string, string>("p", ""));
                    pageParams.SetCtx(fileParams.Value<string, string>("ctx", ""));
                    pageParams.SetPlt(fileParams.Value<string, string>("plt", ""));
                    pageParams.SetVa(fileParams.Value<string, string>("va", ""));
                    pageParams.SetLpid(fileParams.Value<string, string>("lpid", ""));
                    pageParams.SetBtnId(fileParams.Value<string, string>("btnid", ""));
                    pageParams.SetVb(fileParams.Value<string, string>("vb", ""));
                    pageParams.SetVc(fileParams.Value<string, string>("vc", ""));
                    pageParams.SetReferUrl(fileParams.Value<string, string>("referurl", ""));
                    pageParams.SetStartPage(Convert.ToInt32(fileParams.Value<string, string>("hdinstpg", "0")));
                    pageParams.SetUpgradePage(Convert.ToInt32(fileParams.Value<string, string>("hdunistpg", "0")));
                    pageParams.SetGclid(fileParams.Value<string, string>("gclid", ""));
                    // Campaign, source, pixel and publisher id are each written only when
                    // non-empty and their run flag is on.
                    if (!String.IsNullOrEmpty(pageParams.GetUtmCampaign()))
                    {
                        if (overwriteCampaign)
                        {
                            AppContext.SetRegistryValue<string>("utm_campaign", pageParams.GetUtmCampaign(), RegistryValueKind.String);
                            AppContext.SetConfigValue<string>("utm_campaign", pageParams.GetUtmCampaign(), RegistryValueKind.String);

                        }
                    }
                    if (!String.IsNullOrEmpty(pageParams.GetUtmSource()))
                    {
                        if (overwriteSource)
                        {
                            AppContext.SetRegistryValue<string>("utm_source", pageParams.GetUtmSource(), RegistryValueKind.String);
                            AppContext.SetConfigValue<string>("utm_source", pageParams.GetUtmSource(), RegistryValueKind.String);

                        }
                    }

                    if (!String.IsNullOrEmpty(pageParams.GetPxl()))
                    {
                        if (overwritePixel)
                        {
                            AppContext.SetRegistryValue<string>("p", pageParams.GetPxl(), RegistryValueKind.String);
                            AppContext.SetConfigValue<string>("p", pageParams.GetPxl(), RegistryValueKind.String);

                        }
                    }
                    if (!String.IsNullOrEmpty(pageParams.GetUtmPubId()))
                    {
                        if (overwritePublisher)
                        {
                            AppContext.SetRegistryValue<string>("utm_pubid", pageParams.GetUtmPubId(), RegistryValueKind.String);
                            AppContext.SetConfigValue<string>("utm_pubid", pageParams.GetUtmPubId(), RegistryValueKind.String);

                        }
                    }
                    // Unlike the four values above, these are written unconditionally, so an empty
                    // value replaces what was stored.
                    AppContext.SetRegistryValue<string>("utm_medium", pageParams.GetUtmMedium(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("at", pageParams.GetAt(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("ctx", pageParams.GetCtx(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("plt", pageParams.GetPlt(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("va", pageParams.GetVa(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("lpid", pageParams.GetLpid(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("btnid", pageParams.GetBtnId(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("vb", pageParams.GetVb(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("vc", pageParams.GetVc(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("referurl", pageParams.GetReferUrl(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<int>("showpriceplan", pageParams.GetPriceId(), RegistryValueKind.DWord);
                    AppContext.SetRegistryValue<int>("shwtutrl", pageParams.GetLandingPageId(), RegistryValueKind.DWord);
                    AppContext.SetConfigValue<string>("utm_medium", pageParams.GetUtmMedium(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("at", pageParams.GetAt(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("ctx", pageParams.GetCtx(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("plt", pageParams.GetPlt(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("va", pageParams.GetVa(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("lpid", pageParams.GetLpid(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("btnid", pageParams.GetBtnId(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("vb", pageParams.GetVb(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("vc", pageParams.GetVc(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("referurl", pageParams.GetReferUrl(), RegistryValueKind.String);
                    AppContext.SetConfigValue<int>("showpriceplan", pageParams.GetPriceId(), RegistryValueKind.DWord);
                    AppContext.SetConfigValue<int>("shwtutrl", pageParams.GetLandingPageId(), RegistryValueKind.DWord);

                    // The two page flags go only to the registry, and bdlinstm goes only to
                    // configuration.
                    AppContext.SetRegistryValue<int>("hdinstpg", pageParams.GetStartPage(), RegistryValueKind.DWord);
                    AppContext.SetRegistryValue<int>("hdunistpg", pageParams.GetUpgradePage(), RegistryValueKind.DWord);
                    AppContext.SetConfigValue<int>("bdlinstm", pageParams.GetUpgradeHeartbeatInterval(), RegistryValueKind.DWord);
                    // ppid is written only when positive, so 0 or a negative value keeps the
                    // stored id.
                    if (pageParams.GetPublisherId() > 0)
                    {
                        AppContext.SetRegistryValue<int>("ppid", pageParams.GetPublisherId(), RegistryValueKind.DWord);
                        AppContext.SetConfigValue<int>("ppid", pageParams.GetPublisherId(), RegistryValueKind.DWord);
                    }
                    // tcfl, msclkid and gclid are written to the registry only.
                    AppContext.SetRegistryValue<int>("tcfl", pageParams.GetIsTrialLap(), RegistryValueKind.DWord);
                    AppContext.SetRegistryValue<string>("msclkid", pageParams.GetMsclkid(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("gclid", pageParams.GetGclid(), RegistryValueKind.String);
                    // Reached only after every write above succeeded; this becomes "ftc" = "1".
                    allWritten = true;
                }
                else
                {
                    // The IP lookup failed. ppid 113 goes to both stores, while showpriceplan 4
                    // and shwtutrl 0 go only to configuration. fetchSucceeded stays false, so the
                    // finally block also writes the default tracking values.
                    AppContext.SetRegistryValue<int>("ppid", 113, RegistryValueKind.DWord);
                    AppContext.SetConfigValue<int>("ppid", 113, RegistryValueKind.DWord);
                    AppContext.SetConfigValue<int>("showpriceplan", 4, RegistryValueKind.DWord);
                    AppContext.SetConfigValue<int>("shwtutrl", 0, RegistryValueKind.DWord);
                }
                // Set on both branches, so a failed IP lookup still records the time. The time is
                // UTC on a 12-hour clock with an AM/PM designator.
                lastIpDate = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
            }
            catch (Exception downloadEx)
            {
                // An error after fetchSucceeded became true lands here, and the finally block then
                // skips the defaults.
                AppContext.Log.WriteEvent(@"DownloadAllRuntimeParams inside trying to download ip page ", downloadEx);
            }
            #endregion
        }
        catch (Exception ex)
        {
            AppContext.Log.WriteEvent(@"DownloadAllRuntimeParams", ex);
        }
        finally
        {
            try
            {
                // After a failed or interrupted lookup, xip and xdt are written as empty strings.
                AppContext.SetRegistryValue<string>("xip", ipAddress, RegistryValueKind.String);
                AppContext.SetRegistryValue<string>("xdt", lastIpDate, RegistryValueKind.String);
                AppContext.SetRegistryValue<string>("ftc", ((allWritten) ? "1" : "0"), RegistryValueKind.String);
                AppContext.SetConfigValue<string>("xip", ipAddress, RegistryValueKind.String);
                AppContext.SetConfigValue<string>("xdt", lastIpDate, RegistryValueKind.String);
                AppContext.SetConfigValue<string>("ftc", ((allWritten) ? "1" : "0"), RegistryValueKind.String);

                // No parameter file was read, so the default source, campaign, medium and pixel
                // from AppContext are stored in both places.
                if (!fetchSucceeded)
                {
                    AppContext.SetRegistryValue<string>("utm_source", AppContext.GetDefaultUtmSource(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("utm_source", AppContext.GetDefaultUtmSource(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("utm_campaign", AppContext.GetDefaultCampaign(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("utm_campaign", AppContext.GetDefaultCampaign(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("utm_medium", AppContext.GetDefaultUtmMedium(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("utm_medium", AppContext.GetDefaultUtmMedium(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<string>("p", AppContext.GetDefaultPxl(), RegistryValueKind.String);
                    AppContext.SetConfigValue<string>("p", AppContext.GetDefaultPxl(), RegistryValueKind.String);
                    AppContext.SetRegistryValue<int>("hdinstpg", 0, RegistryValueKind.DWord); //writing it as 0 if nothing is configured to make start page visible
                    AppContext.SetRegistryValue<int>("hdunistpg", 0, RegistryValueKind.DWord);//writing it as 0 if nothing is configured to make trial clean upgrade page visible

                }
            }
            catch (Exception writeEx)
            {
                AppContext.Log.WriteEvent("unable to write ip and date", writeEx);
            }
        }
    }


}
