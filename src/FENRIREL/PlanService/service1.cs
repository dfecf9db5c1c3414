namespace FENRIREL.PlanService {
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Params", Namespace="http://schemas.datacontract.org/2004/07/wcfProductPrice")]
    public class Params : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string continetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string countryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string currencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal pSP_ActualPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal pSP_FreeProductPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal pSP_SalePriceField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Continet {
            get {
                return this.continetField;
            }
            set {
                if ((object.ReferenceEquals(this.continetField, value) != true)) {
                    this.continetField = value;
                    this.RaisePropertyChanged("Continet");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                if ((object.ReferenceEquals(this.countryField, value) != true)) {
                    this.countryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                if ((object.ReferenceEquals(this.currencyField, value) != true)) {
                    this.currencyField = value;
                    this.RaisePropertyChanged("Currency");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PSP_ActualPrice {
            get {
                return this.pSP_ActualPriceField;
            }
            set {
                if ((this.pSP_ActualPriceField.Equals(value) != true)) {
                    this.pSP_ActualPriceField = value;
                    this.RaisePropertyChanged("PSP_ActualPrice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PSP_FreeProductPrice {
            get {
                return this.pSP_FreeProductPriceField;
            }
            set {
                if ((this.pSP_FreeProductPriceField.Equals(value) != true)) {
                    this.pSP_FreeProductPriceField = value;
                    this.RaisePropertyChanged("PSP_FreeProductPrice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PSP_SalePrice {
            get {
                return this.pSP_SalePriceField;
            }
            set {
                if ((this.pSP_SalePriceField.Equals(value) != true)) {
                    this.pSP_SalePriceField = value;
                    this.RaisePropertyChanged("PSP_SalePrice");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PlanInfo", Namespace="http://schemas.datacontract.org/2004/07/wcfProductPrice")]
    public class PlanInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string priceSepratorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string symbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ccodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string currencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal fpdpriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool issplitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Plans> planField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PriceSeprator {
            get {
                return this.priceSepratorField;
            }
            set {
                if ((object.ReferenceEquals(this.priceSepratorField, value) != true)) {
                    this.priceSepratorField = value;
                    this.RaisePropertyChanged("PriceSeprator");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Symbol {
            get {
                return this.symbolField;
            }
            set {
                if ((object.ReferenceEquals(this.symbolField, value) != true)) {
                    this.symbolField = value;
                    this.RaisePropertyChanged("Symbol");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ccode {
            get {
                return this.ccodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ccodeField, value) != true)) {
                    this.ccodeField = value;
                    this.RaisePropertyChanged("ccode");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string currency {
            get {
                return this.currencyField;
            }
            set {
                if ((object.ReferenceEquals(this.currencyField, value) != true)) {
                    this.currencyField = value;
                    this.RaisePropertyChanged("currency");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal fpdprice {
            get {
                return this.fpdpriceField;
            }
            set {
                if ((this.fpdpriceField.Equals(value) != true)) {
                    this.fpdpriceField = value;
                    this.RaisePropertyChanged("fpdprice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool issplit {
            get {
                return this.issplitField;
            }
            set {
                if ((this.issplitField.Equals(value) != true)) {
                    this.issplitField = value;
                    this.RaisePropertyChanged("issplit");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Plans> plan {
            get {
                return this.planField;
            }
            set {
                if ((object.ReferenceEquals(this.planField, value) != true)) {
                    this.planField = value;
                    this.RaisePropertyChanged("plan");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Plans", Namespace="http://schemas.datacontract.org/2004/07/wcfProductPrice")]
    public class Plans : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int monthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal mpriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pdplanidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int planidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string plannameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string planskeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal tpriceField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int month {
            get {
                return this.monthField;
            }
            set {
                if ((this.monthField.Equals(value) != true)) {
                    this.monthField = value;
                    this.RaisePropertyChanged("month");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal mprice {
            get {
                return this.mpriceField;
            }
            set {
                if ((this.mpriceField.Equals(value) != true)) {
                    this.mpriceField = value;
                    this.RaisePropertyChanged("mprice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int pdplanid {
            get {
                return this.pdplanidField;
            }
            set {
                if ((this.pdplanidField.Equals(value) != true)) {
                    this.pdplanidField = value;
                    this.RaisePropertyChanged("pdplanid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int planid {
            get {
                return this.planidField;
            }
            set {
                if ((this.planidField.Equals(value) != true)) {
                    this.planidField = value;
                    this.RaisePropertyChanged("planid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string planname {
            get {
                return this.plannameField;
            }
            set {
                if ((object.ReferenceEquals(this.plannameField, value) != true)) {
                    this.plannameField = value;
                    this.RaisePropertyChanged("planname");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string planskey {
            get {
                return this.planskeyField;
            }
            set {
                if ((object.ReferenceEquals(this.planskeyField, value) != true)) {
                    this.planskeyField = value;
                    this.RaisePropertyChanged("planskey");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal tprice {
            get {
                return this.tpriceField;
            }
            set {
                if ((this.tpriceField.Equals(value) != true)) {
                    this.tpriceField = value;
                    this.RaisePropertyChanged("tprice");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PriceParam", Namespace="http://schemas.datacontract.org/2004/07/wcfProductPrice")]
    public class PriceParam : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal actualPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ccodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string continetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string countryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string currencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal freeproductpriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal salePriceField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal actualPrice {
            get {
                return this.actualPriceField;
            }
            set {
                if ((this.actualPriceField.Equals(value) != true)) {
                    this.actualPriceField = value;
                    this.RaisePropertyChanged("actualPrice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ccode {
            get {
                return this.ccodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ccodeField, value) != true)) {
                    this.ccodeField = value;
                    this.RaisePropertyChanged("ccode");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string continet {
            get {
                return this.continetField;
            }
            set {
                if ((object.ReferenceEquals(this.continetField, value) != true)) {
                    this.continetField = value;
                    this.RaisePropertyChanged("continet");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string country {
            get {
                return this.countryField;
            }
            set {
                if ((object.ReferenceEquals(this.countryField, value) != true)) {
                    this.countryField = value;
                    this.RaisePropertyChanged("country");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string currency {
            get {
                return this.currencyField;
            }
            set {
                if ((object.ReferenceEquals(this.currencyField, value) != true)) {
                    this.currencyField = value;
                    this.RaisePropertyChanged("currency");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal freeproductprice {
            get {
                return this.freeproductpriceField;
            }
            set {
                if ((this.freeproductpriceField.Equals(value) != true)) {
                    this.freeproductpriceField = value;
                    this.RaisePropertyChanged("freeproductprice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int pid {
            get {
                return this.pidField;
            }
            set {
                if ((this.pidField.Equals(value) != true)) {
                    this.pidField = value;
                    this.RaisePropertyChanged("pid");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal salePrice {
            get {
                return this.salePriceField;
            }
            set {
                if ((this.salePriceField.Equals(value) != true)) {
                    this.salePriceField = value;
                    this.RaisePropertyChanged("salePrice");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProductPriceClient : System.ServiceModel.ClientBase<IProductPrice>, IProductPrice {
        
        public ProductPriceClient() {
        }

        public ProductPriceClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ProductPriceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public ProductPriceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public ProductPriceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public PriceParam FetchProdPrice(string ip, string pid)
        {
            return Channel.FetchProdPrice(ip, pid);
        }

        public PlanInfo PlanPrice(string ccode, string pid)
        {
            return Channel.PlanPrice(ccode, pid);
        }

        public PlanInfo PaddlePlanPrice(string ccode, string pid)
        {
            return Channel.PaddlePlanPrice(ccode, pid);
        }

        public PriceParam FetchIPProdPrice(string pid)
        {
            return Channel.FetchIPProdPrice(pid);
        }

        public Params GetWPCRPrice(string ip)
        {
            return Channel.GetWPCRPrice(ip);
        }

        public Params GetPcpPrice(string ip)
        {
            return Channel.GetPcpPrice(ip);
        }

        public Params GetUSSCPrice(string ip)
        {
            return Channel.GetUSSCPrice(ip);
        }
        public Params GetAPMPrice(string ip)
        {
            return Channel.GetAPMPrice(ip);
        }
        public Params GetASCPrice(string ip)
        {
            return Channel.GetASCPrice(ip);
        }
        public Params GetDUPrice(string ip)
        {
            return Channel.GetDUPrice(ip);
        }
        public Params GetPCFPrice(string ip)
        {
            return Channel.GetPCFPrice(ip);
        }

        public Params GetUMMPrice(string ip)
        {
            return Channel.GetUMMPrice(ip);
        }
        public Params GetMacMechanicPrice(string ip)
        {
            return Channel.GetMacMechanicPrice(ip);
        }
        public Params HistoryFixerPrice(string ip)
        {
            return Channel.HistoryFixerPrice(ip);
        }
        public string GetCountryCode()
        {
            return Channel.GetCountryCode();
        }
        public string GetCCode(string ipaddress)
        {
            return Channel.GetCCode(ipaddress);
        }
    }
}
