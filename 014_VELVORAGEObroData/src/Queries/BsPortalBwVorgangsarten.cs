/*
 * Holds the fixed process-type names for the BsPortalBw exchange as string constants, each built
 * with nameof so that its value is exactly its own identifier text; renaming a constant therefore
 * also changes the string it stands for.
 */
namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// Values are plain strings and not an enum, so they can be compared directly with text read or
/// sent elsewhere; Papier_1_1000, for example, has the value "Papier_1_1000", with the underscores
/// kept.
/// </summary>
public class BsPortalBwVorgangsarten
{
	/// <summary>
	/// nameof yields the identifier without the class prefix, so the value here is "Ablehnung".
	/// </summary>
	public const string Ablehnung = nameof (Ablehnung);
	public const string Abbruch = nameof (Abbruch);
	public const string Bestandsnachweis = nameof (Bestandsnachweis);
	public const string Bewilligung = nameof (Bewilligung);
	public const string DXF = nameof (DXF);
	public const string Ergänzung = nameof (Ergänzung);
	public const string Fehler = nameof (Fehler);
	public const string Flurstücks_und_Eigentumsnachweis = nameof (Flurstücks_und_Eigentumsnachweis);
	public const string Flurstücks_und_Eigentumsnachweis_mit_Bodenschä = nameof (Flurstücks_und_Eigentumsnachweis_mit_Bodenschä);
	public const string Flurstücksnachweis = nameof (Flurstücksnachweis);
	public const string Flurstücksnachweis_mit_Bodenschätzung = nameof (Flurstücksnachweis_mit_Bodenschätzung);
	public const string Grundstücksnachweis = nameof (Grundstücksnachweis);
	public const string Kartenauschnitt = nameof (Kartenauschnitt);
	public const string Kostenübernahme = nameof (Kostenübernahme);
	public const string NAS = nameof (NAS);
	public const string Papier_1_1000 = nameof (Papier_1_1000);
	public const string Papier_1_2500 = nameof (Papier_1_2500);
	public const string Papier_1_500 = nameof (Papier_1_500);
	public const string Papier = nameof (Papier);
	public const string PDF_1_1000 = nameof (PDF_1_1000);
	public const string PDF_1_2500 = nameof (PDF_1_2500);
	public const string PDF_1_500 = nameof (PDF_1_500);
	public const string PDF = nameof (PDF);
	public const string Rückfrage = nameof (Rückfrage);
	public const string Versandbestätigung = nameof (Versandbestätigung);
	public const string Versenden = nameof (Versenden);
	public const string Berechtigung = nameof (Berechtigung);
	public const string Unbestimmt = nameof(Unbestimmt);
	public const string ServiceBw = nameof(ServiceBw);
}
