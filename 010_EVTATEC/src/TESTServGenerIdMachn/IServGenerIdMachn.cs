namespace EVTATEC.TESTServGenerIdMachn
{
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://OPY1_ServGenerIdMachn_svc/1", ConfigurationName = "TESTServGenerIdMachn.IServGenerIdMachn")]
    public interface IServGenerIdMachn
    {
        [OperationContractAttribute(Action = "http://OPY1_ServGenerIdMachn_svc/1/IServGenerIdMachn/GenererIDMachine", ReplyAction = "http://OPY1_ServGenerIdMachn_svc/1/IServGenerIdMachn/GenererIDMachineResponse"),
            FaultContractAttribute(typeof(ExceptionRalnevoIntrn), Action = "http://OPY1_ServGenerIdMachn_svc/1/IServGenerIdMachn/GenererIDMachine" +
                "ExceptionRalnevoIntrnFault", Name = "ExceptionRalnevoIntrn", Namespace = "http://COD1_V4OutilBase_cpo/1")]
        void GenererIDMachine(
                    ref string _CodeErreur, 
                    string _strNoIntervenant, 
                    string _strIDUtilisateur, 
                    string _strMotDePasse, 
                    ref string _strIDMachine, 
                    ref string _strMotDePasseMachine);
        
        [OperationContractAttribute(Action = "http://OPY1_ServGenerIdMachn_svc/1/IServGenerIdMachn/ConfirmerGenerationIDMachin" +
            "e", ReplyAction = "http://OPY1_ServGenerIdMachn_svc/1/IServGenerIdMachn/ConfirmerGenerationIDMachin" +
            "eResponse")]
        [FaultContractAttribute(typeof(ExceptionRalnevoIntrn), Action = "http://OPY1_ServGenerIdMachn_svc/1/IServGenerIdMachn/Confir" +
                "merGenerationIDMachineExceptionRalnevoIntrnFault", Name = "ExceptionRalnevoIntrn", Namespace = "http://COD1_V4OutilBase_cpo/1")]
        void ConfirmerGenerationIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse);
    }
}
