// Stand-in for the notification web service (the program's INotify contract): ProductScanInfo, the
// one operation the program calls, is appended to the log file (operation and the record received)
// and answered as received (ret "1"). The contract and data types below match the program's client
// on the wire.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Xml;

namespace ServiceStandIn
{
    [ServiceContract(Name = "INotify", Namespace = "http://tempuri.org/")]
    public interface INotify
    {
        [OperationContract(Action = "http://tempuri.org/INotify/ProductScanInfo", ReplyAction = "http://tempuri.org/INotify/ProductScanInfoResponse")]
        cRetCode ProductScanInfo(ProdInfoScanInsert oProdInfoScanInsert);
    }

    /// <summary>
    /// The scan record, kept whole as received (its members are only written to the log).
    /// </summary>
    [DataContract(Name = "ProdInfoScanInsert", Namespace = "http://schemas.datacontract.org/2004/07/wcfNotificationSrv")]
    public sealed class ProdInfoScanInsert : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Name = "cRetCode", Namespace = "http://schemas.datacontract.org/2004/07/wcfNotificationSrv")]
    public sealed class cRetCode
    {
        [DataMember]
        public string ret { get; set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public sealed class NotifyService : INotify
    {
        private readonly string logPath;

        public NotifyService(string logPath)
        {
            this.logPath = logPath;
        }

        public cRetCode ProductScanInfo(ProdInfoScanInsert record)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new DataContractSerializer(typeof(ProdInfoScanInsert)).WriteObject(writer, record);
            }
            lock (this)
            {
                File.AppendAllText(this.logPath, string.Format("{0:o} ProductScanInfo {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
            return new cRetCode { ret = "1" };
        }
    }
}
