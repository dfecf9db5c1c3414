namespace App.Dashboard
{
    using System;
    using System.Net;
    using FENRIREL.UIClasses;
    using Newtonsoft.Json;
    using AppContext = global::AppContext;

    /// <summary>
    /// The products a licence key is sent for; the value is the product id on the wire.
    /// </summary>
    public enum acb
    {
        WinGuardian = 1,
    }

    /// <summary>
    /// The licence server's answers.
    /// </summary>
    public static class ix
    {
        /// <summary>
        /// The licence server's ret codes; a reply without one reads as 1, a refusal.
        /// </summary>
        public enum iy
        {
            None = 0,
            InvalidSerial = 1,
            SerialActive = 2,
            SerialActiveSuccess = 3,
            ActiveSerialAlrdyUsed = 4,
            ExpiredSerial = 5,
            PCLimitExceeded = 6,
            SerialBlkListed = 7,
            NoConnection = 8,
            Unknown = 9,
        }
    }

    /// <summary>
    /// Activation: the key is sent to the licence server (setting "licenseurl") and its reply read.
    /// </summary>
    public sealed partial class LicenseClient
    {
        /// <summary>
        /// Whether the last activation request reached the licence server.
        /// </summary>
        public bool Reached { get; private set; }

        /// <summary>
        /// Posts the key as cRegKeyInput JSON and maps the reply's ret code to ix.iy; NoConnection
        /// when the server cannot be reached, Unknown for a reply that is not JSON. Nothing here stores a licence.
        /// </summary>
        public ix.iy ela(string key, acb product)
        {
            cRegKeyInput input = new cRegKeyInput
            {
                pid = ((int)product).ToString(),
                SerialNumber = key,
                mcacrc = Environment.MachineName,
                insdt = int.Parse(AppContext.InstallSettings.GetInstance().lastInstallDateTime.ToString("yyyyMMdd")),
            };
            string reply;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    reply = client.UploadString(AppContext.Store.GetString("licenseurl"), JsonConvert.SerializeObject(input));
                }
            }
            catch (WebException ex)
            {
                AppContext.Log.Write("LicenseClient|ela|", ex);
                this.Reached = false;
                return ix.iy.NoConnection;
            }
            this.Reached = true;
            cRetModel model = null;
            try
            {
                model = JsonConvert.DeserializeObject<cRetModel>(reply);
            }
            catch (JsonException ex)
            {
                AppContext.Log.Write("LicenseClient|ela|", ex);
            }
            ix.iy result = (ix.iy)(model == null ? (int)ix.iy.Unknown : model.RetCode.GetValueOrDefault((int)ix.iy.Unknown));
            return Enum.IsDefined(typeof(ix.iy), result) ? result : ix.iy.Unknown;
        }
    }
}
