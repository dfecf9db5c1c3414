// Stand-in for the notification web service (the program's INotify contract): each call is
// appended to its log file (operation and the record received) and answered as received (true,
// or ret "1").
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Xml;
using FENRIREL.UserPlanInfoService;

namespace ServiceStandIn
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public sealed class NotifyService : INotify
    {
        private readonly string logPath;

        public NotifyService(string logPath) { this.logPath = logPath; }

        private cRetCode Log(string operation, object record)
        {
            StringBuilder text = new StringBuilder();
            if (record != null)
            {
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    new DataContractSerializer(record.GetType()).WriteObject(writer, record);
                }
            }
            lock (this)
            {
                File.AppendAllText(this.logPath, string.Format("{0:o} {1} {2}{3}", DateTime.Now, operation, text, Environment.NewLine));
            }
            return new cRetCode { ret = "1" };
        }

        public bool insDeviceInfo(DeviceParams o) { return this.Log("insDeviceInfo", o) != null; }
        public bool ProductFeedBackInfo(FeedBackParams o) { return this.Log("ProductFeedBackInfo", o) != null; }
        public cRetCode insBrowserInfo(BrowserInfoParams o) { return this.Log("insBrowserInfo", o); }
        public cRetCode ExtensionInfo(string o) { return this.Log("ExtensionInfo", o); }
        public cRetCode appInfo(RootappInfo o) { return this.Log("appInfo", o); }
        public cRetCode cDLLInfo(DLLRootObject o) { return this.Log("cDLLInfo", o); }
        public cRetCode SubscribeMail(cSubscribeEmail o) { return this.Log("SubscribeMail", o); }
        public cRetCode sendMailForAndroid(AndroidMailParams o) { return this.Log("sendMailForAndroid", o); }
        public cRetCode sendMailForOTP(OtpMailParams o) { return this.Log("sendMailForOTP", o); }
        public cRetCode insLimeLightInfo(string o) { return this.Log("insLimeLightInfo", o); }
        public cRetCode MalwareToolSubscribe(MalwareToolParam o) { return this.Log("MalwareToolSubscribe", o); }
        public cRetCode UserPlanInfo(UsersPlan o) { return this.Log("UserPlanInfo", o); }
        public cRetCode sendMailForFreeCleanerAndroid(AndroidMailParams o) { return this.Log("sendMailForFreeCleanerAndroid", o); }
        public cRetCode insTrackingInfo(TrackingInfoParams o) { return this.Log("insTrackingInfo", o); }
        public cRetCode ProductScanInfo(ProdInfoScanInsert o) { return this.Log("ProductScanInfo", o); }
        public cRetCode sendMailForBatterySaverAndroid(AndroidMailParams o) { return this.Log("sendMailForBatterySaverAndroid", o); }
    }
}
