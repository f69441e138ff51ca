namespace EVTATEC.ServObtnFichValidB2B {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NPB4_ObtnFichValidB2B_svc/1", ConfigurationName="ServObtnFichValidB2B.IServObtnFichValidB2B", SessionMode=SessionMode.NotAllowed)]
    public interface IServObtnFichValidB2B {
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NPB4_ObtnFichValidB2B_svc/1/IServObtnFichValidB2B/ObtnFichValid", ReplyAction="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NPB4_ObtnFichValidB2B_svc/1/IServObtnFichValidB2B/ObtnFichValidRes" +
            "ponse")]
        
        [FaultContractAttribute(typeof(EVTATEC.ServObtnFichValidB2B.ExceptionRalnevo), Action="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NPB4_ObtnFichValidB2B_svc/1/IServObtnFichValidB2B/Obtn" +
            "FichValidExceptionRalnevoFault", Name="ExceptionRalnevo", Namespace="http://COD1_V4OutilBase_cpo/1")]
        ParamObtnFichValidSorti ObtnFichValid(ParamObtnFichValidEntre objParamEntre);
    }
}
