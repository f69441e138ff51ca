namespace EVTATEC.TESTServEchgLotFichECSortant
{
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1", ConfigurationName = "TESTServEchgLotFichECSortant.IServEchgLotFichECSortant")]
    public interface IServEchgLotFichECSortant
    {
        [OperationContractAttribute(Action = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichECSortant/DemanderLot", ReplyAction = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichECSortant/DemanderLotR" +
            "esponse")]
        void DemanderLot(ref string _strXmlSortie, ref EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich);

        [OperationContractAttribute(Action = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichECSortant/CorrellerDemande" +
            "r", ReplyAction = "http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichECSortant/CorrellerDemande" +
            "rResponse")]
        void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref EnteteRALNEVO _objEnteteRalnevo);
    }
}
