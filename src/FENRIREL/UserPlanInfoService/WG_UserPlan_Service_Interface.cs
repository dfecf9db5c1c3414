namespace FENRIREL.UserPlanInfoService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NotifyClient : System.ServiceModel.ClientBase<INotify>, INotify {
        
        public NotifyClient() {
        }
        
        public NotifyClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NotifyClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NotifyClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NotifyClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool insDeviceInfo(DeviceParams oDeviceParams) {
            return base.Channel.insDeviceInfo(oDeviceParams);
        }
        
        public bool ProductFeedBackInfo(FeedBackParams oFeedBackParams) {
            return base.Channel.ProductFeedBackInfo(oFeedBackParams);
        }
        
        public cRetCode insBrowserInfo(BrowserInfoParams oBrowserInfoParams) {
            return base.Channel.insBrowserInfo(oBrowserInfoParams);
        }
        
        public cRetCode ExtensionInfo(string oReadJsonData) {
            return base.Channel.ExtensionInfo(oReadJsonData);
        }
        
        public cRetCode appInfo(RootappInfo oRootappInfo) {
            return base.Channel.appInfo(oRootappInfo);
        }
        
        public cRetCode cDLLInfo(DLLRootObject oDllInfo) {
            return base.Channel.cDLLInfo(oDllInfo);
        }
        
        public cRetCode SubscribeMail(cSubscribeEmail oSubscribeEmail) {
            return base.Channel.SubscribeMail(oSubscribeEmail);
        }
        
        public cRetCode sendMailForAndroid(AndroidMailParams oAndroidMailParams) {
            return base.Channel.sendMailForAndroid(oAndroidMailParams);
        }
        
        public cRetCode sendMailForOTP(OtpMailParams oOtpMailParams) {
            return base.Channel.sendMailForOTP(oOtpMailParams);
        }
        
        public cRetCode insLimeLightInfo(string sParams) {
            return base.Channel.insLimeLightInfo(sParams);
        }

        public cRetCode MalwareToolSubscribe(MalwareToolParam oMalwareToolParam)
        {
            return base.Channel.MalwareToolSubscribe(oMalwareToolParam);
        }

        public cRetCode UserPlanInfo(UsersPlan oUsersPlan)
        {
            return base.Channel.UserPlanInfo(oUsersPlan);
        }

        public cRetCode sendMailForFreeCleanerAndroid(AndroidMailParams oAndroidMailParams)
        {
            return base.Channel.sendMailForFreeCleanerAndroid(oAndroidMailParams);
        }

        public cRetCode insTrackingInfo(TrackingInfoParams oTrackingInfoParams)
        {
            return base.Channel.insTrackingInfo(oTrackingInfoParams);
        }

        public cRetCode ProductScanInfo(ProdInfoScanInsert oProdInfoScanInsert)
        {
            return base.Channel.ProductScanInfo(oProdInfoScanInsert);
        }

        public cRetCode sendMailForBatterySaverAndroid(AndroidMailParams oAndroidMailParams)
        {
            return base.Channel.sendMailForBatterySaverAndroid(oAndroidMailParams);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="OtpMailParams")]
    public class OtpMailParams : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string appnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string otpField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string appname {
            get {
                return this.appnameField;
            }
            set {
                if ((object.ReferenceEquals(this.appnameField, value) != true)) {
                    this.appnameField = value;
                    this.RaisePropertyChanged("appname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string email {
            get {
                return this.emailField;
            }
            set {
                if ((object.ReferenceEquals(this.emailField, value) != true)) {
                    this.emailField = value;
                    this.RaisePropertyChanged("email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string otp {
            get {
                return this.otpField;
            }
            set {
                if ((object.ReferenceEquals(this.otpField, value) != true)) {
                    this.otpField = value;
                    this.RaisePropertyChanged("otp");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="MalwareToolParam")]
    public class MalwareToolParam : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int brwseccntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FirefoxCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int invwincntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RegistryCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SecurityMonitorCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int strtupcntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string uemailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string unameField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int brwseccnt {
            get {
                return this.brwseccntField;
            }
            set {
                if ((this.brwseccntField.Equals(value) != true)) {
                    this.brwseccntField = value;
                    this.RaisePropertyChanged("brwseccnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ffcnt")]
        public int FirefoxCount {
            get {
                return this.FirefoxCountField;
            }
            set {
                if ((this.FirefoxCountField.Equals(value) != true)) {
                    this.FirefoxCountField = value;
                    this.RaisePropertyChanged("FirefoxCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int invwincnt {
            get {
                return this.invwincntField;
            }
            set {
                if ((this.invwincntField.Equals(value) != true)) {
                    this.invwincntField = value;
                    this.RaisePropertyChanged("invwincnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="regcnt")]
        public int RegistryCount {
            get {
                return this.RegistryCountField;
            }
            set {
                if ((this.RegistryCountField.Equals(value) != true)) {
                    this.RegistryCountField = value;
                    this.RaisePropertyChanged("RegistryCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="smcnt")]
        public int SecurityMonitorCount {
            get {
                return this.SecurityMonitorCountField;
            }
            set {
                if ((this.SecurityMonitorCountField.Equals(value) != true)) {
                    this.SecurityMonitorCountField = value;
                    this.RaisePropertyChanged("SecurityMonitorCount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int strtupcnt {
            get {
                return this.strtupcntField;
            }
            set {
                if ((this.strtupcntField.Equals(value) != true)) {
                    this.strtupcntField = value;
                    this.RaisePropertyChanged("strtupcnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ttcnt")]
        public int TotalCount {
            get {
                return this.TotalCountField;
            }
            set {
                if ((this.TotalCountField.Equals(value) != true)) {
                    this.TotalCountField = value;
                    this.RaisePropertyChanged("TotalCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string uemail {
            get {
                return this.uemailField;
            }
            set {
                if ((object.ReferenceEquals(this.uemailField, value) != true)) {
                    this.uemailField = value;
                    this.RaisePropertyChanged("uemail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string uname {
            get {
                return this.unameField;
            }
            set {
                if ((object.ReferenceEquals(this.unameField, value) != true)) {
                    this.unameField = value;
                    this.RaisePropertyChanged("uname");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="ProdInfoScanInsert")]
    public class ProdInfoScanInsert : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> AppInstalledDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DiscSpeedupCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DiskSpeedupScanTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long JunkPrivacySizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> MalwareCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long MalwareScanTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OSNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ProductIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> ScanCompleteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ScanDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ScanTakenTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScansizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SysBoostCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SystemBoostScanTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TotalCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> WebProtectionCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long WebProtectionScanTimeField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> AppInstalledDate {
            get {
                return this.AppInstalledDateField;
            }
            set {
                if ((this.AppInstalledDateField.Equals(value) != true)) {
                    this.AppInstalledDateField = value;
                    this.RaisePropertyChanged("AppInstalledDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DiscSpeedupCount {
            get {
                return this.DiscSpeedupCountField;
            }
            set {
                if ((this.DiscSpeedupCountField.Equals(value) != true)) {
                    this.DiscSpeedupCountField = value;
                    this.RaisePropertyChanged("DiscSpeedupCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DiskSpeedupScanTime {
            get {
                return this.DiskSpeedupScanTimeField;
            }
            set {
                if ((this.DiskSpeedupScanTimeField.Equals(value) != true)) {
                    this.DiskSpeedupScanTimeField = value;
                    this.RaisePropertyChanged("DiskSpeedupScanTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IpAddress {
            get {
                return this.IpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IpAddressField, value) != true)) {
                    this.IpAddressField = value;
                    this.RaisePropertyChanged("IpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long JunkPrivacySize {
            get {
                return this.JunkPrivacySizeField;
            }
            set {
                if ((this.JunkPrivacySizeField.Equals(value) != true)) {
                    this.JunkPrivacySizeField = value;
                    this.RaisePropertyChanged("JunkPrivacySize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MalwareCount {
            get {
                return this.MalwareCountField;
            }
            set {
                if ((this.MalwareCountField.Equals(value) != true)) {
                    this.MalwareCountField = value;
                    this.RaisePropertyChanged("MalwareCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long MalwareScanTime {
            get {
                return this.MalwareScanTimeField;
            }
            set {
                if ((this.MalwareScanTimeField.Equals(value) != true)) {
                    this.MalwareScanTimeField = value;
                    this.RaisePropertyChanged("MalwareScanTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OSName {
            get {
                return this.OSNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OSNameField, value) != true)) {
                    this.OSNameField = value;
                    this.RaisePropertyChanged("OSName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductId {
            get {
                return this.ProductIdField;
            }
            set {
                if ((this.ProductIdField.Equals(value) != true)) {
                    this.ProductIdField = value;
                    this.RaisePropertyChanged("ProductId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> ScanComplete {
            get {
                return this.ScanCompleteField;
            }
            set {
                if ((this.ScanCompleteField.Equals(value) != true)) {
                    this.ScanCompleteField = value;
                    this.RaisePropertyChanged("ScanComplete");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ScanDate {
            get {
                return this.ScanDateField;
            }
            set {
                if ((this.ScanDateField.Equals(value) != true)) {
                    this.ScanDateField = value;
                    this.RaisePropertyChanged("ScanDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ScanTakenTime {
            get {
                return this.ScanTakenTimeField;
            }
            set {
                if ((this.ScanTakenTimeField.Equals(value) != true)) {
                    this.ScanTakenTimeField = value;
                    this.RaisePropertyChanged("ScanTakenTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Scansize {
            get {
                return this.ScansizeField;
            }
            set {
                if ((object.ReferenceEquals(this.ScansizeField, value) != true)) {
                    this.ScansizeField = value;
                    this.RaisePropertyChanged("Scansize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SysBoostCount {
            get {
                return this.SysBoostCountField;
            }
            set {
                if ((this.SysBoostCountField.Equals(value) != true)) {
                    this.SysBoostCountField = value;
                    this.RaisePropertyChanged("SysBoostCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SystemBoostScanTime {
            get {
                return this.SystemBoostScanTimeField;
            }
            set {
                if ((this.SystemBoostScanTimeField.Equals(value) != true)) {
                    this.SystemBoostScanTimeField = value;
                    this.RaisePropertyChanged("SystemBoostScanTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TotalCount {
            get {
                return this.TotalCountField;
            }
            set {
                if ((this.TotalCountField.Equals(value) != true)) {
                    this.TotalCountField = value;
                    this.RaisePropertyChanged("TotalCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> WebProtectionCount {
            get {
                return this.WebProtectionCountField;
            }
            set {
                if ((this.WebProtectionCountField.Equals(value) != true)) {
                    this.WebProtectionCountField = value;
                    this.RaisePropertyChanged("WebProtectionCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long WebProtectionScanTime {
            get {
                return this.WebProtectionScanTimeField;
            }
            set {
                if ((this.WebProtectionScanTimeField.Equals(value) != true)) {
                    this.WebProtectionScanTimeField = value;
                    this.RaisePropertyChanged("WebProtectionScanTime");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="ImageName")]
    public class ImageName : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string image1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string image2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string image3Field;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string image1 {
            get {
                return this.image1Field;
            }
            set {
                if ((object.ReferenceEquals(this.image1Field, value) != true)) {
                    this.image1Field = value;
                    this.RaisePropertyChanged("image1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string image2 {
            get {
                return this.image2Field;
            }
            set {
                if ((object.ReferenceEquals(this.image2Field, value) != true)) {
                    this.image2Field = value;
                    this.RaisePropertyChanged("image2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string image3 {
            get {
                return this.image3Field;
            }
            set {
                if ((object.ReferenceEquals(this.image3Field, value) != true)) {
                    this.image3Field = value;
                    this.RaisePropertyChanged("image3");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv", Name="RootappInfo")]
    public class RootappInfo : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LabelField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ip")]
        public string IpAddress {
            get {
                return this.IpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IpAddressField, value) != true)) {
                    this.IpAddressField = value;
                    this.RaisePropertyChanged("IpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="w")]
        public string Label {
            get {
                return this.LabelField;
            }
            set {
                if ((object.ReferenceEquals(this.LabelField, value) != true)) {
                    this.LabelField = value;
                    this.RaisePropertyChanged("Label");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                do {
                    prevHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(prevHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, newHandler, prevHandler);
                }
                while ((ReferenceEquals(handler, prevHandler) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
