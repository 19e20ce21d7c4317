/*
 * Adds report output, title and category text, fixed-price syncing, settings handling and a GBU
 * file import to GBAuftrag. For settings, controls that implement ISettings are registered by
 * unique path name in controlPathProvider1, and Generate turns every registration plus four fixed
 * DevExpress layout entries into settings items. The import reads one file into a
 * FlurstücksImportController and shows its dialog. Only on OK does it run the steps below, in this
 * order: it gives placeholder rows negative ids, inserts new Adressen and Gemarkungen, then writes
 * GBAuftragAdresse and GBAuftragGemarkung link rows. The id dictionaries and counters are fields,
 * so ids persist across imports on the same instance.
 */
using DevExpress.XtraLayout;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DockingManager = DevExpress.XtraBars.Docking.DockManager;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
	{
		private void WriteStammdatenReport(ReportWriter rp)
		{
			// The table tag opened here is closed by the single CloseTag at the end, so every pair
			// and category below lands inside one table.
			rp.OpenTag("table");
			this.WriteAuftragHeader(rp);
			rp.WriteTableCategory(GEObüro.ML.ml.ml_string(2196, "Weitere Stammdaten"));
			rp.WritePaar(GEObüro.ML.ml.ml_string(175, "Projekt:"), stammdatenControl.editorWrapperControlProjekt.Edit, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(178, "Betreff:"), stammdatenControl.memoEditBetreff, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(172, "Bodenwert:"), stammdatenControl.textEditBodenwert, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(179, "Gebäudewert:"), stammdatenControl.textEditGebäudewert, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(4691, "gesperrt seit:"), stammdatenControl.gesperrt_seit, true);
			rp.WritePaar(stammdatenControl.Archiviert, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(4692, "Technikpfad:"), stammdatenControl.buttonEditDatenVerzeichnis, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(644, "Rechtswert:"), stammdatenControl.textEditRechtswert, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(645, "Hochwert:"), stammdatenControl.textEditHochwert, true);
			rp.WritePaar(GEObüro.ML.ml.ml_string(647, "Lagerort:"), stammdatenControl.editorWrapperControlLagerort.Edit, true);
			// Unlike the other pairs, this call passes no trailing true argument.
			rp.WritePaar(GEObüro.ML.ml.ml_string(4693, "Notizen:"), stammdatenControl.rtfTextBoxNotizen);
			// The extra category heading is written only when AuftragUserdaten holds at least one
			// control, so no empty section is produced.
			if (this.AuftragUserdaten.Controls.Count > 0)
			{
				rp.WriteTableCategory(GEObüro.ML.ml.ml_string(653, "Zusätzliche Auftragsdaten"));
				AuftragUserdaten.WriteReport(rp);
			}
			rp.CloseTag();
		}

		public override string getTitel()
		{
			// In project view the title is the ml_string 1171 text instead of the base title.
			if (ViewModel.IsProjektAnsichtActive)
				return GEObüro.ML.ml.ml_string(1171, "Projekt");

			return base.getTitel();
		}

		public override string getElementName()
		{
			// In project view the element name comes from the selected tree node, so a selected
			// node is required there.
			if (ViewModel.IsProjektAnsichtActive)
				return tree.SelectedNode.Text;

			return base.getElementName();
		}

		public override string getKategorieName()
		{
			// The result is the base text, then "Liste " when the selected tab page's first
			// control is a GBBasisListe, then the tab page text. For example, base K on a list tab
			// named T gives "KListe T".
			string kat = base.getKategorieName();
			if (tab.SelectedTabPage.Items.Count > 0 &&
					this.FirstControlFrom(tab.SelectedTabPage) is GBBasisListe)
			{
				kat += GEObüro.ML.ml.ml_string(697, "Liste") + " ";
			}
			kat += tab.SelectedTabPage.Text;

			return kat;
		}

		private void checkBoxErledigt_CheckedChanged(object sender, System.EventArgs e)
		{
			// The pattern "is true" makes both unchecked and a null Checked value keep the text
			// box read-only.
			textboxErledigungsgrad.ReadOnly = !(checkBoxErledigt.Checked is true);
		}

		private void textboxFestpreis_TextChanged(object sender, System.EventArgs e)
		{
			// Read-only boxes never write back, so filling the box programmatically while locked
			// does not touch ds.
			if (!textboxFestpreis.ReadOnly)
			{
				// A null Text is stored as DBNull.Value so the column receives a database null
				// rather than a null reference.
				object festpreis = textboxFestpreis.Text ?? DBNull.Value;
				// The value is written only when it differs from the stored one, so an unchanged
				// text leaves the row alone.
				if (!this.ds.Tables[0].Rows[0]["Festpreis"].Equals(festpreis))
					this.ds.Tables[0].Rows[0]["Festpreis"] = festpreis;
			}
		}

		/// <summary>
		/// The text is copied into ds on each change, but the decimal Value reaches
		/// schätzliste.Summe only when focus leaves the box.
		/// </summary>
		private void textboxFestpreis_Leave(object sender, System.EventArgs e)
		{
			if (!textboxFestpreis.ReadOnly)
			{
				decimal festpreis = textboxFestpreis.Value;
				if ((this.schätzliste.Summe != festpreis))
					this.schätzliste.Summe = festpreis;
			}
		}

		public override object Settings
		{
			get
			{
				// In project view the tab pages are refreshed before the controls are read, so the
				// saved settings match the visible pages.
				if (ViewModel.IsProjektAnsichtActive)
					refreshTabPages(false);

				return GetSettingsFromControls();
			}
			set
			{
				// Only an array of two or more entries takes this path; a shorter array falls to
				// the else branch and, not being GBAuftragSettings, goes to base.Settings
				// unchanged.
				if (value is object[] && ((object[])value).Length >= 2)
				{
					object[] parts = value as object[];

					base.Settings = parts[0];

					// A boxed int matches int? here, but a null second entry does not, so null
					// leaves DefaultVerantwortlicherMitarbeiterID as it was.
					if (parts[1] is int?)
					{
						GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID = (int?)parts[1];
						return;
					}
				}
				else
				{
					if (value is GBAuftragSettings)
					{
						GBAuftragSettings settings = (GBAuftragSettings)value;

						SetSettingsToControls(settings);
						return;
					}
					base.Settings = value;
				}
			}
		}

		public IDictionary<string, ISettingsItem> Generate()
		{
			// The three registration steps must run before CreateSettingsItemDictionary, which
			// turns every registered control into an item.
			AddFormToControlPathProvider();
			AddAuftragUserdatenToControlPathProvider();
			AddZusammenfassungToControlPathProvider();

			Dictionary<string, ISettingsItem> settingsItems = CreateSettingsItemDictionary();

			// Dictionary.Add throws on an existing key, so these fixed keys must differ from every
			// registered control path.
			settingsItems.Add("A8A182A1-15B2-4922-82D2-E439569AF242", new XtraSerializerSettingsItem(stammdatenControl.dockManager, "Stammdaten Dockpanels"));
			settingsItems.Add("19B87B69-6961-4D45-BF3D-8D238047811A", new XtraSerializerSettingsItem(dockManager, "Dockpanels"));
			settingsItems.Add("02408391-B06C-4D33-8CA6-5F7CD12978C0", new XtraSerializerSettingsItem(layoutControlInformation, "Informationen"));
			settingsItems.Add("BEDF6B26-EB02-49E7-90DB-F584DD3AB0DC", new XtraSerializerSettingsItem(stammdatenControl.layoutControlGrunddaten, "Stammdaten"));

			return settingsItems;
		}

		ArrayList ISettingItemGenerator.ExceptControls
		{
			// Returning null means the generator names no controls to exclude.
			get { return null; }
		}

		private void AddZusammenfassungToControlPathProvider()
		{
			AddSettingsControlToPathProvider(checkZusammenfassung, checkZusammenfassung.Name);
		}

		private Dictionary<string, ISettingsItem> CreateSettingsItemDictionary()
		{
			Dictionary<string, ISettingsItem> settingsItems = new Dictionary<string, ISettingsItem>();
			// Each key here is wrapped as ISettings; AddSettingsControlToDict registers only
			// ISettings controls with unique names, which keeps both the cast and Add from failing
			// for those entries.
			foreach (Control control in controlPathProvider1.ControlIdentifier.Keys)
			{
				string key = controlPathProvider1.ControlIdentifier[control];
				settingsItems.Add(key, new SettingsWrapperItem(key, control, (ISettings)control));
			}
			return settingsItems;
		}

		private void AddFormToControlPathProvider()
		{
			// If the hosting form is not a FormDetail, form is null, and AddSettingsControlToDict
			// skips it because null is not ISettings.
			FormDetail form = this.FindForm() as FormDetail;
			string identName = VELVORA.Core.Forms.FormName.IdentName(form);
			AddSettingsControlToPathProvider(form, identName);
		}

		private void AddAuftragUserdatenToControlPathProvider()
		{
			// Each user-data control is registered under this fixed path plus its own name; a
			// control named "edit1" becomes the prefix followed by "edit1".
			string groupboxName = "Auftrag.ObjektAuftrag.panel1.tab.Auftrag.panel4.groupBox1.GBUniversal.panel.";
			// Controls[0] requires AuftragUserdaten to hold at least one child; with none, the
			// indexer throws ArgumentOutOfRangeException.
			foreach (Control item in AuftragUserdaten.Controls[0].Controls)
			{
				string name = groupboxName + item.Name;
				AddSettingsControlToPathProvider(item, name);
			}
		}

		private void AddSettingsControlToPathProvider(Control control, string name)
		{
			AddSettingsControlToDict(controlPathProvider1.ControlIdentifier, control, name);
		}

		/// <summary>
		/// Keeps names unique across controls: a name already used by any control is ignored, and a
		/// control registered again under a free name is renamed. For example, registering A as "x"
		/// then B as "x" leaves B out, while registering A as "y" moves A to "y".
		/// </summary>
		private void AddSettingsControlToDict(Dictionary<Control, string> dict, Control control, string name)
		{
			if (control is ISettings && !dict.ContainsValue(name))
			{
				if (dict.ContainsKey(control))
					dict[control] = name;
				else
					dict.Add(control, name);
			}
		}

		/// <summary>
		/// Does the reverse lookup from a path name to its control and wraps it like
		/// CreateSettingsItemDictionary does; an unknown name yields null.
		/// </summary>
		public ISettingsItem GetSettingsItem(string name)
		{
			if (controlPathProvider1.ControlIdentifier.TryGetKey(name, out Control control))
				return new SettingsWrapperItem(name, control, (ISettings)control);

			return null;
		}

		public bool ImportGbuDatei(string gbuFilePath)
		{
			VELVORA.GEOgraf.FlurstücksImportController controller = CreateController(gbuFilePath);

			// The dialog result decides the import, so a cancelled dialog writes nothing to the
			// database.
			bool startImport = ShowGbuForm(controller);
			
			return ImportFlurstücksdaten(controller, startImport);
		}

		private bool ShowGbuForm(VELVORA.GEOgraf.FlurstücksImportController controller)
		{
			// The using block disposes the dialog as soon as it closes, after its result has been
			// read.
			using (VELVORA.GEOgraf.Forms.FlurstücksImportForm form = CreateForm(controller))
				return form.ShowDialog(this) == DialogResult.OK;
		}

		private bool ImportFlurstücksdaten(VELVORA.GEOgraf.FlurstücksImportController controller, bool startImport)
		{
			if (!startImport)
				return false;

			// The word index update runs only after addresses have been inserted by the import,
			// and only when the import actually ran.
			ImportFlurstücksdaten(controller);
			GBDatenpflege.AddNewAdressToWortIndex();

			return true;
		}

		private void ImportFlurstücksdaten(VELVORA.GEOgraf.FlurstücksImportController controller)
		{
			VELVORA.GEOgraf.Data.FlurstücksDataSet ds = controller.DataSet;

			// Placeholder ids must be replaced before the insert steps, because those select new
			// rows by negative id values.
			SetUniqueIdsForNewRows(ds);

			CreateNewAdressen(ds.Adressen);
			CreateNewGemarkungen(ds.Flurstück);

			Core.Contracts.Data.IDataTableRepository gbAbrufAdresseRepository = CreateGBAuftragAdresseRepository();
			LoadRepository(gbAbrufAdresseRepository);
			// The repository must be loaded first so existing links are present for the duplicate
			// check before new rows are added.
			WriteIntoGBAuftragAdresseDataTable(ds.Adressen, ds.AdressenFlurstück, gbAbrufAdresseRepository.DataTable);
			SaveRepository(gbAbrufAdresseRepository);

			// Zeros are stripped only after the address links are written and before the Gemarkung
			// rows copy Flur and Flurstück, so the stored values and their duplicate check both
			// use the trimmed text.
			if (controller.FührendeNullenEntfernen)
				EntferneFührendeNullenFromFlurAndFlurstück(ds);

			Core.Contracts.Data.IDataTableRepository gbAuftragGemarkungRepository = CreateGemarkungsRepository();
			LoadRepository(gbAuftragGemarkungRepository);
			WriteIntoGBAuftragGemarkungDataTable(
				AuftragsID,
				ds.Flurstück,
				ds.Adressen,
				gbAuftragGemarkungRepository.DataTable);
			SaveRepository(gbAuftragGemarkungRepository);
		}

		private VELVORA.GEOgraf.Forms.FlurstücksImportForm CreateForm(VELVORA.GEOgraf.FlurstücksImportController controller)
		{
			VELVORA.GEOgraf.Forms.FlurstücksImportForm form = new VELVORA.GEOgraf.Forms.FlurstücksImportForm(controller);
			// The initializer instance is not kept; it is created with the form, a fixed key and
			// the user id.
			new FormSettingsInitializer(form, "Alkis Importer", "12976C77-36B7-45F5-877C-7AA60AEA6A70", connector, GBForm.UserID);
			form.StartPosition = FormStartPosition.CenterParent;
			// The dialog reuses the icon of the form hosting this control and centers on it.
			form.Icon = FindForm().Icon;

			return form;
		}

		private VELVORA.GEOgraf.FlurstücksImportController CreateController(string xmlFilePath)
		{
			VELVORA.GEObüro.Data.AdressenWortIndexGenerator wortIndexCreator = new VELVORA.GEObüro.Data.AdressenWortIndexGenerator(connector, new VELVORA.GEObüro.Data.AdressNormalisierer());
			// The array passed to the controller holds the file's full text, not its path;
			// File.ReadAllText throws if the file cannot be read.
			string[] gbuFilePaths = new string[] { System.IO.File.ReadAllText(xmlFilePath) };
			VELVORA.GEObüro.AdressenImport GBdataImport = new VELVORA.GEObüro.AdressenImport();
			VELVORA.GEOgraf.FlurstücksImportController controller = new VELVORA.GEOgraf.FlurstücksImportController(connector, gbuFilePaths, GBdataImport, wortIndexCreator);

			return controller;
		}

		private void LoadRepository(Core.Contracts.Data.IDataTableRepository dataTableRepository)
		{
			dataTableRepository.Load();
		}

		private void SaveRepository(Core.Contracts.Data.IDataTableRepository dataTableRepository)
		{
			dataTableRepository.Save();
		}

		private void CreateNewGemarkungen(VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückDataTable dataTable)
		{
			var newGemarkungsRows = GetNewGemarkungsRows(dataTable);
			if (ExistNewGemarkungen(newGemarkungsRows))
				InsertIntoGBGemarkung(newGemarkungsRows);
		}

		private void InsertIntoGBGemarkung(VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow[] newGemarkungsRows)
		{
			VELVORA.GEObüro.Data.AdressenWortIndexGenerator wortIndexCreator = new VELVORA.GEObüro.Data.AdressenWortIndexGenerator(connector, new VELVORA.GEObüro.Data.AdressNormalisierer());
			VELVORA.GEOgraf.Data.AuftragsFlurstücksdatenWriter dataReader = new VELVORA.GEOgraf.Data.AuftragsFlurstücksdatenWriter(connector, wortIndexCreator);

			dataReader.InsertGemarkungen(newGemarkungsRows);
		}

		private bool ExistNewGemarkungen(VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow[] newGemarkungsRows)
		{
			return newGemarkungsRows.Length > 0;
		}

		private VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow[] GetNewGemarkungsRows(VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückDataTable dataTable)
		{
			// Any negative Gemarkung id marks a row as new, including ids assigned by
			// SetGemarkungsIds. Distinct compares row references, so rows sharing an id all stay
			// in the array.
			return dataTable.Where(f => f.__Gemarkung < 0).Distinct().ToArray();
		}

		private void CreateNewAdressen(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenDataTable adressenTable)
		{
			var newAdressRows = GetNewAdressRows(adressenTable);
			if (ExistNewAdresses(newAdressRows))
				InsertIntoGBAdresse(newAdressRows);
		}

		private void InsertIntoGBAdresse(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow[] newAdressRows)
		{
			VELVORA.GEObüro.Data.AdressenWortIndexGenerator wortIndexCreator = new VELVORA.GEObüro.Data.AdressenWortIndexGenerator(connector, new VELVORA.GEObüro.Data.AdressNormalisierer());
			VELVORA.GEOgraf.Data.AuftragsFlurstücksdatenWriter dataWriter = new VELVORA.GEOgraf.Data.AuftragsFlurstücksdatenWriter(connector, wortIndexCreator);

			dataWriter.InsertAdressen(newAdressRows, GBForm.UserID);
		}

		private bool ExistNewAdresses(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow[] newAdressRows)
		{
			return newAdressRows.Length > 0;
		}

		private VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow[] GetNewAdressRows(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenDataTable adressenTable)
		{
			// RowState is tested first because reading a column of a deleted row throws
			// DeletedRowInaccessibleException; the && short-circuit prevents that read. Only ids
			// of -10 or below count as new here.
			return adressenTable.Where(a => a.RowState != DataRowState.Deleted && a.__Adresse <= -10).Distinct().ToArray();
		}

		private void SetUniqueIdsForNewRows(VELVORA.GEOgraf.Data.FlurstücksDataSet ds)
		{
			// Both queries are lazy and run inside the Set methods, where -1 marks rows still
			// awaiting an id.
			var newAdressRows = ds.Adressen.Where(adresse => adresse.RowState != DataRowState.Deleted && adresse.__Adresse == -1);
			var newGemarkungRows = ds.Flurstück.Where(flurstück => flurstück.__Gemarkung == -1);

			SetGemarkungsIds(newGemarkungRows);
			SetAdressIds(newAdressRows);
		}

		private void SetGemarkungsIds(System.Collections.Generic.IEnumerable<VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow> rows)
		{
			// Rows with the same Schlüssel share one id. If nextGemarkungsId is -10 and the keys
			// are A, B, A, the rows get -10, -11, -10 and the counter ends at -12. A key seen in
			// an earlier import keeps its earlier id.
			foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow flurstück in rows)
			{
				string key = flurstück.Schlüssel;
				int id;
				if (!dictGemarkung.TryGetValue(key, out id))
				{
					id = nextGemarkungsId;
					nextGemarkungsId--;

					dictGemarkung.Add(key, id);
				}
				flurstück.__Gemarkung = id;
			}
		}

		private void SetAdressIds(System.Collections.Generic.IEnumerable<VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow> rows)
		{
			// Works like SetGemarkungsIds, but rows are grouped by the text from
			// CreateAdressenHash instead of a key column.
			foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow adresse in rows)
			{
				string hash = CreateAdressenHash(adresse);
				int id;
				if (!dictAdressen.TryGetValue(hash, out id))
				{
					id = nextAdressId;
					nextAdressId--;

					dictAdressen.Add(hash, id);
				}
				adresse.__Adresse = id;
			}
		}

		private string CreateAdressenHash(DataRow row)
		{
			StringBuilder builder = new StringBuilder();

			// The eight column texts are joined without separators; DBNull columns contribute
			// empty text. Two rows with identical text in all eight columns therefore share one
			// id.
			string[] spaltenNames = new string[] { "Anrede", "AkademischerGrad", "Nachname_Firma", "Vorname", "Strasse", "Nr", "Plz", "Ort" };
			foreach (string spaltenName in spaltenNames)
			{
				string text = row[spaltenName].ToString();
				builder.Append(text);
			}

			return builder.ToString();
		}

		private Core.Contracts.Data.IDataTableRepository CreateGBAuftragAdresseRepository()
		{
			// AuftragsID is an int, so the formatted filter contains only digits for the current
			// GBAuftrag id.
			string sql = string.Format("SELECT * FROM GBAuftragAdresse WHERE #Auftrag={0}", AuftragsID);
			return new VELVORA.Core.Data.DataTableRepository(connector, sql);
		}

		private Core.Contracts.Data.IDataTableRepository CreateGemarkungsRepository()
		{
			string sql = string.Format("SELECT * FROM GBAuftragGemarkung WHERE #Auftrag={0}", AuftragsID);
			return new VELVORA.Core.Data.DataTableRepository(connector, sql);
		}
		
		private void EntferneFührendeNullenFromFlurAndFlurstück(VELVORA.GEOgraf.Data.FlurstücksDataSet flurstücksDataSet)
		{
			foreach (GEOgraf.Data.FlurstücksDataSet.FlurstückRow row in flurstücksDataSet.Flurstück)
			{
				// Zeros are trimmed only when something remains: "007" becomes "7", but "0" and
				// "000" stay unchanged.
				if (row.Flur.StartsWith("0") && (row.Flur.TrimStart("0".ToCharArray()).Length > 0))
					row.Flur = row.Flur.TrimStart("0".ToCharArray());
				if (row.Flurstück.StartsWith("0") && (row.Flurstück.TrimStart("0".ToCharArray()).Length > 0))
					row.Flurstück = row.Flurstück.TrimStart("0".ToCharArray());
			}
		}

		private void WriteIntoGBAuftragAdresseDataTable(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenDataTable adressen, VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenFlurstückDataTable adresstypenTable, DataTable gbAuftragAdresseDataTable)
		{
			int auftragId = AuftragsID;

			// Select() with no filter returns current rows, so deleted Adressen rows are left out.
			foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow adressenRow in adressen.Select())
			{
				int adressId = adressenRow.__Adresse;

				foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenFlurstückRow adressenTypRow in GetAdresstypenOfAdresse(adresstypenTable, adressenRow))
				{
					foreach (string adressTypIdText in GetAdressTypIds(adressenTypRow))
					{
						// Each comma-separated type id becomes its own link row. For example,
						// "1,,3" yields types 1 and 3, because empty entries are dropped;
						// non-numeric text makes int.Parse throw FormatException.
						int adressTypId = GetAdressTypId(adressTypIdText);
						// Existing and newly added rows are both checked, so repeated imports and
						// repeated type ids add each triple only once.
						if (!ExistInGBAuftragAdresse(gbAuftragAdresseDataTable, auftragId, adressId, adressTypId))
							AddGBAuftragAdresseRow(gbAuftragAdresseDataTable, auftragId, adressId, adressTypId);
					}
				}
			}
		}

		/// <summary>
		/// Read on each use from ViewModel.Auftrag, so it always reflects the currently loaded
		/// GBAuftrag.
		/// </summary>
		private int AuftragsID => ViewModel.Auftrag.Id;

		private EnumerableRowCollection<VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenFlurstückRow> GetAdresstypenOfAdresse(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenFlurstückDataTable adresstypenTable, VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow adressenRow)
		{
			// Matching is by address id rather than row identity, so address rows merged under one
			// id by SetAdressIds share each other's type rows.
			return adresstypenTable.Where(adressenTypRow => (adressenTypRow.AdressenRow.__Adresse == adressenRow.__Adresse));
		}

		private static string[] GetAdressTypIds(VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenFlurstückRow adressTypenRow)
		{
			return adressTypenRow.Adresstypen.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private int GetAdressTypId(string adressTypIdText)
		{
			return int.Parse(adressTypIdText);
		}

		private void AddGBAuftragAdresseRow(DataTable gbAuftragAdresseDataTable, int auftragsID, int adressID, int adressTypId)
		{
			var newRow = gbAuftragAdresseDataTable.NewRow();
			newRow["#Auftrag"] = auftragsID;
			newRow["#Adresse"] = adressID;
			newRow["#Adresstyp"] = adressTypId;
			// The remark is written only when MarkImportedData is set; otherwise Bemerkung keeps
			// the column default.
			if (MarkImportedData)
				newRow["Bemerkung"] = GetGbuImportBemerkung();

			gbAuftragAdresseDataTable.Rows.Add(newRow);
		}

		private string GetGbuImportBemerkung()
		{
			// The "g" format uses the current culture's short date and short time.
			return "importiert durch ALKIS-Import " + DateTime.Now.ToString("g");
		}

		private bool ExistInGBAuftragAdresse(DataTable gbAuftragAdresseDataTable, int auftragsID, int adressID, int adressTypId)
		{
			// Column names are bracketed because they begin with '#'; negative ids format with a
			// minus sign, which the filter parses as a number.
			var rows = gbAuftragAdresseDataTable.Select(string.Format("[#Auftrag]={0} AND [#Adresse]={1} AND [#Adresstyp]={2}", auftragsID, adressID, adressTypId));

			return rows.Length > 0;
		}

		private void WriteIntoGBAuftragGemarkungDataTable(int auftragsId, VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückDataTable flurstückDataTable, VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenDataTable adressenDataTable, DataTable gbAuftragGemarkungDataTable)
		{
			// Parcels with owners are added first, one row per owner; parcels without any owner
			// then get a single row with a null address.
			AddFlurstückeMitEigentümer(flurstückDataTable, adressenDataTable, gbAuftragGemarkungDataTable, auftragsId);
			AddFlurstückeOhneEigentümer(flurstückDataTable, gbAuftragGemarkungDataTable, auftragsId);
		}

		private void AddFlurstückeOhneEigentümer(VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückDataTable flurstückDataTable, DataTable gbAuftragGemarkungDataTable, int auftragsId)
		{
			foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow flurstück in flurstückDataTable.Rows)
				if (flurstück.GetAdressenFlurstückRows().Length == 0)
					AddFlurstückToGBAuftragGemarkung(gbAuftragGemarkungDataTable, auftragsId, flurstück, DBNull.Value);
		}

		private void AddFlurstückeMitEigentümer(VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückDataTable flurstückDataTable, VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenDataTable adressenDataTable, DataTable gbAuftragGemarkungDataTable, int auftragsId)
		{
			foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenRow adresse in adressenDataTable.Rows)
			{
				if (adresse.RowState == DataRowState.Deleted)
					continue;
				foreach (VELVORA.GEOgraf.Data.FlurstücksDataSet.AdressenFlurstückRow adressenFlurstückRow in adresse.GetAdressenFlurstückRows())
				{
					// A link whose FlurstückId has no matching Flurstück row is skipped silently.
					VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow flurstückenRow = flurstückDataTable.FindByID(adressenFlurstückRow.FlurstückId);
					if (flurstückenRow != null)
						AddFlurstückToGBAuftragGemarkung(gbAuftragGemarkungDataTable, auftragsId, flurstückenRow, adresse.__Adresse);
				}
			}
		}

		private DataRow AddFlurstückToGBAuftragGemarkung(DataTable gbAuftragGemarkungDataTable, int auftragsId, VELVORA.GEOgraf.Data.FlurstücksDataSet.FlurstückRow flurstück, object adresse)
		{
			DataRow newRow = gbAuftragGemarkungDataTable.NewRow();
			newRow["#Auftrag"] = auftragsId;
			newRow["#Gemarkung"] = flurstück.__Gemarkung;
			newRow["Flur"] = flurstück.Flur;
			newRow["Flurstück"] = flurstück.Flurstück;
			// Buchfläche, Rechtswert and Hochwert are read through the indexer, which yields
			// DBNull for a null value instead of the typed property's StrongTypingException.
			newRow["Buchfläche"] = flurstück["Buchfläche"];
			newRow["Flurstückslage"] = flurstück.Flurstückslage;
			newRow["Buchungsblattkennzeichen"] = flurstück.Buchungsblattkennzeichen;
			newRow["Rechtswert"] = flurstück["Rechtswert"];
			newRow["Hochwert"] = flurstück["Hochwert"];
			newRow["BaulastNr"] = flurstück.BaulastNr;
			newRow["Nutzungsart"] = flurstück.Nutzungsart;
			newRow["#Adresse"] = adresse;

			// The row is added only if no existing row matches it in every column except ID. The
			// returned row stays detached when a match exists.
			if (!ExistRow(gbAuftragGemarkungDataTable, newRow))
				gbAuftragGemarkungDataTable.Rows.Add(newRow);

			return newRow;
		}

		private bool ExistRow(DataTable table, System.Data.DataRow newRow)
		{
			// A linear scan over all rows for each candidate, comparing every column except "ID".
			foreach (DataRow row in table.Rows)
			{
				bool isEqual = true;
				foreach (DataColumn column in table.Columns)
					if ((column.ColumnName != "ID") && !IsEqual(row[column], newRow[column]))
					{
						isEqual = false;
						break;
					}

				if (isEqual)
					return true;
			}

			return false;
		}

		private bool IsEqual(object o1, object o2)
		{
			// DataRow values are DBNull rather than null for missing data, and DBNull.Value equals
			// itself, so two null columns compare equal.
			return ((o1 == null) && (o2 == null)) || ((o1 != null) && o1.Equals(o2));
		}
	}
}
