// Stand-in for the plan-price web service (the program's IProductPrice contract): PlanPrice and
// PaddlePlanPrice answer the plan of the asked country from plans.xml (the first plan for other
// countries); the other operations have no data here and answer nothing.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;
using FENRIREL.PlanService;

namespace ServiceStandIn
{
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

        public PlanInfo PaddlePlanPrice(string ccode, string pid) { return this.PlanPrice(ccode, pid); }
        public PriceParam FetchProdPrice(string ip, string pid) { return null; }
        public PriceParam FetchIPProdPrice(string pid) { return null; }
        public Params GetWPCRPrice(string ip) { return null; }
        public Params GetPcpPrice(string ip) { return null; }
        public Params GetUSSCPrice(string ip) { return null; }
        public Params GetAPMPrice(string ip) { return null; }
        public Params GetASCPrice(string ip) { return null; }
        public Params GetDUPrice(string ip) { return null; }
        public Params GetPCFPrice(string ip) { return null; }
        public Params GetUMMPrice(string ip) { return null; }
        public Params GetMacMechanicPrice(string ip) { return null; }
        public Params HistoryFixerPrice(string ip) { return null; }
        public string GetCountryCode() { return this.plans.First().ccode; }
        public string GetCCode(string ipaddress) { return this.GetCountryCode(); }
    }
}
