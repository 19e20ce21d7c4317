/*
 * Dunning parameters: account info, current and Alt interest rates with the date the Alt rate
 * applies until, each also kept as an OV variant. Interest rates are float, while Mahngebühr is
 * decimal.
 */
using System;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMahnInfo
    {
        IKonto MahnkontoInfo { get; }
        DateTime VerzugszinsenAltBisOV { get; set; }
        float VerzugszinsenAltOV { get; set; }
        float VerzugszinsenOV { get; set; }

        DateTime VerzugszinsenAltBis { get; set; }
        float VerzugszinsenAlt { get; set; }
        float Verzugszinsen { get; set; }

        decimal Mahngebühr { get; set; }
    }
}
