namespace EVTATEC.TESTServEchgLotFichExplnSortant {
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnteteRALNEVO", Namespace="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1")]
    public class EnteteRALNEVO : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdEntIntvnEchgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoEchgFichField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypEntIntvnEchgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EtatEchgFichField;
        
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
        public string IdEntIntvnEchg {
            get {
                return this.IdEntIntvnEchgField;
            }
            set {
                if ((object.ReferenceEquals(this.IdEntIntvnEchgField, value) != true)) {
                    this.IdEntIntvnEchgField = value;
                    this.RaisePropertyChanged("IdEntIntvnEchg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NoEchgFich {
            get {
                return this.NoEchgFichField;
            }
            set {
                if ((object.ReferenceEquals(this.NoEchgFichField, value) != true)) {
                    this.NoEchgFichField = value;
                    this.RaisePropertyChanged("NoEchgFich");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TypEntIntvnEchg {
            get {
                return this.TypEntIntvnEchgField;
            }
            set {
                if ((object.ReferenceEquals(this.TypEntIntvnEchgField, value) != true)) {
                    this.TypEntIntvnEchgField = value;
                    this.RaisePropertyChanged("TypEntIntvnEchg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string EtatEchgFich {
            get {
                return this.EtatEchgFichField;
            }
            set {
                if ((object.ReferenceEquals(this.EtatEchgFichField, value) != true)) {
                    this.EtatEchgFichField = value;
                    this.RaisePropertyChanged("EtatEchgFich");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServEchgLotFichExplnSortantClient : System.ServiceModel.ClientBase<IServEchgLotFichExplnSortant>, IServEchgLotFichExplnSortant {
        
        public ServEchgLotFichExplnSortantClient() {
        }
        
        public ServEchgLotFichExplnSortantClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServEchgLotFichExplnSortantClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServEchgLotFichExplnSortantClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServEchgLotFichExplnSortantClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void DemanderLot(ref string _strXmlSortie, ref EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich) {
            base.Channel.DemanderLot(ref _strXmlSortie, ref _objEnteteRalnevo, ref _bytContFich);
        }
        
        public void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref EnteteRALNEVO _objEnteteRalnevo) {
            base.Channel.CorrellerDemander(_strXmlEntre, ref _strXmlSorti, ref _objEnteteRalnevo);
        }
    }
}
