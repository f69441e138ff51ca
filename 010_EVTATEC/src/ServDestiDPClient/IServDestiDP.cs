namespace EVTATEC.ServDestiDPClient {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/OPX1_ServTranfMsgFich_svc/1", ConfigurationName="ServDestiDPClient.IServDestiDP")]
    public interface IServDestiDP {
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/InitierEnvoi", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/InitierEnvoiResponse" +
            "")]
        
        [FaultContractAttribute(typeof(EVTATEC.ServDestiDPClient.ExceptionRalnevo), Action="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/InitierEnvoiExceptionRalnevoFault", Name="ExceptionRalnevo", Namespace="http://COD1_V4OutilBase_cpo/1")]
        InitierEnvoiResponse InitierEnvoi(InitierEnvoiRequest request);
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/EnvoyerLotFichier", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/EnvoyerLotFichierResponse" +
            "")]
        
        [FaultContractAttribute(typeof(EVTATEC.ServDestiDPClient.ExceptionRalnevo), Action="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/EnvoyerLotFichierException" +
            "RalnevoFault", Name="ExceptionRalnevo", Namespace="http://COD1_V4OutilBase_cpo/1")]
        EnvoyerLotFichierResponse EnvoyerLotFichier(EnvoyerLotFichierRequest request);
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/CorrellerEnvoyer", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/CorrellerEnvoyerResponse" +
            "")]
        
        [FaultContractAttribute(typeof(EVTATEC.ServDestiDPClient.ExceptionRalnevo), Action="http://www.ralnevo.gouv.qc.ca/OPZ2_ServTranfMsgFich_svc/1/IServDestiEntre/CorrellerEnvoyerExce" +
            "ptionRalnevoFault", Name="ExceptionRalnevo", Namespace="http://COD1_V4OutilBase_cpo/1")]
        CorrellerEnvoyerResponse CorrellerEnvoyer(CorrellerEnvoyerRequest request);
    }
}
