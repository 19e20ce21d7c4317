using System;

namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// The licence control of an installation: its serial, its server and the office it is
    /// licensed to.
    /// </summary>
    public interface IKontrolle
    {
        string SerialID { get; }
        string Url { get; }
        void Save();
        string GetBuroName(string computerId);
        string GetBuroKurzname(string computerId);
        DateTime? GetLocalCheckState();
    }
}
