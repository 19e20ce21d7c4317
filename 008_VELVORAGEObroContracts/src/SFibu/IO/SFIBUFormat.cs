/*
 * Lists the selectable formats with implicit values starting at 0; keine is 0 and the default, so
 * inserting a member shifts the number of every member after it.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum SFIBUFormat
    {
        keine,
        BENDA,
        NKD_F,
        INFOMA,
        INFOMA_DOPPIK,
        CIP,
        SAP,
        AKD_F,
        HIZ2,
        HUEL,
        SAP_MDAT_IDAT,
        SAP_BS,
        SAP_BS_CO,
        KIRP,
        HH,
        HH_DOPPIK,
        XFinanz,
        SAP_RG,
        Zonder,
        ZonderExtern,
    }
}
