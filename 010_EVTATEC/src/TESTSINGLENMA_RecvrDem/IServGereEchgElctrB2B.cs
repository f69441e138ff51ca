namespace EVTATEC.TESTSINGLENMA_RecvrDem {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NMA5_GereEchgElctrB2B_svc/1", ConfigurationName="TESTSINGLENMA_RecvrDem.IServGereEchgElctrB2B", SessionMode=SessionMode.NotAllowed)]
    public interface IServGereEchgElctrB2B {
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NMA5_GereEchgElctrB2B_svc/1/IServGereEchgElc" +
            "trB2B/TransmettreElctrDem", ReplyAction="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NMA5_GereEchgElctrB2B_svc/1/IServGereEchgElc" +
            "trB2B/TransmettreElctrDemResponse")]
        
        [FaultContractAttribute(typeof(EVTATEC.TESTSINGLENMA_RecvrDem.ExceptionRalnevo), Action="http://www.ralnevo.gouv.qc.ca/RALNEVO.RFP.NMA5_GereEchgElctrB2B_svc/1/IServGereEchgElc" +
            "trB2B/TransmettreElctrDemExceptionRalnevoFault", Name="ExceptionRalnevo", Namespace="http://COD1_V4OutilBase_cpo/1")]
        ParamTrnsmElctrDemSorti TransmettreElctrDem(ParamTrnsmElctrDemEntre objParamEntre);
    }
}
