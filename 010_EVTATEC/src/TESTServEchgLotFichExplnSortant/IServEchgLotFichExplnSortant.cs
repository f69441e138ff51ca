namespace EVTATEC.TESTServEchgLotFichExplnSortant
{
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1", ConfigurationName = "TESTServEchgLotFichExplnSortant.IServEchgLotFichExplnSortant")]
    public interface IServEchgLotFichExplnSortant
    {
        [OperationContractAttribute(Action = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichExplnSortant/DemanderLot" +
            "", ReplyAction = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichExplnSortant/DemanderLotR" +
            "esponse")]
        void DemanderLot(ref string _strXmlSortie, ref EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich);

        [OperationContractAttribute(Action = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichExplnSortant/CorrellerD" +
            "emander", ReplyAction = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichExplnSortant/CorrellerD" +
            "emanderResponse")]
        void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref EnteteRALNEVO _objEnteteRalnevo);
    }
}
