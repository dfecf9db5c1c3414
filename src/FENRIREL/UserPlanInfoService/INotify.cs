/*
 * Declares the notification service contract and the parameter types sent with it. Each operation
 * is a two-way WCF call taking one argument: a parameter object, or a raw string for ExtensionInfo
 * and insLimeLightInfo. Two operations return a bool and the rest return a cRetCode. The five
 * classes below carry DataContract names and a namespace that set the XML element each argument is
 * written as, so these must match what the service expects.
 */
namespace FENRIREL.UserPlanInfoService {
    
    /// <summary>
    /// The notification service's contract: the operations that NotifyClient calls, and the
    /// parameter records they pass that no other file holds.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserPlanInfoService.INotify")]
    public interface INotify {
        
        [System.ServiceModel.OperationContractAttribute()]
        bool insDeviceInfo(DeviceParams oDeviceParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool ProductFeedBackInfo(FeedBackParams oFeedBackParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode insBrowserInfo(BrowserInfoParams oBrowserInfoParams);
        
        /// <summary>
        /// The argument goes out as a single string whose structure the contract does not
        /// constrain, so its format is only what caller and service agree on.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode ExtensionInfo(string oReadJsonData);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode appInfo(RootappInfo oRootappInfo);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode cDLLInfo(DLLRootObject oDllInfo);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode SubscribeMail(cSubscribeEmail oSubscribeEmail);
        
        /// <summary>
        /// sendMailForAndroid, sendMailForFreeCleanerAndroid and sendMailForBatterySaverAndroid all
        /// take the same AndroidMailParams type and differ only in the operation called.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode sendMailForAndroid(AndroidMailParams oAndroidMailParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode sendMailForOTP(OtpMailParams oOtpMailParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode insLimeLightInfo(string sParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode MalwareToolSubscribe(MalwareToolParam oMalwareToolParam);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode UserPlanInfo(UsersPlan oUsersPlan);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode sendMailForFreeCleanerAndroid(AndroidMailParams oAndroidMailParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode insTrackingInfo(TrackingInfoParams oTrackingInfoParams);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode ProductScanInfo(ProdInfoScanInsert oProdInfoScanInsert);
        
        [System.ServiceModel.OperationContractAttribute()]
        cRetCode sendMailForBatterySaverAndroid(AndroidMailParams oAndroidMailParams);
    }
    
    /// <summary>
    /// Declares no DataMember, so DataContractSerializer writes an instance as an empty element and
    /// reads one back with no data; the same holds for the four classes below.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="DeviceParams")]
    public class DeviceParams {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="FeedBackParams")]
    public class FeedBackParams {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="BrowserInfoParams")]
    public class BrowserInfoParams {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="DLLRootObject")]
    public class DLLRootObject {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="AndroidMailParams")]
    public class AndroidMailParams {
    }
}
