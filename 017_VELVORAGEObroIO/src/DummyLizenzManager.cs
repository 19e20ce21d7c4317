/*
 * Implements ILizenzManager with fixed values: one access license, BSSINGLE and IsBenutzerLizenz
 * false, no password, and "Dummy" for names and the computer.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO;

public partial class DummyLizenzManager: ILizenzManager
{
    public int AnzahlZugriffsLizenzen => 1;

    public bool BSSINGLE => false;

    public string BueroKurzname => "Dummy";
    public string? Pwd => null;

    public string BueroName => "Dummy";

    public string ComputerId => "Dummy";
    public string[] Computers => ["Dummy"];

    public event EventHandler? LizenzChanged;

    public bool IsBenutzerLizenz => false;
}
