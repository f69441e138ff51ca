namespace EVTATEC.TESTServActivIdMachn {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://OPY1_ServActivIdMachn_svc/1", ConfigurationName="TESTServActivIdMachn.IServActivIdMachn")]
    public interface IServActivIdMachn {
        
        [OperationContractAttribute(Action="http://OPY1_ServActivIdMachn_svc/1/IServActivIdMachn/ConfirmerActivationIdM" +
            "achine", ReplyAction="http://OPY1_ServActivIdMachn_svc/1/IServActivIdMachn/ConfirmerActivationIdM" +
            "achineResponse")]
        
        [FaultContractAttribute(typeof(EVTATEC.TESTServActivIdMachn.ExceptionRalnevoIntrn), Action="http://OPY1_ServActivIdMachn_svc/1/IServActivIdMachn/ConfirmerActivationIdM" +
            "achineExceptionRalnevoIntrnFault", Name="ExceptionRalnevoIntrn", Namespace="http://COD1_V4OutilBase_cpo/1")]
        void ConfirmerActivationIdMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, string _strMotDePasseMachine);
        
        [OperationContractAttribute(Action="http://OPY1_ServActivIdMachn_svc/1/IServActivIdMachn/ActiverIDMachine", ReplyAction="http://OPY1_ServActivIdMachn_svc/1/IServActivIdMachn/ActiverIDMachineResponse" +
            "")]
        
        [FaultContractAttribute(typeof(EVTATEC.TESTServActivIdMachn.ExceptionRalnevoIntrn), Action="http://OPY1_ServActivIdMachn_svc/1/IServActivIdMachn/ActiverIDMachineExceptionRam" +
            "qIntrnFault", Name="ExceptionRalnevoIntrn", Namespace="http://COD1_V4OutilBase_cpo/1")]
        void ActiverIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, ref string _strMotDePasseMachine);
    }
}
