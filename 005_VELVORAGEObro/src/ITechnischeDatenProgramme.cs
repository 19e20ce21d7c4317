/*
 * Holds an AutoZip flag plus a read-only collection of technical programs.
 */
namespace VELVORA.GEObüro
{
	public interface ITechnischeDatenProgramme
	{
		bool AutoZip { get; set; }
		Collections.TechnischesProgrammCollection Programm { get; }
	}
}
