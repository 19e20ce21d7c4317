/*
 * Maps each billing-kind GUID to the calculation object that handles it, and groups those GUIDs
 * into kinds such as taxes, sums, discounts and incidental costs. The GUIDs are string constants.
 * createBerechnung switches on Guid.ToString(), which yields the lowercase hyphenated form, so the
 * constants must keep that exact spelling or they will never match. The constructor records the
 * first instance in Instance, fills HiddenGuids and sets a fixed date. ResetBerechnungen clears
 * the static running totals that UnterlagenConverter and the Gebühren-Nebenkosten calculations
 * share. The static Is…Guid helpers compare plain strings and return false for null or for any
 * value written in a different format.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.Core.ComponentModel;
	using System;
	using VELVORA.Core.Contracts;
	using VELVORA.Core;
	using s2industries.ZUGFeRD;
	using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
	using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
	using VELVORA.GEObüro.IO;
	using VELVORA.GEObüro.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;
	using VELVORA.GEObüro.Contracts.IO;
	using VELVORA.GEObüro.ML;

	public class StandardAbrechnungsmodul : Abrechnungsmodul
	{
		/// <summary>
		/// Holds the first instance constructed; later constructions leave it unchanged.
		/// </summary>
		public static StandardAbrechnungsmodul Instance;
		/// <summary>
		/// Compared as ordinal, case-sensitive strings both in createBerechnung and in the Is…Guid
		/// helpers, so callers must pass the lowercase hyphenated text form.
		/// </summary>
		public const string GaebGuid = "d3536567-52f2-45c4-babd-df65546d2371";
		public const string GaebInfoGuid = "34f38ad2-0f4a-49ea-a40f-b1b0379fe899";
		public const string GaebBoQInfoGuid = "87620dda-412a-48d2-9dca-000063150d34";
		public const string GaebBoQBodyGuid = "e0888cde-60c7-4e96-976d-79468cc6eccb";
		public const string GaebBoQBodyItemGuid = "07fa5319-4a16-4bb7-85ea-2439190ac031";
		public const string GaebBoQBodyMarkupItemGuid = "d542057b-3e3a-4400-afcb-af0ff8df7bed";
		public const string GaebTextGuid = "359405ea-0656-416e-843b-6914d587b450";
		public const string GaebKommentarGuid = "33c0d459-e1f3-42f5-b49d-c09a71bf0b7b";		
		public const string ArtikelsummeGuid = "57db4c72-736c-4961-9f76-ee064a498eff";		
		public const string GesamtsummeGuid = "9d860ba8-8704-4e62-882f-7da1ee534a7b";		
		public const string SummeUstFreiGuid = "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30";	
		public const string SummeUstNormalNettoGuid = "b2b6ebc9-376c-4598-ac5d-727bcf3da81a";
		public const string SummeUstVerringertNettoGuid = "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4"; 
		public const string SummeUstNormalBruttoGuid = "4e529120-40d0-4e87-bf6f-d7bbf4f25205";
		public const string SummeUstVerringertBruttoGuid = "916538db-fe18-49d1-b126-fc44576f4e8b";
		public const string ZwischensummeErlöseUstGuid = "5f606c82-2d8b-45d1-b12b-960258473187";
		public const string ZwischensummeAuslagenUstGuid = "be7d2149-8daa-4eac-910d-778a72188aad";
		public const string ZwischensummeErlöseFreiGuid = "1d4c830d-0f12-42ef-a208-02b2860e2da6";
		public const string ZwischensummeAuslagenFreiGuid = "e0fa2fec-2b42-4077-9aeb-897d5f171842";
		public const string UstNormalGuid = "ad2a3a41-9f65-44b4-8acf-b31085efcf4b";
		public const string UstVerringertGuid = "f2c5cac4-a65d-4b79-b05f-4cb206df0cae";
		public const string ÜbernahmeGebührenNebenkostenAuslagenFreiGuid = "9fdd9b73-7618-401b-94c8-1f688a6b1c23";
		public const string ÜbernahmeGebührenNebenkostenAuslagenUstGuid = "1c697bbb-075f-4fea-bdc9-feb09d8ca246";
		public const string ÜbernahmeGebührenNebenkostenErlöseFreiGuid = "8357e485-7dc9-4384-a83a-1c8358441842";
		public const string ÜbernahmeGebührenNebenkostenErlöseUstGuid = "e037250b-b47c-41fa-86e3-99524e4da863";
		public const string UnterlagenGebührenNebenkostenAuslagenFreiGuid = "d5aeb08b-5599-4182-942e-5e8f2c99205e";
		public const string UnterlagenGebührenNebenkostenAuslagenUstGuid = "ebd9bc6b-07eb-4377-a542-974d5396a0b9";
		public const string UnterlagenGebührenNebenkostenErlöseFreiGuid = "e6567f9f-61f3-44d2-bdc3-54265a4a4b3e";
		public const string UnterlagenGebührenNebenkostenErlöseUstGuid = "d82c331e-2db6-4b7e-a958-d14558afd567";
		public const string NebenkostenGuid = "9c3961e5-e873-4bc9-a0ee-83276fb202d5";
		public const string NebenkostenErlöseNormalGuid = "58fa3cc6-bb94-4359-985b-76bad71b9b94";
		public const string NebenkostenErlöseFreiGuid = "2c192939-07d1-497b-9396-a38ed9db53de";
		public const string NebenkostenAuslagenNormalGuid = "6577caa2-e1fe-4f58-8644-a74c7c6f2141";
		public const string NebenkostenAuslagenFreiGuid = "038e4163-e038-4f17-85fb-72c148c0e61b";
		public const string ZeitabrechnungGuid ="72de8ba8-f8dd-426c-8438-a4aa15f54d0c";
		public const string RabattGuid = "a983619f-da56-402b-abcd-94ed9a1c8523";
		public const string ErlösRabattNGuid = "d089f3a7-04e0-4e0a-bf58-ea94ae1af103";
		public const string ErlösRabattVGuid = "f1e31971-3fbe-4511-a29b-4588cfdf722f";
		public const string AufteilungGuid = "261fd4f0-d19f-4466-b3d4-6de606291a81";
		public const string GesamtAufteilungGuid = "23448a2e-0125-4a29-96a1-580267aa433d";
		public const string VorschussAbschlagGuid = "c8d24009-febd-4f6a-bcc3-66fe7b0fa671";
		public const string SkontoGuid = "eac5e655-5b0b-4fff-aec1-0b5997d03aaa";
		public const string SkontoUstGuid = "6873ca37-c73c-40aa-b65c-de87efad5de1";
		public const string RundungGuid = "dd1f8614-4171-4b76-9808-71b552c9152c";
		public const string ZwischensummeGuid = "4bc36b0b-7ddd-47f8-9b0c-17fd04986014";
		public const string GruppenSummenGuid = "993338d0-284e-474c-be84-fe2ca294daf6";
		public const string GruppenZusammenfassungGuid = "4a7fa96b-ffcb-4f63-aff2-67d85152a731";
		public const string FreierTextUstFrei = "62244b7b-6d8b-4355-baf5-26874e587982";
		public const string FreierTextUstNormal = "2488f152-913d-4229-904a-9b26acba5849";
		public const string FreierTextUstVerringert = "0c5e2467-574d-4588-b03c-b6c75b7abd6f";
		public const string ÜberschriftUstFreiGuid = "2e403aaa-4947-469d-aa08-1301333c65f5";
		public const string ÜberschriftUstNormalGuid = "bde47294-6238-4ef3-a16b-e6b3f642cea1";
		public const string ÜberschriftUstVerringertGuid = "efdc361c-92b5-406c-9905-e3d1aac59b70";
		public const string TrennlinieUstFreiGuid = "6c0797f0-eb7e-4e38-9600-9bd5105d2e39";
		public const string TrennlinieUstNormalGuid = "ed4dd1a0-4945-4cf6-b922-03aed9a9b47d";
		public const string TrennlinieUstVerringertGuid = "28d83d56-0d8a-42b0-ab8a-9b0e09e85e60";

		/// <summary>
		/// The getter returns the localized text for key 1098, falling back to "Standard"; the
		/// setter discards any assigned value, so the name cannot be changed.
		/// </summary>
		[ml_DefaultValue(1098, "Standard")]
		public override string Name { get => ml.ml_string(1098, "Standard"); set { } }

		/// <summary>
		/// Counts as licensed if the base class says so, or if the license manager has the BSSQLLV
		/// module flag set.
		/// </summary>
		public override bool IsLizenziert => base.IsLizenziert || GEObüroMain.LizenzManager.Module.BSSQLLV;

		/// <summary>
		/// Protected, so only subclasses can create instances; each of them runs this setup.
		/// </summary>
		protected StandardAbrechnungsmodul()
		{
			if (Instance is null)
			{
				Instance = this;
			}

			// Covers the sum, tax, discount, split, incidental-cost, rounding, advance, Skonto and
			// GAEB kinds. NebenkostenGuid, ZeitabrechnungGuid, ErlösRabattNGuid, ErlösRabattVGuid
			// and the free-text, heading and separator GUIDs are not in this list.
			HiddenGuids = new string[] {
				GesamtsummeGuid,
				SummeUstFreiGuid,
				SummeUstNormalNettoGuid,
				SummeUstVerringertNettoGuid,
				SummeUstNormalBruttoGuid,
				SummeUstVerringertBruttoGuid,
				UstNormalGuid,
				UstVerringertGuid,
				RabattGuid,
				AufteilungGuid,
				GesamtAufteilungGuid,
				ArtikelsummeGuid,
				ZwischensummeErlöseFreiGuid,
				ZwischensummeErlöseUstGuid,
				ZwischensummeAuslagenFreiGuid,
				ZwischensummeAuslagenUstGuid,
				NebenkostenAuslagenFreiGuid,
				NebenkostenAuslagenNormalGuid,
				NebenkostenErlöseFreiGuid,
				NebenkostenErlöseNormalGuid,
				ÜbernahmeGebührenNebenkostenAuslagenFreiGuid,
				ÜbernahmeGebührenNebenkostenAuslagenUstGuid,
				ÜbernahmeGebührenNebenkostenErlöseUstGuid,
				ÜbernahmeGebührenNebenkostenErlöseFreiGuid,
				UnterlagenGebührenNebenkostenAuslagenFreiGuid,
				UnterlagenGebührenNebenkostenAuslagenUstGuid,
				UnterlagenGebührenNebenkostenErlöseFreiGuid,
				UnterlagenGebührenNebenkostenErlöseUstGuid,
				ZwischensummeGuid,
				GruppenSummenGuid,
				RundungGuid,
				VorschussAbschlagGuid,
				SkontoGuid,
				SkontoUstGuid,
				GruppenZusammenfassungGuid,
				GaebGuid,
                GaebBoQBodyItemGuid,
				GaebBoQBodyMarkupItemGuid,
                GaebBoQInfoGuid,
                GaebBoQBodyGuid,
                GaebKommentarGuid,
                GaebTextGuid,
                GaebInfoGuid
            };

			// DatumInkraft copies Datum, so both always start with the same fixed date string.
			Datum = "01.01.1900";
			DatumInkraft = Datum;
		}

		/// <summary>
		/// The base reset runs first. The four static totals are zeroed only while Phase is 0; in
		/// any other phase they keep accumulating across calculations.
		/// </summary>
		public override void ResetBerechnungen()
		{
			base.ResetBerechnungen();
			if (AbrechnungsartBerechnung.Phase == 0)
			{
				ÜbernahmeBerechnung.GesamtÜbernameBetrag = 0;
				UnterlagenBerechnung.GesamtUnterlagenBetrag = 0;
				Standard.ÜbernahmeGebührenNebenkostenBerechnung.GesamtÜbernahmeBetrag = 0;
				Standard.UnterlagenGebührenNebenkostenBerechnung.GesamtUnterlagenBetrag = 0;
			}
		}

		/// <summary>
		/// Builds a new calculation object on every call. Every branch assigns one, so the result
		/// is never null.
		/// </summary>
		protected override AbrechnungsartBerechnung createBerechnung(Guid abrechnungsartGuid)
		{
			AbrechnungsartBerechnung berechnung = null;

			switch (abrechnungsartGuid.ToString())
			{
				case GesamtAufteilungGuid:
				{
					berechnung = new Standard.GesamtAufteilungsBerechnung();
					break;
				}

				case AufteilungGuid:
				{
					berechnung = new Standard.AufteilungsBerechnung();
					break;
				}

				case RabattGuid:
				{
					berechnung = new Standard.RabattBerechnung();
					break;
				}

				// Both revenue-discount GUIDs get the same class; this switch draws no distinction
				// between them.
				case ErlösRabattNGuid:
				{
					berechnung = new Standard.ErlösRabattBerechnung();
					break;
				}

				case ErlösRabattVGuid:
				{
					berechnung = new Standard.ErlösRabattBerechnung();
					break;
				}

				// The package GUID yields a container whose Guids name the four incidental-cost
				// sub-kinds. Each of those sub-kinds maps to NebenkostenBerechnung in the next
				// case.
				case NebenkostenGuid:
				{
					berechnung = new PackageBerechnung();
					((PackageBerechnung)berechnung).Guids = new string[] {
						NebenkostenAuslagenNormalGuid,
						NebenkostenAuslagenFreiGuid,
						NebenkostenErlöseFreiGuid,
						NebenkostenErlöseNormalGuid
					};
					break;
				}

				case NebenkostenAuslagenFreiGuid:
				case NebenkostenAuslagenNormalGuid:
				case NebenkostenErlöseFreiGuid:
				case NebenkostenErlöseNormalGuid:
				{
					berechnung = new Standard.NebenkostenBerechnung();
					break;
				}

				case UstNormalGuid:
				case UstVerringertGuid:
				{
					berechnung = new Standard.UmsatzsteuerBerechnung();
					break;
				}

				case GesamtsummeGuid:
				{
					berechnung = new Standard.GesamtSummenBerechnung();
					break;
				}

				// The tax-free sum is handled with the gross sums here, not with the net sums
				// below.
				case SummeUstNormalBruttoGuid:
				case SummeUstVerringertBruttoGuid:
				case SummeUstFreiGuid:
				{
					berechnung = new Standard.BruttoSummenBerechnung();
					break;
				}

				// The four revenue and expense subtotals share SummenBerechnung. The plain
				// ZwischensummeGuid gets ZwischensummenBerechnung further down instead.
				case SummeUstVerringertNettoGuid:
				case SummeUstNormalNettoGuid:
				case ZwischensummeErlöseUstGuid:
				case ZwischensummeErlöseFreiGuid:
				case ZwischensummeAuslagenFreiGuid:
				case ZwischensummeAuslagenUstGuid:
				{
					berechnung = new Standard.SummenBerechnung();
					break;
				}
				case ArtikelsummeGuid:
					berechnung = new Standard.ArtikelSumme();
					break;
				
				case VorschussAbschlagGuid:
				{
					berechnung = new Standard.VorschussAbschlagBerechnung();
					break;
				}

				// Both Skonto kinds use the base class, whereas VorschussAbschlagGuid uses
				// VorschussAbschlagBerechnung.
				case SkontoGuid:
				case SkontoUstGuid:
				{
					berechnung = new Standard.VorschussAbschlagBaseBerechnung();
					break;
				}

				case ZeitabrechnungGuid:
				{
					berechnung = new Standard.MitarbeitergruppenZeitabrechnung();
					break;
				}

				case RundungGuid:
				{
					berechnung = new Standard.VARundungsBerechnung();
					break;
				}

				case ZwischensummeGuid:
				{
					berechnung = new Standard.ZwischensummenBerechnung();
					break;
				}

				case GruppenSummenGuid:
				{
					berechnung = new Standard.GruppenSummenBerechnung();
					break;
				}

				case GruppenZusammenfassungGuid:
				{
					berechnung = new Standard.GruppenZusammenfassung();
					break;
				}

				case FreierTextUstFrei:
				case FreierTextUstNormal:
				case FreierTextUstVerringert:
				{
					berechnung = new FreierText();
					break;
				}

				case ÜbernahmeGebührenNebenkostenAuslagenFreiGuid:
				case ÜbernahmeGebührenNebenkostenAuslagenUstGuid:
				case ÜbernahmeGebührenNebenkostenErlöseFreiGuid:
				case ÜbernahmeGebührenNebenkostenErlöseUstGuid:
				{
					berechnung = new Standard.ÜbernahmeGebührenNebenkostenBerechnung();
					break;
				}

				case UnterlagenGebührenNebenkostenAuslagenFreiGuid:
				case UnterlagenGebührenNebenkostenAuslagenUstGuid:
				case UnterlagenGebührenNebenkostenErlöseFreiGuid:
				case UnterlagenGebührenNebenkostenErlöseUstGuid:
				{
					berechnung = new Standard.UnterlagenGebührenNebenkostenBerechnung();
					break;
				}
                // Heading rows get a calculation without bookings.
                case ÜberschriftUstNormalGuid:
				case ÜberschriftUstVerringertGuid:
				case ÜberschriftUstFreiGuid:
				{
					berechnung = new BuchungsfreieBerechnung();
					break;
				}
                case TrennlinieUstNormalGuid:
                case TrennlinieUstVerringertGuid:
                case TrennlinieUstFreiGuid:
                {
	                berechnung = new Standard.TrennlinienBerechnung();
	                break;
                }
                // Each GAEB element kind has its own calculation class.
                case GaebInfoGuid:
	                berechnung = new Standard.GaebInfoBerechnung();
	                break;
                case GaebBoQInfoGuid:
	                berechnung = new Standard.GaebBoQInfoBerechnung();
	                break;
                case GaebBoQBodyGuid:
	                berechnung = new Standard.GaebBoQBodyBerechnung();
	                break;
                case GaebBoQBodyItemGuid:
	                berechnung = new Standard.GaebBoQBodyItemBerechnung();
	                break;
				case GaebBoQBodyMarkupItemGuid:
					berechnung = new Standard.GaebBoQBodyMarkupItemBerechnung();
					break;
                case GaebTextGuid:
	                berechnung = new Standard.GaebTextBerechnung();
	                break;
                case GaebKommentarGuid:
	                berechnung = new Standard.GaebKommentarBerechnung();
	                break;
				// Any GUID without a case falls back to a single-position calculation. A newly
				// added constant without its own case lands here silently.
				default:
				{
					berechnung = new EinzelPositionsBerechnung();
					break;
				}
			}

			return berechnung;
		}

		/// <summary>
		/// Covers only the normal and reduced tax rows, not the tax-dependent sums.
		/// </summary>
		public static bool IsUstGuid(string guid) 
			=> guid == UstNormalGuid || guid == UstVerringertGuid;

		public static bool IsAufteilungGuid(string guid) 
			=> guid == AufteilungGuid || guid == GesamtAufteilungGuid;

		/// <summary>
		/// Includes the package GUID as well as its four sub-kinds.
		/// </summary>
		public static bool IsNebenkostenGuid(string guid) 
			=> guid == NebenkostenGuid || guid == NebenkostenAuslagenFreiGuid || guid == NebenkostenAuslagenNormalGuid || guid == NebenkostenErlöseFreiGuid || guid == NebenkostenErlöseNormalGuid;

		public static bool IsFreierTextGuid(string guid) 
			=> guid == FreierTextUstFrei || guid == FreierTextUstNormal || guid == FreierTextUstVerringert;

		/// <summary>
		/// Includes both revenue-discount variants as well as the general discount.
		/// </summary>
		public static bool IsRabattGuid(string guid) 
			=> guid == RabattGuid || guid == ErlösRabattNGuid || guid == ErlösRabattVGuid;

		public static bool IsÜberschriftenGuid(string guid) 
			=> guid == ÜberschriftUstFreiGuid || guid == ÜberschriftUstNormalGuid || guid == ÜberschriftUstVerringertGuid;

		/// <summary>
		/// Group sums and group summaries count as sums. All subtotal GUIDs are included through
		/// IsZwischensummeGuid.
		/// </summary>
		public static bool IsSummeGuid(string guid) 
			=> guid == ArtikelsummeGuid || guid == GruppenSummenGuid || guid == GruppenZusammenfassungGuid || guid == GesamtsummeGuid || guid == SummeUstFreiGuid || guid == SummeUstNormalBruttoGuid || guid == SummeUstNormalNettoGuid || guid == SummeUstVerringertBruttoGuid || guid == SummeUstVerringertNettoGuid || IsZwischensummeGuid(guid);

		public static bool IsZwischensummeGuid(string guid) 
			=> guid == ZwischensummeGuid || guid == ZwischensummeAuslagenFreiGuid || guid == ZwischensummeAuslagenUstGuid || guid == ZwischensummeErlöseFreiGuid || guid == ZwischensummeErlöseUstGuid;

        public static bool IsTrennlinienGuid(string guid)
	        => guid == TrennlinieUstFreiGuid || guid == TrennlinieUstNormalGuid || guid == TrennlinieUstVerringertGuid;
    }
}
