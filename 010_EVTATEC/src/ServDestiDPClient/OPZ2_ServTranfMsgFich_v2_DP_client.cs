namespace EVTATEC.ServDestiDPClient {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnteteRALNEVO", Namespace="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1")]
    public partial class EnteteRALNEVO : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdEntIntvnEchgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoDevprLogclField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoEchgFichField;
        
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
        public string NoDevprLogcl {
            get {
                return this.NoDevprLogclField;
            }
            set {
                if ((object.ReferenceEquals(this.NoDevprLogclField, value) != true)) {
                    this.NoDevprLogclField = value;
                    this.RaisePropertyChanged("NoDevprLogcl");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExceptionRalnevo", Namespace="http://COD1_V4OutilBase_cpo/1")]
    public partial class ExceptionRalnevo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string MessageField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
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
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InitierEnvoi", WrapperNamespace="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1", IsWrapped=true)]
    public partial class InitierEnvoiRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1", Order=0)]
        public EVTATEC.ServDestiDPClient.EnteteRALNEVO _objEnteteRALNEVO;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1", Order=1)]
        public string _strErreur;
        
        public InitierEnvoiRequest() {
        }
        
        public InitierEnvoiRequest(EVTATEC.ServDestiDPClient.EnteteRALNEVO _objEnteteRALNEVO, string _strErreur) {
            this._objEnteteRALNEVO = _objEnteteRALNEVO;
            this._strErreur = _strErreur;
        }
    }
}
