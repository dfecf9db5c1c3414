/*
 * Declares the remote operations of the plan and price service as a WCF service contract: a client
 * proxy built on this interface sends each call as a request and waits for the reply, whose type
 * is fixed here as PriceParam, PlanInfo, Params or a string. The ConfigurationName ties the
 * contract to the endpoint entry of that name in the application's configuration, so renaming it
 * breaks the lookup of the endpoint.
 */
namespace FENRIREL.PlanService {
    
    /// <summary>
    /// The plan service's contract: the operations that ProductPriceClient calls.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PlanService.IProductPrice")]
    public interface IProductPrice {
        
        /// <summary>
        /// With no arguments the attribute makes each operation two-way and names it after the
        /// method, so renaming a method changes the message the service receives.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        PriceParam FetchProdPrice(string ip, string pid);
        
        [System.ServiceModel.OperationContractAttribute()]
        PlanInfo PlanPrice(string ccode, string pid);
        
        [System.ServiceModel.OperationContractAttribute()]
        PlanInfo PaddlePlanPrice(string ccode, string pid);
        
        [System.ServiceModel.OperationContractAttribute()]
        PriceParam FetchIPProdPrice(string pid);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetWPCRPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetPcpPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetUSSCPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetAPMPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetASCPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetDUPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetPCFPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetUMMPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params GetMacMechanicPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        Params HistoryFixerPrice(string ip);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetCountryCode();
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetCCode(string ipaddress);
    }
}
