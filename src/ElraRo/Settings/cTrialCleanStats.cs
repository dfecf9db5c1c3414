/*
 * Records which of the four sections the trial clean has cleaned and how many items it found in
 * each, and LastScanStore loads and saves it beside the last-scan settings. IsCleanDone is true
 * when any one flag is set, and cRegModel.IsTrailClean reads it. IsOverallCleaned needs all four
 * flags. The error total adds the four section totals and leaves out TotalSize.
 */
namespace ElraRo.Settings
{
    /// <summary>
    /// What the trial clean has cleaned per section, saved beside the last-scan settings.
    /// </summary>
    public class cTrialCleanStats
    {
        public bool SecurityCleaned { get; set; }
        public bool RegistryCleaned { get; set; }
        public bool JunkCleaned { get; set; }
        public bool WebCleaned { get; set; }
        public int TotalSecurity { get; set; }
        public int TotalRegistry { get; set; }
        public int TotalJunkPrivacy { get; set; }
        public int TotalWebSecurity { get; set; }
        public long TotalSize { get; set; }

        public bool IsSecurityCleaned()
        {
            return SecurityCleaned;
        }

        public void SetSecurityCleaned(bool value)
        {
            SecurityCleaned = value;
        }

        public bool IsRegistryCleaned()
        {
            return RegistryCleaned;
        }

        public void SetRegistryCleaned(bool value)
        {
            RegistryCleaned = value;
        }

        public bool IsJunkCleaned()
        {
            return JunkCleaned;
        }

        public void SetJunkCleaned(bool value)
        {
            JunkCleaned = value;
        }

        public bool IsWebCleaned()
        {
            return WebCleaned;
        }

        public void SetWebCleaned(bool value)
        {
            WebCleaned = value;
        }

        public bool IsOverallCleaned()
        {
            // If only JunkCleaned is set, this is false while IsCleanDone is true.
            return SecurityCleaned && RegistryCleaned && JunkCleaned && WebCleaned;
        }

        public bool IsCleanDone()
        {
            return SecurityCleaned || RegistryCleaned || JunkCleaned || WebCleaned;
        }

        public int GetTotalSecurity()
        {
            return TotalSecurity;
        }

        public int GetTotalRegistry()
        {
            return TotalRegistry;
        }

        public int GetTotalJunkPrivacy()
        {
            return TotalJunkPrivacy;
        }

        public int GetTotalWebSecurity()
        {
            return TotalWebSecurity;
        }

        public long GetTotalSize()
        {
            return TotalSize;
        }

        public int GetTotalErrorCount()
        {
            // With 3, 20, 7 and 0 the total is 30; TotalSize is not part of it.
            return TotalSecurity + TotalRegistry + TotalJunkPrivacy + TotalWebSecurity;
        }

        public string GetTotalErrorString()
        {
            return GetTotalErrorCount().ToString();
        }

        public string kog()
        {
            // Gives the same text as GetTotalErrorString, e.g. "30".
            return GetTotalErrorString();
        }
    }
}
