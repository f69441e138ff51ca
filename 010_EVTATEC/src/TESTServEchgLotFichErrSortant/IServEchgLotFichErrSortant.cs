namespace EVTATEC.TESTServEchgLotFichErrSortant
{
    using System;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1", ConfigurationName="TESTServEchgLotFichErrSortant.IServEchgLotFichErrSortant")]
    public interface IServEchgLotFichErrSortant
    {
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichErrSortant/DemanderLot" +
            "", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichErrSortant/DemanderLotR" +
            "esponse")]
        void DemanderLot(ref string _strXmlSortie, ref EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich);
        
        [OperationContractAttribute(Action="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichErrSortant/CorrellerDemand" +
            "er", ReplyAction="http://www.ralnevo.gouv.qc.ca/OPX2_ServEchgLotFichDP_svc/1/IServEchgLotFichErrSortant/CorrellerDemand" +
            "erResponse")]
        void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref EnteteRALNEVO _objEnteteRalnevo);
    }
}
