/*
 * An editable address view for a single data row, built as a partial class from a large set of
 * layout, docking and editor controls. SetColumn is its way of writing values by column name:
 * names such as telefon, fax, handy, email and web become entries in the communication list, and
 * any other name is written into the current bound row. Values can either replace what is there or
 * only fill empty fields. The Settings property gets and sets configuration through the child
 * controls, and skips the setter while the control is in design mode. Several sub-views are held
 * as Lazy fields, so each one is built only when first used.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Export;
using VELVORA.Biometrics;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.XML;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.NLog;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Windows.Accounting;
using VELVORA.GEObüro.Windows.Adresse.Auftrag;
using VELVORA.XmlSerializer;
using s2industries.ZUGFeRD;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	public partial class GBAdresse
		: ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, VELVORA.Core.Forms.IKonfigurierbarerDialog {
		
		#region private Member

		/// <summary>
		/// Supplies the ExceptControls list that the ISettingItemGenerator implementation below
		/// hands out, so it must be assigned before that member is read.
		/// </summary>
		private GEObüro.Forms.Settings.ControlPathProviderGenerator controlPathProviderGenerator;
		/// <summary>
		/// Static, so one image list is shared by every GBAdresse instance. It starts as null.
		/// </summary>
		public static ImageList ImgList = null;

		private GBDateTimePicker GebDatum;
		private VELVORA.Core.Forms.GBPanel panel1;
		private GBGroupBox groupInfo;
		private VELVORA.Core.Forms.Controls.GBTextBox AnzRechnungen;
		private VELVORA.Core.Forms.Controls.GBTextBox AnzAufträge;
		private ContextMenu contextMenu1;
		private MenuItem menuPLZAutomatik;
		/// <summary>
		/// A public const, so its value is compiled into any caller that uses it rather than read
		/// from this class at run time.
		/// </summary>
		public const string ClipboardTableName = "Adresse";
		/// <summary>
		/// Read once for each instance when the instance is constructed, using the permission key
		/// "AdresseTB", and never replaced because it is readonly.
		/// </summary>
		private readonly GBZugriffsrecht zugriffsrechtAdresse = ZugriffsrechteBL.GetZugriffsrecht("AdresseTB");
		/// <summary>
		/// Maps an object key to the action to run for it.
		/// </summary>
		private Dictionary<object, Action> dictPageSelection;
		/// <summary>
		/// Each Lazy sub-view is built on its first Value access and kept afterwards, so a page
		/// that is never opened costs nothing. The fields are readonly, so the Lazy wrapper itself
		/// is never swapped.
		/// </summary>
		private readonly Lazy<GBVorgangsliste> createVorgangsliste;
		private readonly Lazy<GBAdresseAdressliste> createAdressliste;
		private readonly Lazy<GBGemarkungsliste> createGemarkungsliste;
		private readonly Lazy<GBUmsätze> createUmsätze;
		private readonly Lazy<GEObüro.Adresse.Auftrag.GBAdresseAuftrag> createAdresseAuftrag;
		private DockManager dockManager;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.XtraUserControl panel2;
		private DockPanel dockPanelKontaktdaten;
		private ControlContainer controlContainer1;
		private GBAdresseKommunikationListe adresseKommunikationListe;
		private DockPanel dockPanelInfos;
		private ControlContainer controlContainer2;
		private GBCheckBox dauernd;
		private GBCheckBox Archiviert;
		private DockPanel dockPanelNotizen;
		private ControlContainer controlContainer3;
		private GBRtfTextBox Notizen;
		private VELVORA.Core.Forms.GoogleDropDownButton googleDropDownButton1;
		private VELVORA.Core.Forms.PLZDropDownButton btnPLZCheck;
		private VELVORA.Core.Forms.GBPanel panelControl3;
		private DockPanel dockPanelAdresseUserdaten;
		private ControlContainer controlContainer4;
		private GBAdresseUserdaten AdresseUserdaten;
		private ContextMenuStrip contextMenuStripPlzCheck;
		private System.Windows.Forms.ToolStripMenuItem pLZAutomatikToolStripMenuItem;
		private VELVORA.Core.Forms.PLZDropDownButton btnPostfachPLZ;
		private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
		private DockPanelKeyboardNavigator dockPanelKeyboardNavigator1;
		private VELVORA.Core.Forms.Controls.GBButton buttonIban;
		private VELVORA.Core.Forms.GBDateTimePicker SepaSignature;
		private GEObüro.Forms.Settings.ControlPathProvider controlPathProvider1;
		internal GBAdressTree adressTree;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.TabbedControlGroup tab;
		private DevExpress.XtraLayout.LayoutControlGroup Extras;
		private DevExpress.XtraLayout.LayoutControlGroup Adresse;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlGroup Vorgang;
		private DevExpress.XtraLayout.LayoutControlGroup AuftragAdresse;
		private DevExpress.XtraLayout.LayoutControlGroup AdresseAdressliste;
		private DevExpress.XtraLayout.LayoutControlGroup AuftragGemarkung;
		private DevExpress.XtraLayout.LayoutControlGroup Umsätze;
		private DevExpress.XtraLayout.LayoutControl layoutControl4;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
		private DevExpress.XtraLayout.LayoutControl layoutControl2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
		private DevExpress.XtraLayout.LayoutControl layoutControl3;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPerson2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupOrt;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupLand;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPostfach;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPerson;
		private GBCheckBox gbCheckBox1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemZusammenfassung;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
		private GBCheckBox B2B;
		private DevExpress.XtraEditors.CheckButton checkButtonPostfach;
		private DevExpress.XtraEditors.CheckButton checkButtonLand;
		private DevExpress.XtraEditors.CheckButton checkButtonFunktion;
		private DevExpress.XtraEditors.CheckButton checkButtonAbteilung;
		private DevExpress.XtraEditors.CheckButton checkButtonPerson2;
		private DevExpress.XtraEditors.CheckButton checkButtonFirma;
		private DevExpress.XtraEditors.CheckButton checkButtonAnrede;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAnredeCheck;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
		private DevExpress.XtraEditors.SimpleButton buttonTelefonbuchSuche;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;

		#endregion

		#region Copy from ä,ö,ü


		/// <summary>
		/// Convenience overload that always overwrites. For example, SetColumn("Ort", "Berlin")
		/// replaces any existing Ort value.
		/// </summary>
		public void SetColumn(string name, string wert) {
			SetColumn(name, wert, true);
		}

		/// <summary>
		/// Writes a value by column name. Communication names go to the communication list, and
		/// every other name goes to the current bound row. The name must match a column of that
		/// row's table, because both the row indexer and the Columns lookup below are used with it
		/// directly.
		/// </summary>
		public void SetColumn(string name, string wert, bool overwrite) {
			// ToLower makes the match case-insensitive, so "EMail" and "email" are handled the
			// same way. For these five names, overwrite has no effect and the method returns
			// before it touches the data row.
			switch (name.ToLower()) {
				case "telefon":
				case "fax":
				case "handy":
				case "email":
				case "web":
					addToAdressKommunikationsListe(name, wert);
					return;
			}
			// The binding manager's current item is expected to be a DataRowView. The as cast
			// gives null for any other item, and the indexer on the next lines then throws.
			DataRowView coldr = _bm.Current as DataRowView;
			if (wert is not null) {
				// With overwrite false, only an empty (DBNull) field is filled. For example, if
				// Ort already holds "Köln", SetColumn("Ort", "Berlin", false) leaves "Köln" in
				// place, but it would write "Berlin" if Ort were DBNull.
				if (overwrite || coldr[name] is DBNull) {
					// The value goes through maxstring together with the column's MaxLength.
					// DataColumn reports -1 for MaxLength when no limit is set.
					coldr[name] = maxstring(wert, coldr.Row.Table.Columns[name].MaxLength);
				}
			}
			// A null value never clears a field. It only acts when the field is DBNull and the
			// column does not allow DBNull, and then it stores an empty string so the row keeps to
			// the column's non-null rule. A nullable DBNull column stays DBNull.
			if (wert is null && coldr[name] is DBNull && !coldr.Row.Table.Columns[name].AllowDBNull) {
				coldr[name] = "";
			}
		}
		/// <summary>
		/// Turns a communication column name into a Kommunikationstyp and appends a new entry. A
		/// null value is ignored. Every call with a non-null value adds another entry, so repeated
		/// calls with the same number create duplicates instead of replacing anything.
		/// </summary>
		private void addToAdressKommunikationsListe(string name, string wert) {
			if (wert is not null) {
				// Telefon is the fallback, which covers "telefon" and any name not matched by the
				// cases below. SetColumn only forwards the five known names.
				var typ = GEObüro.Contracts.Data.Kommunikationstyp.Telefon;
				switch (name.ToLower()) {
					case "fax":
						typ = GEObüro.Contracts.Data.Kommunikationstyp.Fax;
						break;
					case "handy":
						typ = GEObüro.Contracts.Data.Kommunikationstyp.Mobil;
						break;
					case "email":
						typ = GEObüro.Contracts.Data.Kommunikationstyp.Email;
						break;
					case "web":
						typ = GEObüro.Contracts.Data.Kommunikationstyp.Web;
						break;
				}
				// The second argument is always an empty string, so an entry added here carries
				// only its type and value.
				adresseKommunikationListe.Add(typ, "", wert);
			}
		}
		#endregion
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupStraße;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKurzname;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAnrede;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFirma;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAbteilung;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemHausnr;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBriefanrede;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFunktion;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlFunktion;
		private DevExpress.XtraEditors.MemoEdit memoEditBriefanrede;
		private DevExpress.XtraEditors.TextEdit textEditPostfachOrt;
		private DevExpress.XtraEditors.TextEdit textEditPostfachPlz;
		private DevExpress.XtraEditors.TextEdit textEditPostfach;
		private DevExpress.XtraEditors.TextEdit textEditOrt;
		private DevExpress.XtraEditors.TextEdit textEditPlz;
		private DevExpress.XtraEditors.TextEdit textEditHausnr;
		private DevExpress.XtraEditors.TextEdit textEditStraße;
		private DevExpress.XtraEditors.ButtonEdit buttonEditNachname2;
		private DevExpress.XtraEditors.TextEdit textEditVorname2;
		private DevExpress.XtraEditors.ButtonEdit buttonEditNachname;
		private DevExpress.XtraEditors.TextEdit textEditVorname;
		private DevExpress.XtraEditors.TextEdit textEditAbteilung;
		private DevExpress.XtraEditors.MemoEdit memoEditFirma;
		private DevExpress.XtraEditors.TextEdit textEditAnrede;
		private DevExpress.XtraEditors.TextEdit textEditKurzname;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
		private DevExpress.XtraEditors.TextEdit Datum_geändert;
		private DevExpress.XtraEditors.TextEdit Datum_angelegt;
		private DevExpress.XtraEditors.TextEdit Datum_archiviert;
		private DevExpress.XtraEditors.TextEdit textEditKontoNummer;
		private DevExpress.XtraEditors.MemoEdit memoEditBemerkung;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlBlz;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlKreditorenKonto;
		private Core.Forms.Editors.EditorWrapperControl editorWrapperControlDebitorenKonto;
		private DevExpress.XtraEditors.TextEdit textEdiKreditrahmen;
		private DevExpress.XtraEditors.TextEdit textEditKundenNummer;
		private DevExpress.XtraEditors.TextEdit textEditGeburtsOrt;
		private DevExpress.XtraEditors.TextEdit textEditGeburtsName;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
		private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
		private VELVORA.Core.Contracts.IUserCommunicator communicator;
		private EditorWrapperControl editorWrapperControlTitel;
		private EditorWrapperControl editorWrapperControlVorlage;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTitel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKonfiguration;
		private EditorWrapperControl editorWrapperControlTitel2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
		private EditorWrapperControl editorWrapperControlBundesland;
		private EditorWrapperControl editorWrapperControlLand;
		private EditorWrapperControl editorWrapperControlPAnrede2;
		private EditorWrapperControl editorWrapperControlPAnrede;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBundesland;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAnonymisieren;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
		private EditorWrapperControl editorWrapperControlAnonymisiertDurch;
		private DevExpress.XtraEditors.TextEdit Datum_anonymisiert;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAnonymisiertAm;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAnonymisiertDurch;
		private EditorWrapperControl editorWrapperControlBenutzerGeändert;
		private EditorWrapperControl editorWrapperControlBenutzerAngelegt;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
		private DevExpress.XtraEditors.TextEdit textEditZusatz;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemZusatz;
		private EditorWrapperControl editorWrapperControlStundensatz;
		private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
		private DevExpress.XtraLayout.LayoutControl layoutControl5;
		private CustomPropertyGridControl propertyGridControlXRechnung;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
		private DevExpress.XtraBars.Docking.DockPanel panelContainer2;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;
		private DevExpress.XtraLayout.LayoutControl layoutControl6;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup13;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup14;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup15;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem63;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		/// <summary>
		/// Instance flag, kept separately from the control's own disposal state.
		/// </summary>
		private bool disposed;
		private string löschId;
		/// <summary>
		/// Not readonly, unlike the Lazy sub-views above, so the logger wrapper can be assigned
		/// after construction.
		/// </summary>
		private Lazy<TabLogger> tabLogger;
		/// <summary>
		/// Readonly and lazy, so the map service is resolved only when first needed.
		/// </summary>
		private readonly Lazy<VELVORA.GEObüro.Contracts.IMapService> mapService;
		private IContainer context;
		private AdresseController controller;
		/// <summary>
		/// Nullable, so null can mean that no default country is set, as distinct from any real id.
		/// </summary>
		private int? DefaultLandId;
		private int? DefaultBundeslandId;

		#region public Members
		#region "Setting"

		/// <summary>
		/// Explicit interface member that hands back the generator's list, so
		/// controlPathProviderGenerator must be set before it is read.
		/// </summary>
		ArrayList ISettingItemGenerator.ExceptControls => controlPathProviderGenerator.ExceptControls;

		/// <summary>
		/// Nothing is cached. Each get builds a fresh settings object from the current state of the
		/// controls, and each set pushes the given object back into them.
		/// </summary>
		public override object Settings {
			get {
				return GetSettingsFromControls();
			}
			set {
				// While the Forms designer hosts the control, incoming settings are dropped, so
				// design-time assignments never reach SetSettingsToControls.
				if (DesignMode) {
					return;
				}
				SetSettingsToControls(value);
			}

		}

		#endregion
		private GEObüro.Editors.GEObüroRepositoryItemAdapter repositoryAdapter;
		private PropertyGridDefaultValuesSettings defaultValuesFromERechnungsPropertyGrid;
		private bool useClipBoard;

		/// <summary>
		/// Write-only property whose value is kept in useClipBoard. No getter exists, so outside
		/// code can switch clipboard use on or off but cannot read the current setting.
		/// </summary>
		public bool UseClipBoard {
			set {
				useClipBoard = value;
			}
		}
		/// <summary>
		/// Auto-property with a public setter. The view model can be replaced at any time, and
		/// nothing in this part of the class reacts when that happens.
		/// </summary>
		public AdresseViewModel ViewModel { get; set; }

		#endregion
	}
}
