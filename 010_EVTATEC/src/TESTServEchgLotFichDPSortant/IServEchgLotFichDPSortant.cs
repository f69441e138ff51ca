namespace EVTATEC.TESTServEchgLotFichDPSortant {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1", ConfigurationName="TESTServEchgLotFichDPSortant.IServEchgLotFichDPSortant")]
    public interface IServEchgLotFichDPSortant {
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichDPSort" +
            "ant/DemanderLot", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichDPSort" +
            "ant/DemanderLotResponse")]
        
        void DemanderLot(ref string _strXmlSortie, ref EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich);
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichDPSort" +
            "ant/CorrellerDemander", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichDPSort" +
            "ant/CorrellerDemanderResponse")]
        void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref EnteteRALNEVO _objEnteteRalnevo);
    }
}
