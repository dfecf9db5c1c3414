// Stand-in for the plan-price web service (the program's IProductPrice contract): PlanPrice, the one
// operation the program calls, answers the plan of the asked country from plans.xml (the first plan
// for other countries). The contract and data types below match the program's client on the wire.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;

namespace ServiceStandIn
{
    [ServiceContract(Name = "IProductPrice", Namespace = "http://tempuri.org/")]
    public interface IProductPrice
    {
        [OperationContract(Action = "http://tempuri.org/IProductPrice/PlanPrice", ReplyAction = "http://tempuri.org/IProductPrice/PlanPriceResponse")]
        PlanInfo PlanPrice(string ccode, string pid);
    }

    [DataContract(Name = "PlanInfo", Namespace = "http://schemas.datacontract.org/2004/07/wcfProductPrice")]
    public sealed class PlanInfo
    {
        [DataMember]
        public string PriceSeprator { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string ccode { get; set; }
        [DataMember]
        public string currency { get; set; }
        [DataMember]
        public decimal fpdprice { get; set; }
        [DataMember]
        public bool issplit { get; set; }
        [DataMember]
        public List<Plans> plan { get; set; }
    }

    [DataContract(Name = "Plans", Namespace = "http://schemas.datacontract.org/2004/07/wcfProductPrice")]
    public sealed class Plans
    {
        [DataMember]
        public int month { get; set; }
        [DataMember]
        public decimal mprice { get; set; }
        [DataMember]
        public int pdplanid { get; set; }
        [DataMember]
        public int planid { get; set; }
        [DataMember]
        public string planname { get; set; }
        [DataMember]
        public string planskey { get; set; }
        [DataMember]
        public decimal tprice { get; set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public sealed class PlanPriceService : IProductPrice
    {
        private readonly List<PlanInfo> plans;

        public PlanPriceService(string plansFile)
        {
            using (XmlReader reader = XmlReader.Create(plansFile))
            {
                this.plans = (List<PlanInfo>)new DataContractSerializer(typeof(List<PlanInfo>)).ReadObject(reader);
            }
        }

        public PlanInfo PlanPrice(string ccode, string pid)
        {
            return this.plans.FirstOrDefault(p => p.ccode == ccode) ?? this.plans.First();
        }
    }
}
