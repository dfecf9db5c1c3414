/*
 * Declares four data-contract classes, TrackingInfoParams, UsersPlan, cRetCode and
 * cSubscribeEmail, that the DataContractSerializer reads from and writes to XML under the contract
 * names in their attributes. Each class keeps its values in private backing fields and exposes
 * them as [DataMember] properties whose setters raise INotifyPropertyChanged events when a value
 * changes. Each also carries an ExtensionData slot that holds incoming elements it does not
 * recognise, so those elements survive a read-modify-write round trip. The classes share no state:
 * every instance owns its own fields and its own list of change handlers.
 */
namespace FENRIREL.UserPlanInfoService {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="TrackingInfoParams", Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv")]
    [global::System.SerializableAttribute()]
    public partial class TrackingInfoParams : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// The DataContractSerializer fills this with incoming elements that match no property here
        /// and writes them back out when the object is serialized again. NonSerialized keeps it out
        /// of formatter-based serialization, which the [Serializable] attribute on the class
        /// allows.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets formatter-based deserialization accept a stream that lacks this field
        /// and leave it null. Each field below carries the same attribute, and the numeric ones are
        /// left at 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceIdField;
        
        /// <summary>
        /// The long counters here and below stay 0 until they are set or read from the wire.
        /// Nothing in this class checks their sign or range, so any long value is stored and sent
        /// as given.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FBDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long InstagramField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long MessengerField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OSField;
        
        /// <summary>
        /// ProductId is an int rather than a long like the counters, so a value beyond int range in
        /// incoming XML fails deserialization instead of being stored.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ProductIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SkypeField;
        
        /// <summary>
        /// TotalData is stored independently of the per-application counters; no code here sums
        /// them or compares them with it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TotalDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TwitterField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long WhatsAppField;
        
