namespace EVTATEC.TESTServEchgLotFichDPEntrant {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1", ConfigurationName="TESTServEchgLotFichDPEntrant.IDestinataireEntrant")]
    public interface IDestinataireEntrant {
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1/IDestinataireEntrant/Initi" +
            "erEnvoi", ReplyAction="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1/IDestinataireEntrant/Initi" +
            "erEnvoiResponse")]
        void InitierEnvoi(ref string _strXmlSortie, ref EnteteRALNEVO _objEntete);

        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1/IDestinataireEntrant/Envoy" +
            "erLotFichier", ReplyAction="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1/IDestinataireEntrant/Envoy" +
            "erLotFichierResponse")]
        void EnvoyerLotFichier(string _strXmlEntree, byte[] _bytContFich, ref string _strXmlSortie, ref EnteteRALNEVO _objEntete);

        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1/IDestinataireEntrant/Corre" +
            "llerEnvoyer", ReplyAction="http://www.ralnevo.gouv.qc.ca/OOA2_ServTranfMsgFich_svc/1/IDestinataireEntrant/Corre" +
            "llerEnvoyerResponse")]
        void CorrellerEnvoyer(string _strXmlEntree, ref string _strXmlSortie, ref EnteteRALNEVO _objEntete);
    }
}
