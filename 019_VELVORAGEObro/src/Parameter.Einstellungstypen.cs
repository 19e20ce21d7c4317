/*
 * Defines setting types nested inside the GEObüro settings record, plus menu entries for external
 * programs. KoStatMitarbeitergruppenIDs stores four lists of employee-group IDs, which the user
 * picks from the GBMitarbeitergruppe table through an SQL-backed editor. GetCollection turns those
 * lists into four KoStat billing groups for the billing module. The enums carry localized
 * descriptions and use GenericEnumConverter for display. ExternesProgramm describes a menu
 * command, and ReadonlyExternesProgramm hides that command's Befehl property from the property
 * grid.
 */
using System;
using System.ComponentModel;

using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Drawing.Design;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro {
	/// <summary>
	///		Programmparameter
	/// </summary>
	public partial class Parameter {

		/// <summary>
		///		Ein Datensatz für alle Einstellungen von GEObüro
		/// </summary>
		public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, VELVORA.GEObüro.Abrechnungsmodule.Base.ISteuerInfo, VELVORA.GEObüro.Contracts.IGEObüroEinstellungen, VELVORA.GEObüro.Contracts.IKoordinatenProcessor, VELVORA.Core.Contracts.IBasisPfad, VELVORA.GEObüro.Contracts.Tagebuch.ITagegeldAutomatikParameter, VELVORA.GEObüro.Abrechnungsmodule.KoStat.IKoStatKonfiguration, VELVORA.GEObüro.Contracts.Tagebuch.ITagebuchParameter, VELVORA.GEObüro.Contracts.IMahnInfo {

			/// <summary>
			///		Zuordnung der Mitarbeitergruppen für die KoStat-Abrechnung
			/// </summary>
			public partial class KoStatMitarbeitergruppenIDs {

				/// <summary>
				/// Each of the four ID properties is filled through SQLSelectEditor, which lists ID
				/// and "Kurzname&lt;TAB&gt;Name" rows from GBMitarbeitergruppe, shows the Name
				/// column and stores the ID column. The default is null, so a category the user
				/// never edits keeps a null array, and GetCollection passes that null on unchanged.
				/// EmptyConverter controls how the array is shown in the grid.
				/// </summary>
				[ml_DisplayName(5441, "ÖBVI - Mitarbeitergruppen")]
				[ml_Description(5442, "GEObüro-Mitarbeitergruppen, deren Stunden als ÖBVI eingelesen werden sollen.")]
				[DefaultValue((string)null)]
				[PropertyOrder(1)]
				[SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "ÖBVI - Mitarbeitergruppen auswählen", true, false)]
				[TypeConverter(typeof(EmptyConverter))]
				[Editor(typeof(SQLSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
				public int[] MitarbeitergruppenIDsÖBVI { get; set; }

				/// <summary>
				/// Same pattern as the ÖBVI list; PropertyOrder 1 to 4 fixes the order of the four
				/// lists in the grid.
				/// </summary>
				[ml_DisplayName(5443, "Ingenieur - Mitarbeitergruppen")]
				[ml_Description(5444, "GEObüro-Mitarbeitergruppen, deren Stunden als Ingenieur eingelesen werden sollen.")]
				[DefaultValue((string)null)]
				[PropertyOrder(2)]
				[SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "Ingenieur - Mitarbeitergruppen auswählen", true, false)]
				[TypeConverter(typeof(EmptyConverter))]
				[Editor(typeof(SQLSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
				public int[] MitarbeitergruppenIDsIngenieur { get; set; }

				[ml_DisplayName(5445, "Techniker - Mitarbeitergruppen")]
				[ml_Description(5446, "GEObüro-Mitarbeitergruppen, deren Stunden als Techniker eingelesen werden sollen.")]
				[DefaultValue((string)null)]
				[PropertyOrder(3)]
				[SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "Techniker - Mitarbeitergruppen auswählen", true, false)]
				[TypeConverter(typeof(EmptyConverter))]
				[Editor(typeof(SQLSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
				public int[] MitarbeitergruppenIDsTechniker { get; set; }

				[ml_DisplayName(5447, "Messgehilfe - Mitarbeitergruppen")]
				[ml_Description(5448, "GEObüro-Mitarbeitergruppen, deren Stunden als Messgehilfe eingelesen werden sollen.")]
				[DefaultValue((string)null)]
				[PropertyOrder(4)]
				[SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "Messgehilfe - Mitarbeitergruppen auswählen", true, false)]
				[TypeConverter(typeof(EmptyConverter))]
				[Editor(typeof(SQLSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
				public int[] MitarbeitergruppenIDsMessgehilfe { get; set; }

				/// <summary>
				/// This flag chooses between outside and inside billing for all four generated
				/// groups at once. It is hidden from the grid, so only code can change it.
				/// </summary>
				[Browsable(false)]
				public bool Aussen { get; set; }

				/// <summary>
				/// Outside billing is the default, so every group built by GetCollection is marked
				/// AußenAbgerechnet unless Aussen is set to false.
				/// </summary>
				public KoStatMitarbeitergruppenIDs() {
					Aussen = true;
				}

				/// <summary>
				/// A fixed placeholder is returned instead of the type name, so any collapsed
				/// display of this object shows "..." rather than a class path.
				/// </summary>
				public override string ToString() {
					return "...";
				}

				/// <summary>
				/// Builds one billing group tagged with Position "KoStat". InnenAbgerechnet and
				/// AußenAbgerechnet are always set to opposite values taken from Aussen. For
				/// example, with Aussen true the result is Innen false and Außen true. The ids
				/// array is assigned as the same reference, not copied, so later edits to the
				/// settings array also show up in the group.
				/// </summary>
				private AbrechnungsmodulKonfiguration.Mitarbeitergruppe CreateMitarbeitergruppe(string kurzname, string name, AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP typ, int[] ids, Guid ident) {
					return new AbrechnungsmodulKonfiguration.Mitarbeitergruppe() {
						Kurzname = kurzname,
						Name = name,
						Position = "KoStat",
						Typ = typ,
						InnenAbgerechnet = !Aussen,
						AußenAbgerechnet = Aussen,
						MitarbeitergruppenIDs = ids,
						Ident = ident
					};
				}

				/// <summary>
				/// Returns a new collection on every call. It holds the ÖBVI, Ingenieur, Techniker
				/// and Messgehilfe groups, each paired with its GRUPPENTYP, its selected IDs and
				/// its fixed Ident value. All four groups are always added, even when their ID
				/// arrays are null or empty.
				/// </summary>
				internal MitarbeitergruppeCollection GetCollection() {
					MitarbeitergruppeCollection gruppen = new MitarbeitergruppeCollection();
					AbrechnungsmodulKonfiguration.Mitarbeitergruppe oebvi = CreateMitarbeitergruppe("ÖBVI", "Tätigkeit eines ÖBVI", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.ÖBVI, MitarbeitergruppenIDsÖBVI, ÖbviIdent);
					AbrechnungsmodulKonfiguration.Mitarbeitergruppe ingenieur = CreateMitarbeitergruppe("Ingenieur", "Tätigkeit eines Ingenieur", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Ingenieur, MitarbeitergruppenIDsIngenieur, IngenieurIdent);
					AbrechnungsmodulKonfiguration.Mitarbeitergruppe techniker = CreateMitarbeitergruppe("Techniker", "Tätigkeit eines Techniker", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Techniker, MitarbeitergruppenIDsTechniker, TechnikerIdent);
					AbrechnungsmodulKonfiguration.Mitarbeitergruppe messgehilfe = CreateMitarbeitergruppe("Messgehilfe", "Tätigkeit eines Messgehilfe", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Messgehilfe, MitarbeitergruppenIDsMessgehilfe, MessgehilfeIdent);
					// Insertion order fixes the order of the groups in the collection: ÖBVI first,
					// Messgehilfe last.
					gruppen.Add(oebvi);
					gruppen.Add(ingenieur);
					gruppen.Add(techniker);
					gruppen.Add(messgehilfe);
					return gruppen;
				}
			}

			/// <summary>
			/// Each enum member is shown through its localized description. The text ID comes
			/// first, and the German fallback text is used when no translation exists.
			/// </summary>
			[TypeConverter(typeof(GenericEnumConverter))]
			public enum ANRECHNUNG {
				[ml_Description(5151, "Nettobetrag")]
				Nettobetrag,
				[ml_Description(5152, "Bruttobetrag")]
				Bruttobetrag,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum ANRECHNUNGAUSGABE {
				/// <summary>
				/// These members use the LocalizedDescription attribute, where the fallback text
				/// comes before the text ID.
				/// </summary>
				[global::LocalizedDescription("Zusammengefasst", 637)]
				Zusammengefasst,
				[global::LocalizedDescription("Einzeln", 638)]
				Einzeln,
				[global::LocalizedDescription("Einzeln rekursiv", 639)]
				Einzeln_rekursiv,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum ANRECHNUNGAUSGABEFORMAT {
				[ml_Description(1680, "Brutto")]
				Brutto,
				[ml_Description(5153, "Netto Ust getrennt")]
				Netto_Ust_getrennt,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum Ansatznummernvergabe {
				[ml_Description(5731, "Fortlaufend")]
				Fortlaufend,
				[ml_Description(5129, "nächste Freie")]
				NächsteFreie,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum AuftragsSortierung {
				[ml_Description(5303, "Aufsteigend")]
				Aufsteigend,
				[ml_Description(5304, "Absteigend")]
				Absteigend,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum ControllingRechnungssummeTyp {
				[ml_Description(1680, "Brutto")]
				Brutto,
				[ml_Description(897, "Netto")]
				Netto,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum EmailMitAnhangTyp {
				[ml_Description(5317, "Fragen")]
				Fragen,
				[ml_Description(5330, "mit Anhang")]
				Mit_Anhang,
				[ml_Description(5331, "ohne Anhang")]
				Ohne_Anhang,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum EmailSpeichernModi {
				[ml_Description(5317, "Fragen")]
				Fragen,
				[ml_Description(5318, "immer")]
				Immer,
				[ml_Description(5319, "nie")]
				Nie,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum Html2Rtf {
				/// <summary>
				/// This member has no description attribute.
				/// </summary>
				Word,
				[ml_Description(12328, "Batch-Datei")]
				BatchDatei,
				[ml_Description(12329, "Intern")]
				Intern,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum LohnexportEnum {
				[ml_Description(242, "Keine")]
				Keine,
				[ml_Description(5353, "LO IMP")]
				LO_IMP,
				[ml_Description(5354, "Papier")]
				Papier,
			}

			[TypeConverter(typeof(GenericEnumConverter))]
			public enum ModulFilter {
				[ml_Description(4510, "Alle")]
				Alle,
				[ml_Description(5143, "Letzte zwei")]
				Letzte_2,
				[ml_Description(12332, "Aktuell")]
				Aktuell,
			}
		}
	}

	/// <summary>
	///		Programm, das von GEObüro aus ausgeführt werden soll
	/// </summary>
	public class ExternesProgramm {
		/// <summary>
		///		Menüname
		/// </summary>
		[ml_DisplayName(5449, "Menüname")]
		[ml_Category(674, "Allgemein")]
		[ml_Description(5450, "Name des Menüeintrags, der im Menü für das auszuführende externe Programm angezeigt werden soll.")]
		public string MenuName { get; set; }

		/// <summary>
		///		Auszuführendes Programm
		/// </summary>
		[ml_DisplayName(5451, "Befehl")]
		[ml_Category(674, "Allgemein")]
		[ml_Description(5452, "Ausführbares Kommando/Datei eingeben.")]
		[Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string Befehl { get; set; }

		/// <summary>
		///		Optionale Parameter, die dem auszuführenden Programm übergeben werden sollen.
		/// </summary>
		[ml_DisplayName(5453, "Parameter")]
		[ml_Category(674, "Allgemein")]
		[ml_Description(5454, "Parameter des Befehls.")]
		public string Parameter { get; set; }

		/// <summary>
		///		Icon
		/// </summary>
		[DisplayName("Icon-Pfad")]
		[ml_Category(674, "Allgemein")]
		[Description("Menü-Icon Pfad zu einer Datei vom Dateityp BMP, GIF, EXIF, JPG, PNG, ICO und TIFF")]
		[Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string IconPath { get; set; }

		/// <summary>
		///		Gibt das Externe Programm als Zeichenkette zurück
		/// </summary>
		/// <returns>Menüname des Externen Programms</returns>
		public override string ToString() {
			// The menu name is used as the display text, so an entry without a MenuName shows as
			// null or empty in lists.
			return MenuName;
		}
	}

	/// <summary>
	///		Programm, das von GEObüro aus ausgeführt werden soll
	/// </summary>
	public class ReadonlyExternesProgramm : ExternesProgramm {

		/// <summary>
		///		Auszuführendes Programm
		/// </summary>
		[Browsable(false)]
		public override string Befehl {
			// Befehl is overridden only so that Browsable(false) can hide it in the property grid.
			// Reading and writing still go straight to the base property, so the command stays
			// settable from code.
			get {
				return base.Befehl;
			}
			set {
				base.Befehl = value;
			}
		}
	}
}