        /// <summary>
        /// Backing delegate for the PropertyChanged event, null while nothing is subscribed. Only
        /// the add and remove accessors below replace it, and RaisePropertyChanged reads it once
        /// per call.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        /// <summary>
        /// Unlike the data properties, this setter raises no PropertyChanged, so listeners are not
        /// told when the unknown-element data is replaced.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The DataMember attribute gives no Name, so the property name is the element name on the
        /// wire. Renaming the property changes the contract the other side expects.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceId {
            get {
                return this.DeviceIdField;
            }
            set {
                // Strings are compared by reference, not by content. Replacing "abc" with a
                // separately built "abc" still raises DeviceId, while assigning null over null
                // raises nothing.
                if ((object.ReferenceEquals(this.DeviceIdField, value) != true)) {
                    this.DeviceIdField = value;
                    this.RaisePropertyChanged("DeviceId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long FBData {
            get {
                return this.FBDataField;
            }
            set {
                // Value types compare with Equals: setting FBData from 5 to 5 raises nothing, and
                // from 5 to 6 raises one FBData event. The field is written before the event, so
                // handlers read the new value.
                if ((this.FBDataField.Equals(value) != true)) {
                    this.FBDataField = value;
                    this.RaisePropertyChanged("FBData");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Instagram {
            get {
                return this.InstagramField;
            }
            set {
                if ((this.InstagramField.Equals(value) != true)) {
                    this.InstagramField = value;
                    this.RaisePropertyChanged("Instagram");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Messenger {
            get {
                return this.MessengerField;
            }
            set {
                if ((this.MessengerField.Equals(value) != true)) {
                    this.MessengerField = value;
                    this.RaisePropertyChanged("Messenger");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OS {
            get {
                return this.OSField;
            }
            set {
                // OS uses the same reference test as DeviceId. A caller that wants no event for an
                // unchanged OS must pass the same string instance again.
                if ((object.ReferenceEquals(this.OSField, value) != true)) {
                    this.OSField = value;
                    this.RaisePropertyChanged("OS");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Skype {
            get {
                return this.SkypeField;
            }
            set {
                if ((this.SkypeField.Equals(value) != true)) {
                    this.SkypeField = value;
                    this.RaisePropertyChanged("Skype");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalData {
            get {
                return this.TotalDataField;
            }
            set {
                if ((this.TotalDataField.Equals(value) != true)) {
                    this.TotalDataField = value;
                    this.RaisePropertyChanged("TotalData");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Twitter {
            get {
                return this.TwitterField;
            }
            set {
                if ((this.TwitterField.Equals(value) != true)) {
                    this.TwitterField = value;
                    this.RaisePropertyChanged("Twitter");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long WhatsApp {
            get {
                return this.WhatsAppField;
            }
            set {
                if ((this.WhatsAppField.Equals(value) != true)) {
                    this.WhatsAppField = value;
                    this.RaisePropertyChanged("WhatsApp");
                }
            }
        }
        
        /// <summary>
        /// Custom accessors let threads subscribe and unsubscribe at the same time without a lock
        /// and without losing either update.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Combine builds a new multicast delegate instead of changing the old
                    // one, so a reader that has already copied the field keeps a stable list.
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(handler2, value)));
                    // CompareExchange stores handler3 only if the field still holds handler2, and
                    // it returns whatever it found there. If another thread changed the field in
                    // between, the result differs from handler2 and the loop retries on top of the
                    // newer list. Example: threads A and B both read null, and A installs its
                    // handler first. B's exchange then returns A's delegate, so B combines again
                    // and installs a list holding both handlers.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Remove drops the last matching occurrence of value from the
                    // invocation list. If value was never added, the list comes back unchanged and
                    // the loop ends after one exchange. Removing the only handler leaves the field
                    // null.
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
        }
        
        /// <summary>
        /// Handlers run synchronously on the thread that called the setter, in subscription order.
        /// An exception in one handler skips the rest and propagates out of the setter.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the field into a local first means a removal that sets the field to null
            // between the check and the call cannot cause a NullReferenceException. A handler
            // removed at that moment may still receive this one event.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UsersPlan", Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv")]
    [global::System.SerializableAttribute()]
    public partial class UsersPlan : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// Holds unrecognised elements for the UsersPlan contract; every UsersPlan instance keeps
        /// its own.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// When they are absent from incoming data, the string members of UsersPlan stay null and
        /// the two int members stay 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cnField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string macaddField;
        
        /// <summary>
        /// Because 0 is both the default and an ordinary int, a UsersPlan whose pid is 0 looks the
        /// same as one where pid was never sent.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int plnidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string srcField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string uemailField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The wire name is exactly cn in lower case. The DataContractSerializer matches element
        /// names case-sensitively, so the property name must stay as written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string cn {
            get {
                return this.cnField;
            }
            set {
                // Assigning a new string equal to the current cn still raises cn, because only the
                // reference is compared.
                if ((object.ReferenceEquals(this.cnField, value) != true)) {
                    this.cnField = value;
                    this.RaisePropertyChanged("cn");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string macadd {
            get {
                return this.macaddField;
            }
            set {
                if ((object.ReferenceEquals(this.macaddField, value) != true)) {
                    this.macaddField = value;
                    this.RaisePropertyChanged("macadd");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pid {
            get {
                return this.pidField;
            }
            set {
                // Setting pid to its current value, such as 0 on a new instance, raises no event.
                if ((this.pidField.Equals(value) != true)) {
                    this.pidField = value;
                    this.RaisePropertyChanged("pid");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int plnid {
            get {
                return this.plnidField;
            }
            set {
                if ((this.plnidField.Equals(value) != true)) {
                    this.plnidField = value;
                    this.RaisePropertyChanged("plnid");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string src {
            get {
                return this.srcField;
            }
            set {
                if ((object.ReferenceEquals(this.srcField, value) != true)) {
                    this.srcField = value;
                    this.RaisePropertyChanged("src");
                }
            }
        }
        
        /// <summary>
        /// No format check is made here: any string, including an empty one or null, is stored and
        /// sent as given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Uses the same compare-and-swap subscription loop as TrackingInfoParams, but with this
        /// instance's own handler field, so listeners hear only this UsersPlan's changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
        }
        
        /// <summary>
        /// Protected, so a derived class can raise change events under names of its own; the name
        /// is passed through unchecked.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="cRetCode", Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv")]
    [global::System.SerializableAttribute()]
    public partial class cRetCode : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// Holds unrecognised elements received with a cRetCode, for example extra members the
        /// other side adds to the contract later.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The only data member of cRetCode. It holds whatever string arrives in the ret element,
        /// or null when that element is absent; nothing here interprets the value.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string retField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Serialized under the element name ret, matching the property name exactly.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ret {
            get {
                return this.retField;
            }
            set {
                // The reference test means that assigning an equal but separate string, such as
                // one read from another cRetCode, still raises ret.
                if ((object.ReferenceEquals(this.retField, value) != true)) {
                    this.retField = value;
                    this.RaisePropertyChanged("ret");
                }
            }
        }
        
        /// <summary>
        /// Subscription works as in the other classes: Combine or Remove builds a new list, and
        /// CompareExchange installs it only if no other thread got there first.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
        }
        
        /// <summary>
        /// With no subscribers, a setter on cRetCode costs only the field write and this null test.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="cSubscribeEmail", Namespace="http://schemas.datacontract.org/2004/07/wcfNotificationSrv")]
    [global::System.SerializableAttribute()]
    public partial class cSubscribeEmail : object, System.ComponentModel.INotifyPropertyChanged, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// Holds unrecognised elements received with a cSubscribeEmail, kept so they can be sent
        /// back unchanged.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Stored as plain text; nothing here parses or validates it as an IP address.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IPAddressField;
        
        /// <summary>
        /// An int whose values are not defined in this class. 0 is both the default and an ordinary
        /// value.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int appStatusField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string productNameField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Members without an Order are written in ordinal alphabetical order, so IPAddress comes
        /// before appStatus on the wire, because upper-case letters sort before lower-case ones.
        /// Renaming a member can therefore also move it in the XML.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IPAddressField, value) != true)) {
                    this.IPAddressField = value;
                    this.RaisePropertyChanged("IPAddress");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int appStatus {
            get {
                return this.appStatusField;
            }
            set {
                // Changing appStatus from 0 to 1 raises one appStatus event; setting 1 again
                // raises none.
                if ((this.appStatusField.Equals(value) != true)) {
                    this.appStatusField = value;
                    this.RaisePropertyChanged("appStatus");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string email {
            get {
                return this.emailField;
            }
            set {
                // As with the other strings, an equal but separate string such as a re-typed email
                // address still raises email.
                if ((object.ReferenceEquals(this.emailField, value) != true)) {
                    this.emailField = value;
                    this.RaisePropertyChanged("email");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string productName {
            get {
                return this.productNameField;
            }
            set {
                // productName is stored as given; no check ties it to any known list of names.
                if ((object.ReferenceEquals(this.productNameField, value) != true)) {
                    this.productNameField = value;
                    this.RaisePropertyChanged("productName");
                }
            }
        }
        
        /// <summary>
        /// Compare-and-swap subscription, as in the classes above; each cSubscribeEmail keeps its
        /// own handler list.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, handler3, handler2);
                }
                while ((object.ReferenceEquals(handler, handler2) != true));
            }
        }
        
        /// <summary>
        /// Called only by this class's setters after a field changes, never for ExtensionData.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                // PropertyChangedEventArgs carries only the property name, such as "email", so
                // handlers must read the new value back from the sender.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
