/*
 * A KOBerechnung that implements IKostenordnungsBerechnung and adds no members of its own.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
	using System.Diagnostics.CodeAnalysis;

	public class TextPosition : KOBerechnung, IKostenordnungsBerechnung
	{
		public TextPosition()
		{ }
	}
}
