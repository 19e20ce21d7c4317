/*
 * Edits one process record ("Vorgang") held in the first row of the inherited data set `ds`, which
 * the inherited binding manager `_bm` also points at. SetSelect loads a record, fills the
 * read-only amount fields from the navigator item, and calls SetLayout and SetEditStates to decide
 * which controls are visible and editable. Before saving, CheckAll validates the dates and the
 * rules for each kind and writes the start value into either the Datum or the Geplant column.
 * SaveChanges then maps each row into a `Vorgang` model, turning an order list into one row per
 * order, and may archive an attached document first. Auto-import runs button → OnNeu → Addnew →
 * AutoImportDokumente → OnSpeichern → AfterSaveChanges over a configured directory, and the
 * importDokument and autoImportActive fields carry the state between these steps.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Sets base.deleteable in the constructor so deletion is allowed, and uses the inherited scan
	/// helper for the scan button. The filter combos and the navigator `AuswahlComboBox` share one
	/// Vorgang table with the detail fields.
	/// </summary>
	public class GBVorgang : ScanControl, IPresetVorgang, IForceToLoad, ITryToLoadAtOpen
	{
		/// <summary>
		/// Posts a message to a thread of another process. SendGEOgrafAuftragsId uses it to report
		/// the saved order id to the caller registered through SetImportVorgang.
		/// </summary>
		[DllImport("user32")]
		[SuppressUnmanagedCodeSecurity]
		public static extern bool PostThreadMessage(int threadId, uint msg, int wParam, int lParam);

		/// <summary>
		/// Returns a system-wide message number for a string. Every process that registers the same
		/// string gets the same number, so the receiving side can recognise the posted message.
		/// </summary>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern uint RegisterWindowMessage(string msg);

		/// <summary>
		/// Registered once per instance when the control is built. Repeated registrations of the
		/// same string return the same number.
		/// </summary>
		private readonly uint WM_GEOGRAFMSG = RegisterWindowMessage("GEObuero.ID");

		/// <summary>
		/// -1 means no external caller is waiting for a reply. SetImportVorgang sets it, and
		/// SaveChanges resets it to -1 after posting the message once.
		/// </summary>
		private int geografThreadId = -1;

		/// <summary>
		/// Passed back unchanged as lParam of the posted message so the receiver can match the
		/// reply to its request.
		/// </summary>
		private int geografId = -1;

		/// <summary>
		/// One of three filter combos (order, address, kind). A change in any of them goes to
		/// Suche_SelectedIndexChanged, which rebuilds the navigator filter.
		/// </summary>
		private GBComboBoxAdresse AdresseFilter;

		private GBComboBoxUniversal VorgangsartFilter;

		/// <summary>
		/// Process opened by zippen_Click on the temporary zip file. While it is still running,
		/// CheckAll refuses to save.
		/// </summary>
		private Process p;

		/// <summary>
		/// Path of the temporary zip. p_Exited copies it into the document field when the opened
		/// program closes.
		/// </summary>
		private string zipName;

		private GBComboBoxAuftrag AuftragFilter;

		/// <summary>
		/// Placeholder item from the designer. SetLayoutForFirstUsage inserts the inherited
		/// navigator combo below it and then hides this item.
		/// </summary>
		private GBComboBoxVorgang Vorgang;

		private VELVORA.Core.Forms.GBPanel gbPanel1;

		/// <summary>
		/// Amount, paid and remaining values are shown read-only. SetSelect fills them from the
		/// navigator's selected item, and they appear only when SetEditStates shows the invoice
		/// group.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox Betrag;

		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox Bezahlt;

		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox RestZahl;

		/// <summary>
		/// Remaining amount as a percentage of the total, computed in SetSelect.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBTextBox RestProz;

		/// <summary>
		/// Its value is passed to AddToAblage as deleteAfterScan. SetSelect may restore it from
		/// Settings, and p_Exited checks it after a zip is built.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBCheckBox löschen;

		private VELVORA.Core.Forms.Controls.GBButton zippen;

		private VELVORA.Core.Forms.Controls.GBButton scannen;

		/// <summary>
		/// Path of the document to attach. SaveChanges archives it only while the field is enabled
		/// and non-empty. SetSelect may instead put a localized "already present" text here when
		/// the row has a document.
		/// </summary>
		private FileEdit Vorgang_Dok;

		private GBMultiLineTextBox Bemerkung;

		/// <summary>
		/// Deadline. SetFrist computes it as the start plus a number of days configured for the
		/// selected kind.
		/// </summary>
		private VELVORA.Core.Forms.GBDateTimePicker Frist;

		/// <summary>
		/// One picker for two columns. When GeplantCheckbox is checked, SetDatum and CheckAll write
		/// its value into Geplant; otherwise they write it into Datum, and the other column gets
		/// DBNull.
		/// </summary>
		private VELVORA.Core.Forms.GBDateTimePicker StartOderGeplant;

		/// <summary>
		/// When a list is chosen, SaveChanges replaces the single row with one copy per order in
		/// that list.
		/// </summary>
		private GBComboBoxAuftragsliste Auftragsliste;

		private VELVORA.Core.Forms.GBDateTimePicker Ende;

		private GBComboBoxAdresse Adresse;

		private GBComboBoxAuftrag Auftrag;

		private GBComboBoxBenutzer Benutzer_Bearbeiter;

		private VELVORA.Core.Forms.Controls.GBTextBox Korrespondenznr;

		private GBComboBoxUniversal Vorgangsart;

		/// <summary>
		/// Together with AuftragRadio this chooses between a single order and an order list.
		/// AuftragRadio_CheckedChanged clears the combo that is not chosen.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBRadioButton AuftragslisteRadio;

		private VELVORA.Core.Forms.Controls.GBRadioButton AuftragRadio;

		/// <summary>
		/// Checked means the record is still planned (Geplant) and not yet started (Datum).
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBCheckBox GeplantCheckbox;

		private readonly System.ComponentModel.Container components;

		/// <summary>
		/// Set in the constructor to GBDB.Instance. Only GetFromVorgangsart reads through it; every
		/// other query uses GBDB.Instance directly.
		/// </summary>
		private readonly IDbConnector dbConnector;

		/// <summary>
		/// Starts the directory auto-import. The constructor enables it only when the BSDOKU
		/// licence module is present.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBButton gbButtonAutoImport;

		private DevExpress.XtraLayout.LayoutControl layoutControl1;

		private DevExpress.XtraLayout.LayoutControlGroup Root;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAuftragRadio;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAuftrag;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAuftragslisteRadio;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAuftragsliste;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;

		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupVorgangsdaten;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;

		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRechnungsdaten;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;

		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupVorgangWählen;

		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemVorgangsartFilter;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAuftragFilter;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAdressFilter;

		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemVorgangAuswahl;

		private DevExpress.XtraLayout.SplitterItem splitterItem1;

		/// <summary>
		/// Path of the file currently being auto-imported. AfterSaveChanges renames or deletes the
		/// file only if the document field still holds exactly this path. SetSelect, Addnew and a
		/// finished save clear it.
		/// </summary>
		private string importDokument;

		/// <summary>
		/// Re-entry guard for SetSelect. Suche_SelectedIndexChanged calls SetSelect itself, and
		/// loading can trigger further selection changes.
		/// </summary>
		private bool IsSetSelecting;

		private bool navigatorIsSettingVorgang;

		/// <summary>
		/// True only inside gbButtonAutoImport_Click. Addnew checks it to skip the order from
		/// history and to continue with AutoImportDokumente.
		/// </summary>
		private bool autoImportActive;

		/// <summary>
		/// Document id read from a code on a scanned page. It lets ReadParameterFromDokument copy
		/// values from the earlier Vorgang that references this document, and after an import
		/// AfterSaveChanges closes the Vorgänge that reference it.
		/// </summary>
		public int? StammDokumentId { get; set; }

		public GBVorgang()
		{
			// In the designer the method stops right after building the controls, so no licence,
			// settings or database access happens there.
			this.InitializeComponent();
			if (System.Windows.Forms.Designer.DesignMode)
			{
				return;
			}
			base.deleteable = true;
			// Without the BSDOKU module the document field stays read-only and the auto-import
			// button cannot be reached or used.
			this.Vorgang_Dok.ReadOnly = !GEObüroMain.LizenzManager.Module.BSDOKU;
			this.gbButtonAutoImport.TabStop = GEObüroMain.LizenzManager.Module.BSDOKU;
			this.gbButtonAutoImport.Enabled = GEObüroMain.LizenzManager.Module.BSDOKU;
			// A fresh control starts with document attachment disabled. SetEditStates and
			// GeplantCheckbox_CheckedChanged enable it later.
			this.AllowAddDokument(false);
			this.AddEvents();
			this.dbConnector = GBDB.Instance;
			// Restricts the kinds to those allowed for the selected order now and again after each
			// order change through the handler below.
			this.SetVorgangsartFilter();
			((System.Windows.Forms.ListControl)this.Auftrag).SelectedValueChanged += delegate(object _, System.EventArgs __)
			{
				this.SetVorgangsartFilter();
			};
			this.Vorgang_Dok.FileSelected += new System.Action(this.Vorgang_Dok_FileSelected);
			// Shows date and time in the current culture. For example, short patterns "dd.MM.yyyy"
			// and "HH:mm" give "dd.MM.yyyy HH:mm".
			this.StartOderGeplant.CustomFormat = System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.ShortTimePattern;
			this.SofortLaden = true;
			// FormDetail can only be reached once the control has a parent, so the navigator hook
			// is attached from ParentChanged.
			this.ParentChanged += new System.EventHandler(this.GBVorgang_ParentChanged);
		}

		/// <summary>
		/// One-shot handler: it unsubscribes itself first, so later re-parenting does not add a
		/// second Initialized subscription.
		/// </summary>
		private void GBVorgang_ParentChanged(object sender, System.EventArgs e)
		{
			this.ParentChanged -= new System.EventHandler(this.GBVorgang_ParentChanged);
			this.FormDetail.NavigatorManager.Initialized += new System.Action<object>(this.NavigatorManager_Initialized);
		}

		/// <summary>
		/// Also one-shot. The layout change needs the navigator combo, which exists only after the
		/// NavigatorManager has initialized.
		/// </summary>
		private void NavigatorManager_Initialized(object obj)
		{
			this.FormDetail.NavigatorManager.Initialized -= new System.Action<object>(this.NavigatorManager_Initialized);
			this.SetLayoutForFirstUsage();
		}

		/// <summary>
		/// Must stay paired with RemoveEvents. SetSelect detaches this handler while loading, so
		/// setting the kind from data does not run SetDatum and RefreshEditStates. The handler is
		/// wired to SelectedValueChanged despite its name.
		/// </summary>
		private void AddEvents()
		{
			((System.Windows.Forms.ListControl)this.Vorgangsart).SelectedValueChanged += new System.EventHandler(this.Vorgangsart_Leave);
		}

		private void RemoveEvents()
		{
			((System.Windows.Forms.ListControl)this.Vorgangsart).SelectedValueChanged -= new System.EventHandler(this.Vorgangsart_Leave);
		}

		/// <summary>
		/// Raised when the user picks a file. The file is analysed only if the setting
		/// VorgangDokumentAnalyse is on.
		/// </summary>
		private void Vorgang_Dok_FileSelected()
		{
			if (GEObüroMain.GBEinstellungen.VorgangDokumentAnalyse)
			{
				this.ReadParameterFromDokument();
			}
		}

		/// <summary>
		/// Reads a code from the images of the chosen file and uses it to fill fields. For an
		/// unsaved row, ids found in the code set order, address and kind. Without a document id,
		/// the code's remark is written or appended. With a document id and no ids, the values come
		/// from the earlier Vorgang that holds that document. For a saved row, only the remark is
		/// appended, and only when the code has no document id.
		/// </summary>
		public void ReadParameterFromDokument()
		{
			string path = this.Vorgang_Dok.Text;
			// The null-conditional chain yields a null parser when no image provider exists for
			// the path. `using` accepts null, and the check below then returns.
			using (CodeImageParser codeImageParser = new DokumentScanner().GetImageProvider(path)?.ReadImages(GBDB.Instance))
			{
				codeImageParser?.Parse();
				if (codeImageParser == null || !codeImageParser.CodeFound)
				{
					return;
				}
				// New (unsaved) row: fields may be prefilled from the code.
				if (this.IsDataRowNew())
				{
					if (codeImageParser.FoundIds)
					{
						this.AuftragsId = codeImageParser.AuftragsId;
						this.AdresseId = codeImageParser.AdresseId;
						this.VorgangsartId = codeImageParser.VorgangsartId;
					}
					this.StammDokumentId = codeImageParser.DokumentId;
					int? stammDokumentId = this.StammDokumentId;
					// The remark is written only when the code carries no document id and the
					// DokumentImportWriteVorgangBemerkung setting is on.
					if (!stammDokumentId.HasValue && GEObüroMain.GBEinstellungen.DokumentImportWriteVorgangBemerkung)
					{
						// An existing remark is kept and the code's remark is appended on a new
						// line. An empty field gets the remark directly.
						if (!string.IsNullOrEmpty(this.Bemerkung.Text as string))
						{
							if (codeImageParser.Bemerkung != null)
							{
								GBMultiLineTextBox bemerkung = this.Bemerkung;
								bemerkung.Text = bemerkung.Text?.ToString() + Environment.NewLine + codeImageParser.Bemerkung;
							}
							return;
						}
						this.Bemerkung.Text = codeImageParser.Bemerkung;
					}
					else
					{
						stammDokumentId = this.StammDokumentId;
						// The code points at an existing document but gave no ids, so order,
						// address and follow-up kind are copied from the Vorgang that references
						// that document.
						if (stammDokumentId.HasValue && !codeImageParser.FoundIds)
						{
							// The join makes the kind's columns readable.
							// "#Vorgangsart#Folgevorgang" is the follow-up kind configured for the
							// earlier record's kind.
							IdModelReader idModelReader = new IdModelReader(GBDB.Instance, "GBVorgang join gbvorgangsart ON gbvorgangsart.ID = GBVorgang.#vorgangsart", "GBVorgang.#Dokument");
							stammDokumentId = this.StammDokumentId;
							idModelReader.Load(stammDokumentId.Value);
							// GetInt returns null for a missing or DBNull value, and the setters
							// then write DBNull into the bound row.
							this.VorgangsartId = this.GetInt(idModelReader, "#Vorgangsart#Folgevorgang");
							this.AuftragsId = this.GetInt(idModelReader, "#Auftrag");
							this.AdresseId = this.GetInt(idModelReader, "#Adresse");
						}
					}
				}
				else
				{
					// Saved row: ids are left untouched, and only a remark from a code without
					// document id is appended.
					if (string.IsNullOrEmpty(codeImageParser.Bemerkung))
					{
						return;
					}
					int? dokumentId = codeImageParser.DokumentId;
					if (!dokumentId.HasValue)
					{
						if (string.IsNullOrEmpty(this.BemerkungsText))
						{
							this.BemerkungsText = codeImageParser.Bemerkung;
						}
						else if (codeImageParser.Bemerkung != null)
						{
							this.BemerkungsText += Environment.NewLine + codeImageParser.Bemerkung;
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts a reader value to a boxed int, or returns null for null or DBNull, so the
		/// result can go straight into the id setters.
		/// </summary>
		private object GetInt(IdModelReader vorgangModel, string columnName)
		{
			object value = vorgangModel.GetValue(columnName);
			if (value != null && !(value is System.DBNull))
			{
				return System.Convert.ToInt32(value);
			}
			return null;
		}

		/// <summary>
		/// The text of the document field. It can be a path or the localized "already present"
		/// label set by SetSelect.
		/// </summary>
		public string DokumentPfad
		{
			get
			{
				return this.Vorgang_Dok.Text;
			}
			set
			{
				this.Vorgang_Dok.Text = value;
			}
		}

		/// <summary>
		/// The setter updates both the combo and the current bound row, writing null as DBNull. It
		/// needs `_bm.Current` to be a DataRowView, otherwise the cast throws.
		/// </summary>
		public object VorgangsartId
		{
			get
			{
				return ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue;
			}
			set
			{
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue = value;
				((System.Data.DataRowView)base._bm.Current)["#Vorgangsart"] = value ?? System.DBNull.Value;
			}
		}

		/// <summary>
		/// Write-only. Negative values are ignored, so -1 leaves the processor unchanged.
		/// </summary>
		public int BenutzerId
		{
			set
			{
				if (value > -1)
				{
					((VELVORA.Core.Forms.Controls.BaseComboBox)this.Benutzer_Bearbeiter).SelectedValue = value;
					((System.Data.DataRowView)base._bm.Current)["#Benutzer#Bearbeiter"] = value;
				}
			}
		}

		/// <summary>
		/// Same pattern as VorgangsartId, for the "#Auftrag" column.
		/// </summary>
		public object AuftragsId
		{
			get
			{
				return ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue;
			}
			set
			{
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue = value;
				((System.Data.DataRowView)base._bm.Current)["#Auftrag"] = value ?? System.DBNull.Value;
			}
		}

		/// <summary>
		/// Same pattern, for the "#Adresse" column.
		/// </summary>
		public object AdresseId
		{
			get
			{
				return ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue;
			}
			set
			{
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue = value;
				((System.Data.DataRowView)base._bm.Current)["#Adresse"] = value ?? System.DBNull.Value;
			}
		}

		/// <summary>
		/// The `as string` cast returns null when the text box holds a non-string value.
		/// </summary>
		public string BemerkungsText
		{
			get
			{
				return this.Bemerkung.Text as string;
			}
			set
			{
				this.Bemerkung.Text = value;
			}
		}

		/// <summary>
		/// DateTime.MinValue counts as "not set" and leaves the picker unchanged.
		/// </summary>
		public DateTime StartDatumZeit
		{
			set
			{
				if (!(value == System.DateTime.MinValue))
				{
					this.StartOderGeplant.Value = value;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and the layout tree. Root holds the selection group (filters and
		/// navigator) at the top, the process data on the left and the invoice data on the right,
		/// with a splitter between them. Event wiring made here: filters go to
		/// Suche_SelectedIndexChanged, the order combo to the address refresh, the start picker's
		/// Leave to SetDatum, and the buttons to their click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.Controls.GBVorgang));
			this.AuftragFilter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftrag();
			this.VorgangsartFilter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxUniversal();
			this.AdresseFilter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
			this.Vorgang = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxVorgang();
			this.gbPanel1 = new VELVORA.Core.Forms.GBPanel();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.Betrag = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.Bezahlt = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.gbButtonAutoImport = new VELVORA.Core.Forms.Controls.GBButton();
			this.zippen = new VELVORA.Core.Forms.Controls.GBButton();
			this.RestZahl = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.RestProz = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.scannen = new VELVORA.Core.Forms.Controls.GBButton();
			this.Ende = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Frist = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Vorgang_Dok = new FileEdit();
			this.löschen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.AuftragslisteRadio = new VELVORA.Core.Forms.Controls.GBRadioButton();
			this.GeplantCheckbox = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.StartOderGeplant = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Bemerkung = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
			this.AuftragRadio = new VELVORA.Core.Forms.Controls.GBRadioButton();
			this.Benutzer_Bearbeiter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxBenutzer();
			this.Korrespondenznr = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftrag();
			this.Auftragsliste = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsliste();
			this.Adresse = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
			this.Vorgangsart = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxUniversal();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroupVorgangsdaten = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemAuftragRadio = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemAuftrag = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemAuftragslisteRadio = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemAuftragsliste = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroupRechnungsdaten = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroupVorgangWählen = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemVorgangsartFilter = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemAuftragFilter = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemAdressFilter = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemVorgangAuswahl = new DevExpress.XtraLayout.LayoutControlItem();
			this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			((System.ComponentModel.ISupportInitialize)this.gbPanel1).BeginInit();
			this.gbPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.layoutControl1).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.löschen.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.AuftragslisteRadio.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.GeplantCheckbox.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.AuftragRadio.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.Root).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroupVorgangsdaten).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragRadio).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftrag).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem6).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem7).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem8).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem14).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem12).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragslisteRadio).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragsliste).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem9).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem10).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem13).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem18).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem11).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem16).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem17).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem15).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroupRechnungsdaten).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem19).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem20).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem21).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem22).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroupVorgangWählen).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroup4).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemVorgangsartFilter).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragFilter).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAdressFilter).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemVorgangAuswahl).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.splitterItem1).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.AuftragFilter, "AuftragFilter");
			this.AuftragFilter.Name = "AuftragFilter";
			((System.Windows.Forms.ComboBox)this.AuftragFilter).DoubleClick += new System.EventHandler(this.Combo_Click);
			((System.Windows.Forms.ComboBox)this.AuftragFilter).SelectedIndexChanged += new System.EventHandler(this.Suche_SelectedIndexChanged);
			resources.ApplyResources(this.VorgangsartFilter, "VorgangsartFilter");
			this.VorgangsartFilter.Name = "VorgangsartFilter";
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.VorgangsartFilter).Typ = "Vorgangsart";
			((System.Windows.Forms.ComboBox)this.VorgangsartFilter).DoubleClick += new System.EventHandler(this.Combo_Click);
			((System.Windows.Forms.ComboBox)this.VorgangsartFilter).SelectedIndexChanged += new System.EventHandler(this.Suche_SelectedIndexChanged);
			resources.ApplyResources(this.AdresseFilter, "AdresseFilter");
			this.AdresseFilter.BackColor = System.Drawing.SystemColors.Window;
			this.AdresseFilter.Name = "AdresseFilter";
			((System.Windows.Forms.ComboBox)this.AdresseFilter).DoubleClick += new System.EventHandler(this.Combo_Click);
			((System.Windows.Forms.ComboBox)this.AdresseFilter).SelectedIndexChanged += new System.EventHandler(this.Suche_SelectedIndexChanged);
			this.Vorgang.BackColor = System.Drawing.SystemColors.Window;
			this.Vorgang.HideContextMenuHistory = true;
			resources.ApplyResources(this.Vorgang, "Vorgang");
			this.Vorgang.Name = "Vorgang";
			this.Vorgang.ShowIcons = true;
			this.gbPanel1.Controls.Add(this.layoutControl1);
			resources.ApplyResources(this.gbPanel1, "gbPanel1");
			this.gbPanel1.Name = "gbPanel1";
			this.layoutControl1.Controls.Add(this.Vorgang);
			this.layoutControl1.Controls.Add(this.VorgangsartFilter);
			this.layoutControl1.Controls.Add(this.AuftragFilter);
			this.layoutControl1.Controls.Add(this.Betrag);
			this.layoutControl1.Controls.Add(this.Bezahlt);
			this.layoutControl1.Controls.Add(this.gbButtonAutoImport);
			this.layoutControl1.Controls.Add(this.AdresseFilter);
			this.layoutControl1.Controls.Add(this.zippen);
			this.layoutControl1.Controls.Add(this.RestZahl);
			this.layoutControl1.Controls.Add(this.RestProz);
			this.layoutControl1.Controls.Add(this.scannen);
			this.layoutControl1.Controls.Add(this.Ende);
			this.layoutControl1.Controls.Add(this.Frist);
			this.layoutControl1.Controls.Add(this.Vorgang_Dok);
			this.layoutControl1.Controls.Add(this.löschen);
			this.layoutControl1.Controls.Add(this.AuftragslisteRadio);
			this.layoutControl1.Controls.Add(this.GeplantCheckbox);
			this.layoutControl1.Controls.Add(this.StartOderGeplant);
			this.layoutControl1.Controls.Add(this.Bemerkung);
			this.layoutControl1.Controls.Add(this.AuftragRadio);
			this.layoutControl1.Controls.Add(this.Benutzer_Bearbeiter);
			this.layoutControl1.Controls.Add(this.Korrespondenznr);
			this.layoutControl1.Controls.Add(this.Auftrag);
			this.layoutControl1.Controls.Add(this.Auftragsliste);
			this.layoutControl1.Controls.Add(this.Adresse);
			this.layoutControl1.Controls.Add(this.Vorgangsart);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1765, 923, 650, 400);
			this.layoutControl1.Root = this.Root;
			this.Betrag.Format = "C";
			resources.ApplyResources(this.Betrag, "Betrag");
			this.Betrag.Name = "Betrag";
			((VELVORA.Core.Forms.Controls.PromptedTextBox)this.Betrag).PromptForeColor = System.Drawing.SystemColors.ControlDark;
			((System.Windows.Forms.TextBoxBase)this.Betrag).ReadOnly = true;
			this.Betrag.TabStop = false;
			this.Bezahlt.Format = "C";
			resources.ApplyResources(this.Bezahlt, "Bezahlt");
			this.Bezahlt.Name = "Bezahlt";
			((VELVORA.Core.Forms.Controls.PromptedTextBox)this.Bezahlt).PromptForeColor = System.Drawing.SystemColors.ControlDark;
			((System.Windows.Forms.TextBoxBase)this.Bezahlt).ReadOnly = true;
			this.Bezahlt.TabStop = false;
			resources.ApplyResources(this.gbButtonAutoImport, "gbButtonAutoImport");
			this.gbButtonAutoImport.Appearance.Options.UseTextOptions = true;
			this.gbButtonAutoImport.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gbButtonAutoImport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.gbButtonAutoImport.AutoWidthInLayoutControl = true;
			this.gbButtonAutoImport.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("gbButtonAutoImport.ImageOptions.Image");
			this.gbButtonAutoImport.Name = "gbButtonAutoImport";
			this.gbButtonAutoImport.StyleController = this.layoutControl1;
			this.gbButtonAutoImport.UseVisualStyleBackColor = false;
			this.gbButtonAutoImport.Click += new System.EventHandler(this.gbButtonAutoImport_Click);
			resources.ApplyResources(this.zippen, "zippen");
			this.zippen.Appearance.Options.UseTextOptions = true;
			this.zippen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.zippen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.zippen.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("zippen.ImageOptions.Image");
			this.zippen.Name = "zippen";
			this.zippen.StyleController = this.layoutControl1;
			this.zippen.UseVisualStyleBackColor = false;
			this.zippen.Click += new System.EventHandler(this.zippen_Click);
			this.RestZahl.Format = "C";
			resources.ApplyResources(this.RestZahl, "RestZahl");
			this.RestZahl.Name = "RestZahl";
			((VELVORA.Core.Forms.Controls.PromptedTextBox)this.RestZahl).PromptForeColor = System.Drawing.SystemColors.ControlDark;
			((System.Windows.Forms.TextBoxBase)this.RestZahl).ReadOnly = true;
			this.RestZahl.TabStop = false;
			resources.ApplyResources(this.RestProz, "RestProz");
			this.RestProz.Name = "RestProz";
			((VELVORA.Core.Forms.Controls.PromptedTextBox)this.RestProz).PromptForeColor = System.Drawing.SystemColors.ControlDark;
			((System.Windows.Forms.TextBoxBase)this.RestProz).ReadOnly = true;
			this.RestProz.TabStop = false;
			resources.ApplyResources(this.scannen, "scannen");
			this.scannen.Appearance.Options.UseTextOptions = true;
			this.scannen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.scannen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.scannen.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("scannen.ImageOptions.Image");
			this.scannen.Name = "scannen";
			this.scannen.StyleController = this.layoutControl1;
			this.scannen.UseVisualStyleBackColor = false;
			this.scannen.Click += new System.EventHandler(this.scannen_Click);
			resources.ApplyResources(this.Ende, "Ende");
			this.Ende.Name = "Ende";
			this.Ende.StyleController = this.layoutControl1;
			this.Ende.DoubleClick += new System.EventHandler(this.Ende_DoubleClick);
			resources.ApplyResources(this.Frist, "Frist");
			this.Frist.Name = "Frist";
			this.Frist.StyleController = this.layoutControl1;
			this.Frist.DoubleClick += new System.EventHandler(this.Frist_DoubleClick);
			this.Vorgang_Dok.AllowDrop = true;
			resources.ApplyResources(this.Vorgang_Dok, "Vorgang_Dok");
			this.Vorgang_Dok.Directory = "";
			this.Vorgang_Dok.Extention = "";
			this.Vorgang_Dok.Name = "Vorgang_Dok";
			this.Vorgang_Dok.OnlyOpen = true;
			this.Vorgang_Dok.Settings = "";
			resources.ApplyResources(this.löschen, "löschen");
			this.löschen.Checked = false;
			this.löschen.Name = "löschen";
			this.löschen.Properties.Appearance.Options.UseTextOptions = true;
			this.löschen.Properties.Caption = resources.GetString("löschen.Properties.Caption");
			this.löschen.Properties.ValueGrayed = false;
			this.löschen.StyleController = this.layoutControl1;
			this.löschen.ThreeState = false;
			this.löschen.UseVisualStyleBackColor = false;
			this.AuftragslisteRadio.CheckedByFocus = false;
			resources.ApplyResources(this.AuftragslisteRadio, "AuftragslisteRadio");
			this.AuftragslisteRadio.Name = "AuftragslisteRadio";
			this.AuftragslisteRadio.Properties.Caption = resources.GetString("AuftragslisteRadio.Properties.Caption");
			this.AuftragslisteRadio.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
			this.AuftragslisteRadio.StyleController = this.layoutControl1;
			this.GeplantCheckbox.Checked = false;
			resources.ApplyResources(this.GeplantCheckbox, "GeplantCheckbox");
			this.GeplantCheckbox.Name = "GeplantCheckbox";
			this.GeplantCheckbox.Properties.Appearance.Options.UseTextOptions = true;
			this.GeplantCheckbox.Properties.Caption = resources.GetString("GeplantCheckbox.Properties.Caption");
			this.GeplantCheckbox.Properties.ValueGrayed = false;
			this.GeplantCheckbox.StyleController = this.layoutControl1;
			this.GeplantCheckbox.TabStop = false;
			this.GeplantCheckbox.ThreeState = false;
			this.GeplantCheckbox.UseVisualStyleBackColor = true;
			((DevExpress.XtraEditors.CheckEdit)this.GeplantCheckbox).CheckedChanged += new System.EventHandler(this.GeplantCheckbox_CheckedChanged);
			resources.ApplyResources(this.StartOderGeplant, "StartOderGeplant");
			this.StartOderGeplant.Name = "StartOderGeplant";
			this.StartOderGeplant.StyleController = this.layoutControl1;
			this.StartOderGeplant.Leave += new System.EventHandler(this.StartOderGeplant_Leave);
			resources.ApplyResources(this.Bemerkung, "Bemerkung");
			this.Bemerkung.Name = "Bemerkung";
			((VELVORA.Core.Forms.Controls.PromptedTextBox)this.Bemerkung).PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.AuftragRadio.CheckedByFocus = false;
			resources.ApplyResources(this.AuftragRadio, "AuftragRadio");
			this.AuftragRadio.Name = "AuftragRadio";
			this.AuftragRadio.Properties.Caption = resources.GetString("AuftragRadio.Properties.Caption");
			this.AuftragRadio.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
			this.AuftragRadio.StyleController = this.layoutControl1;
			((DevExpress.XtraEditors.CheckEdit)this.AuftragRadio).CheckedChanged += new System.EventHandler(this.AuftragRadio_CheckedChanged);
			this.Benutzer_Bearbeiter.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.Benutzer_Bearbeiter, "Benutzer_Bearbeiter");
			this.Benutzer_Bearbeiter.Name = "Benutzer_Bearbeiter";
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.Benutzer_Bearbeiter).Typ = "Benutzer";
			resources.ApplyResources(this.Korrespondenznr, "Korrespondenznr");
			this.Korrespondenznr.Name = "Korrespondenznr";
			((VELVORA.Core.Forms.Controls.PromptedTextBox)this.Korrespondenznr).PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.Korrespondenznr.TabStop = false;
			this.Auftrag.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.Auftrag, "Auftrag");
			this.Auftrag.Name = "Auftrag";
			((System.Windows.Forms.ComboBox)this.Auftrag).SelectedIndexChanged += new System.EventHandler(this.Auftrag_SelectedIndexChanged);
			resources.ApplyResources(this.Auftragsliste, "Auftragsliste");
			this.Auftragsliste.BackColor = System.Drawing.SystemColors.Window;
			((System.Windows.Forms.ListControl)this.Auftragsliste).FormattingEnabled = true;
			this.Auftragsliste.Name = "Auftragsliste";
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftragsliste).Typ = "Auftragsliste";
			resources.ApplyResources(this.Adresse, "Adresse");
			this.Adresse.BackColor = System.Drawing.SystemColors.Window;
			this.Adresse.Name = "Adresse";
			resources.ApplyResources(this.Vorgangsart, "Vorgangsart");
			this.Vorgangsart.BackColor = System.Drawing.SystemColors.Window;
			this.Vorgangsart.Name = "Vorgangsart";
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).Typ = "Vorgangsart";
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			((DevExpress.XtraLayout.Utils.BaseItemCollection)this.Root.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				this.layoutControlGroupVorgangsdaten,
				this.layoutControlGroupRechnungsdaten,
				this.layoutControlGroupVorgangWählen,
				this.splitterItem1
			});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(2037, 833);
			this.Root.TextVisible = false;
			((DevExpress.XtraLayout.Utils.BaseItemCollection)this.layoutControlGroupVorgangsdaten.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				this.layoutControlItemAuftragRadio,
				this.layoutControlItemAuftrag,
				this.layoutControlItem5,
				this.layoutControlItem6,
				this.layoutControlItem7,
				this.layoutControlItem8,
				this.layoutControlItem14,
				this.layoutControlItem12,
				this.layoutControlItemAuftragslisteRadio,
				this.layoutControlItemAuftragsliste,
				this.layoutControlItem9,
				this.layoutControlItem10,
				this.emptySpaceItem1,
				this.layoutControlItem13,
				this.layoutControlItem18,
				this.layoutControlItem11,
				this.layoutControlItem16,
				this.layoutControlItem17,
				this.layoutControlItem15
			});
			this.layoutControlGroupVorgangsdaten.Location = new System.Drawing.Point(0, 190);
			this.layoutControlGroupVorgangsdaten.Name = "layoutControlGroupVorgangsdaten";
			this.layoutControlGroupVorgangsdaten.Size = new System.Drawing.Size(1751, 623);
			resources.ApplyResources(this.layoutControlGroupVorgangsdaten, "layoutControlGroupVorgangsdaten");
			this.layoutControlItemAuftragRadio.Control = this.AuftragRadio;
			this.layoutControlItemAuftragRadio.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemAuftragRadio.Name = "layoutControlItemAuftragRadio";
			this.layoutControlItemAuftragRadio.Size = new System.Drawing.Size(124, 25);
			this.layoutControlItemAuftragRadio.TextVisible = false;
			this.layoutControlItemAuftrag.Control = this.Auftrag;
			this.layoutControlItemAuftrag.Location = new System.Drawing.Point(124, 0);
			this.layoutControlItemAuftrag.Name = "layoutControlItemAuftrag";
			this.layoutControlItemAuftrag.Size = new System.Drawing.Size(1603, 25);
			resources.ApplyResources(this.layoutControlItemAuftrag, "layoutControlItemAuftrag");
			this.layoutControlItemAuftrag.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem5.Control = this.Adresse;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(1727, 25);
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem6.Control = this.Vorgangsart;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 75);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(1727, 25);
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem7.Control = this.StartOderGeplant;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 100);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(265, 24);
			resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
			this.layoutControlItem7.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem8.Control = this.GeplantCheckbox;
			this.layoutControlItem8.Location = new System.Drawing.Point(265, 100);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(1462, 24);
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem14.Control = this.Vorgang_Dok;
			this.layoutControlItem14.Location = new System.Drawing.Point(0, 552);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(1500, 26);
			resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
			this.layoutControlItem14.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem12.Control = this.Korrespondenznr;
			this.layoutControlItem12.Location = new System.Drawing.Point(0, 172);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Size = new System.Drawing.Size(1727, 24);
			resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
			this.layoutControlItem12.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItemAuftragslisteRadio.Control = this.AuftragslisteRadio;
			this.layoutControlItemAuftragslisteRadio.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItemAuftragslisteRadio.Name = "layoutControlItemAuftragslisteRadio";
			this.layoutControlItemAuftragslisteRadio.Size = new System.Drawing.Size(124, 25);
			this.layoutControlItemAuftragslisteRadio.TextVisible = false;
			this.layoutControlItemAuftragsliste.Control = this.Auftragsliste;
			this.layoutControlItemAuftragsliste.Location = new System.Drawing.Point(124, 25);
			this.layoutControlItemAuftragsliste.Name = "layoutControlItemAuftragsliste";
			this.layoutControlItemAuftragsliste.Size = new System.Drawing.Size(1603, 25);
			this.layoutControlItemAuftragsliste.TextVisible = false;
			this.layoutControlItem9.Control = this.Frist;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 124);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(195, 24);
			resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
			this.layoutControlItem9.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem10.Control = this.Ende;
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 148);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Size = new System.Drawing.Size(195, 24);
			resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
			this.layoutControlItem10.TextSize = new System.Drawing.Size(69, 13);
			this.emptySpaceItem1.Location = new System.Drawing.Point(195, 124);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(1532, 48);
			this.layoutControlItem13.Control = this.Bemerkung;
			this.layoutControlItem13.Location = new System.Drawing.Point(0, 221);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Size = new System.Drawing.Size(1727, 331);
			resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
			this.layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Top;
			this.layoutControlItem13.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem18.Control = this.zippen;
			this.layoutControlItem18.Location = new System.Drawing.Point(1701, 552);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Size = new System.Drawing.Size(26, 26);
			this.layoutControlItem18.TextVisible = false;
			this.layoutControlItem11.Control = this.Benutzer_Bearbeiter;
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 196);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(1727, 25);
			resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
			this.layoutControlItem11.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem16.Control = this.gbButtonAutoImport;
			this.layoutControlItem16.Location = new System.Drawing.Point(1626, 552);
			this.layoutControlItem16.MaxSize = new System.Drawing.Size(49, 0);
			this.layoutControlItem16.MinSize = new System.Drawing.Size(49, 1);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Size = new System.Drawing.Size(49, 26);
			this.layoutControlItem16.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem16.TextVisible = false;
			this.layoutControlItem17.Control = this.scannen;
			this.layoutControlItem17.Location = new System.Drawing.Point(1675, 552);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Size = new System.Drawing.Size(26, 26);
			this.layoutControlItem17.TextVisible = false;
			this.layoutControlItem15.Control = this.löschen;
			this.layoutControlItem15.Location = new System.Drawing.Point(1500, 552);
			this.layoutControlItem15.MaxSize = new System.Drawing.Size(126, 24);
			this.layoutControlItem15.MinSize = new System.Drawing.Size(126, 24);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Size = new System.Drawing.Size(126, 26);
			this.layoutControlItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem15.TextVisible = false;
			((DevExpress.XtraLayout.Utils.BaseItemCollection)this.layoutControlGroupRechnungsdaten.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				this.layoutControlItem19,
				this.layoutControlItem20,
				this.layoutControlItem21,
				this.layoutControlItem22
			});
			this.layoutControlGroupRechnungsdaten.Location = new System.Drawing.Point(1761, 190);
			this.layoutControlGroupRechnungsdaten.Name = "layoutControlGroupRechnungsdaten";
			this.layoutControlGroupRechnungsdaten.Size = new System.Drawing.Size(256, 623);
			resources.ApplyResources(this.layoutControlGroupRechnungsdaten, "layoutControlGroupRechnungsdaten");
			this.layoutControlItem19.Control = this.Betrag;
			this.layoutControlItem19.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(232, 24);
			resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
			this.layoutControlItem19.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem20.Control = this.RestZahl;
			this.layoutControlItem20.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Size = new System.Drawing.Size(168, 24);
			resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
			this.layoutControlItem20.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItem21.Control = this.RestProz;
			this.layoutControlItem21.Location = new System.Drawing.Point(168, 24);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Size = new System.Drawing.Size(64, 24);
			this.layoutControlItem21.TextVisible = false;
			this.layoutControlItem22.Control = this.Bezahlt;
			this.layoutControlItem22.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Size = new System.Drawing.Size(232, 530);
			resources.ApplyResources(this.layoutControlItem22, "layoutControlItem22");
			this.layoutControlItem22.TextSize = new System.Drawing.Size(69, 13);
			((DevExpress.XtraLayout.Utils.BaseItemCollection)this.layoutControlGroupVorgangWählen.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				this.layoutControlGroup4,
				this.layoutControlItemVorgangAuswahl
			});
			this.layoutControlGroupVorgangWählen.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroupVorgangWählen.Name = "layoutControlGroupVorgangWählen";
			this.layoutControlGroupVorgangWählen.Size = new System.Drawing.Size(2017, 190);
			resources.ApplyResources(this.layoutControlGroupVorgangWählen, "layoutControlGroupVorgangWählen");
			((DevExpress.XtraLayout.Utils.BaseItemCollection)this.layoutControlGroup4.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
			{
				this.layoutControlItemVorgangsartFilter,
				this.layoutControlItemAuftragFilter,
				this.layoutControlItemAdressFilter
			});
			this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup4.Name = "layoutControlGroup4";
			this.layoutControlGroup4.Size = new System.Drawing.Size(1993, 120);
			resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
			this.layoutControlItemVorgangsartFilter.Control = this.VorgangsartFilter;
			this.layoutControlItemVorgangsartFilter.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItemVorgangsartFilter.Name = "layoutControlItemVorgangsartFilter";
			this.layoutControlItemVorgangsartFilter.Size = new System.Drawing.Size(1969, 25);
			resources.ApplyResources(this.layoutControlItemVorgangsartFilter, "layoutControlItemVorgangsartFilter");
			this.layoutControlItemVorgangsartFilter.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItemAuftragFilter.Control = this.AuftragFilter;
			this.layoutControlItemAuftragFilter.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemAuftragFilter.Name = "layoutControlItemAuftragFilter";
			this.layoutControlItemAuftragFilter.Size = new System.Drawing.Size(1969, 25);
			resources.ApplyResources(this.layoutControlItemAuftragFilter, "layoutControlItemAuftragFilter");
			this.layoutControlItemAuftragFilter.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItemAdressFilter.Control = this.AdresseFilter;
			this.layoutControlItemAdressFilter.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItemAdressFilter.Name = "layoutControlItemAdressFilter";
			this.layoutControlItemAdressFilter.Size = new System.Drawing.Size(1969, 25);
			resources.ApplyResources(this.layoutControlItemAdressFilter, "layoutControlItemAdressFilter");
			this.layoutControlItemAdressFilter.TextSize = new System.Drawing.Size(69, 13);
			this.layoutControlItemVorgangAuswahl.Control = this.Vorgang;
			this.layoutControlItemVorgangAuswahl.Location = new System.Drawing.Point(0, 120);
			this.layoutControlItemVorgangAuswahl.Name = "layoutControlItemVorgangAuswahl";
			this.layoutControlItemVorgangAuswahl.Size = new System.Drawing.Size(1993, 25);
			resources.ApplyResources(this.layoutControlItemVorgangAuswahl, "layoutControlItemVorgangAuswahl");
			this.layoutControlItemVorgangAuswahl.TextSize = new System.Drawing.Size(69, 13);
			this.splitterItem1.Location = new System.Drawing.Point(1751, 190);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new System.Drawing.Size(10, 623);
			base.Controls.Add(this.gbPanel1);
			this.Name = "GBVorgang";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)this.gbPanel1).EndInit();
			this.gbPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.layoutControl1).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.löschen.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.AuftragslisteRadio.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.GeplantCheckbox.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.AuftragRadio.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.Root).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroupVorgangsdaten).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragRadio).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftrag).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem6).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem7).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem8).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem14).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem12).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragslisteRadio).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragsliste).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem9).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem10).EndInit();
			((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem13).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem18).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem11).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem16).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem17).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem15).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroupRechnungsdaten).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem19).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem20).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem21).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem22).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroupVorgangWählen).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroup4).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemVorgangsartFilter).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAuftragFilter).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemAdressFilter).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItemVorgangAuswahl).EndInit();
			((System.ComponentModel.ISupportInitialize)this.splitterItem1).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Called by an external requester: preselects the order and remembers the thread and id.
		/// The next successful SaveChanges posts the saved order id back once.
		/// </summary>
		public void SetImportVorgang(int geografID, int threadID, int auftragsID)
		{
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue = auftragsID;
			this.geografThreadId = threadID;
			this.geografId = geografID;
		}

		/// <summary>
		/// Loads the record chosen in the navigator. Calls are ignored while another SetSelect
		/// runs, or when the id or element id is missing. An id of -1 still passes, which
		/// Suche_SelectedIndexChanged uses to show an empty form.
		/// </summary>
		public override void SetSelect(SelectEventArgs e)
		{
			if (this.IsSetSelecting)
			{
				return;
			}
			if (e == null)
			{
				return;
			}
			int? id = e.Id;
			if (!id.HasValue)
			{
				return;
			}
			if (string.IsNullOrEmpty(e.ElementId))
			{
				return;
			}
			try
			{
				// Set before any work and reset in the finally block, so nested calls triggered
				// while loading return at once.
				this.IsSetSelecting = true;
				this.RemoveEvents();
				// Import state belongs to the previous record and must not leak into the newly
				// selected one.
				this.StammDokumentId = null;
				this.importDokument = null;
				base.BulkNewActive = false;
				FormDetail formDetail = (FormDetail)base.FindForm();
				// Computed before base.SetSelect moves focus. Since ElementId was checked
				// non-empty above, this reduces to whether the focus is outside the control.
				bool shouldFocus = e.ElementId.Length > 0 && !this.ContainsFocus;
				base.SetSelect(e);
				this.Vorgang_Dok.Text = "";
				// No row after loading means nothing was found for the id, and the new-entry
				// layout is used.
				bool isNewVorgang = this.ds.Tables[0].Rows.Count == 0;
				if (!isNewVorgang)
				{
					object geplant = this.ds.Tables[0].Rows[0]["Geplant"];
					object datum = this.ds.Tables[0].Rows[0]["Datum"];
					// Shows Datum when it is a date, otherwise Geplant (possibly DBNull). One
					// picker serves both columns.
					this.StartOderGeplant.Value = ((datum is System.DateTime) ? datum : geplant);
					GBComboBoxVorgang gBComboBoxVorgang = this.navigator as GBComboBoxVorgang;
					// Without a navigator selection the order filter is cleared.
					if (gBComboBoxVorgang != null && ((System.Windows.Forms.ComboBox)gBComboBoxVorgang).SelectedItem == null)
					{
						((System.Windows.Forms.ListControl)this.AuftragFilter).SelectedIndex = -1;
					}
					if (gBComboBoxVorgang != null && ((System.Windows.Forms.ComboBox)gBComboBoxVorgang).SelectedItem is VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxVorgang.ComboItemVorgang comboItemVorgang)
					{
						if (comboItemVorgang.Betrag != decimal.Zero)
						{
							((VELVORA.Core.Forms.Controls.GBTextBox)this.Betrag).Text = comboItemVorgang.Betrag;
							((VELVORA.Core.Forms.Controls.GBTextBox)this.Bezahlt).Text = comboItemVorgang.Bezahlt;
							((VELVORA.Core.Forms.Controls.GBTextBox)this.RestZahl).Text = comboItemVorgang.Rest;
							// Remaining amount as a percentage of the total. For example, total
							// 200 and remaining 50 give 50 / (200 / 100) = 25, shown with one
							// decimal and the culture's separator as "25.0%" or "25,0%". The zero
							// check above avoids dividing by zero.
							this.RestProz.Text = (comboItemVorgang.Rest / (comboItemVorgang.Betrag / new decimal(100))).ToString("f1") + "%";
						}
						else
						{
							this.RestProz.Text = "";
							((VELVORA.Core.Forms.Controls.GBTextBox)this.RestZahl).Text = "";
							((VELVORA.Core.Forms.Controls.GBTextBox)this.Bezahlt).Text = "";
							((VELVORA.Core.Forms.Controls.GBTextBox)this.Betrag).Text = "";
						}
					}
					// When the row already references a document, the field shows a label instead
					// of a path.
					if (this.ExistDokument())
					{
						this.Vorgang_Dok.Text = ml.ml_string(2577, "bereits vorhanden");
						this.scannen.Refresh();
						this.zippen.Refresh();
					}
				}
				this.SetLayout(isNewVorgang);
				this.RefreshEditStates();
				// Values written during loading must not count as user edits for HasChanges or the
				// save prompt.
				this.ds.AcceptChanges();
				// A CheckState stored in the checkbox's Settings restores the user's last choice
				// for deleting after archiving.
				CheckState? checkState = this.löschen.Settings as CheckState?;
				if (checkState.HasValue)
				{
					((DevExpress.XtraEditors.CheckEdit)this.löschen).CheckState = checkState.Value;
				}
				// Focus goes to the start picker for planned records and to the end date for
				// started ones.
				if (shouldFocus)
				{
					if (((DevExpress.XtraEditors.CheckEdit)this.GeplantCheckbox).CheckState == CheckState.Checked)
					{
						((System.Windows.Forms.Control)this.StartOderGeplant).Focus();
					}
					else
					{
						((System.Windows.Forms.Control)this.Ende).Focus();
					}
				}
				// Reattaches the Vorgangsart handler only after loading, so programmatic value
				// changes did not run SetDatum.
				this.AddEvents();
			}
			finally
			{
				this.IsSetSelecting = false;
			}
		}

		/// <summary>
		/// The checks run in order, so the row exists and the column is not DBNull before the int
		/// cast.
		/// </summary>
		private bool ExistDokument()
		{
			return this.ds.Tables.Count > 0 && this.ds.Tables[0].Rows.Count > 0 && !(this.ds.Tables[0].Rows[0]["#Dokument"] is System.DBNull) && (int)this.ds.Tables[0].Rows[0]["#Dokument"] > 0;
		}

		/// <summary>
		/// The query lists the kinds that are not linked to the order's order type in
		/// GBAuftragsartVorgangsart. Those kinds stay selectable, also limited to ID 1 or at least
		/// 10. For example, if kinds 12 and 15 are linked to the order's type, the filter keeps
		/// every other kind in that range and drops 12 and 15.
		/// </summary>
		private void SetVorgangsartFilter()
		{
			// Null when no order is selected, and then only the basic range filter applies.
			int? auftragId = ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue as int?;
			if (auftragId.HasValue)
			{
				string selectCommand = $"select ID from GBVorgangsart\r\n\t\t\t\t\t\t\t\t\t\t\t\t\twhere ID not in (select #Vorgangsart from GBAuftragsartVorgangsart where #Auftragsart = (select #Auftragsart from GBAuftrag where ID = {auftragId.Value}))";
				DataTable dataTable = new DataTable();
				using (OleDbDataAdapter oleDbDataAdapter = GBDB.Instance.CreateDataAdapter(selectCommand))
				{
					oleDbDataAdapter.Fill(dataTable);
				}
				// If the query returns nothing, arg is empty and no kind passes the filter.
				string arg = string.Join(",", dataTable.Select().Select((DataRow o) => o["ID"].ToString()));
				((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Vorgangsart).Filter = string.IsNullOrEmpty(arg) ? "(ID = 1 or ID>=10) and (ID is null)" : $"(ID = 1 or ID>=10) and (ID in ({arg}))";
			}
			else
			{
				((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Vorgangsart).Filter = "ID = 1 or ID>=10";
			}
		}

		/// <summary>
		/// Allows the form to be left empty and defers navigator loading until the base reports it
		/// is ready. Setting the value to null before choosing the first item forces a value change
		/// even if that item was already selected.
		/// </summary>
		public override void InitializeForFirstUsage()
		{
			(base.FindForm() as FormDetail).AllowLeaveEmpty = true;
			base.ReadyForLoadingChanged += new System.EventHandler(InitNavigatorWhenReadyForLoading);
			((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.AuswahlComboBox).ApplyFilterOnIDs = true;
			if (((System.Windows.Forms.ComboBox)this.AuswahlComboBox).Items.Count != 0)
			{
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.AuswahlComboBox).SelectedValue = null;
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.AuswahlComboBox).SelectedValue = ((VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)((System.Windows.Forms.ComboBox)this.AuswahlComboBox).Items[0]).Wert;
			}
			base.InitializeForFirstUsage();
		}

		/// <summary>
		/// The radio buttons and the order-list combo appear only for a new entry, and the filter
		/// group only for an existing one. The order item stays visible, but its label shows only
		/// for existing records, because for new ones the radio button takes the label's place.
		/// Drawing is resumed in finally even if a layout call throws.
		/// </summary>
		private void SetLayout(bool forNewVorgang)
		{
			try
			{
				base.SuspendDrawing();
				DevExpress.XtraLayout.Utils.LayoutVisibility visibilityForNew = forNewVorgang ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				DevExpress.XtraLayout.Utils.LayoutVisibility visibilityForExisting = forNewVorgang ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				this.layoutControlItemAuftragslisteRadio.Visibility = visibilityForNew;
				this.layoutControlItemAuftragsliste.Visibility = visibilityForNew;
				this.layoutControlItemAuftragRadio.Visibility = visibilityForNew;
				this.layoutControlGroup4.Visibility = visibilityForExisting;
				this.layoutControlItemAuftrag.TextVisible = !forNewVorgang;
				this.layoutControlItemAuftrag.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			}
			finally
			{
				base.ResumeDrawing();
			}
		}

		/// <summary>
		/// Inserts the inherited navigator combo under the designer placeholder with the caption
		/// "Vorgang:" and hides the placeholder afterwards, outside the update block.
		/// </summary>
		private void SetLayoutForFirstUsage()
		{
			try
			{
				this.layoutControl1.BeginUpdate();
				this.layoutControlGroupVorgangWählen.AddItem("Vorgang:", this.AuswahlComboBox, this.layoutControlItemVorgangAuswahl, DevExpress.XtraLayout.Utils.InsertType.Bottom);
				this.SetLayout(forNewVorgang: false);
			}
			finally
			{
				this.layoutControl1.EndUpdate();
			}
			this.layoutControlItemVorgangAuswahl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		}

		/// <summary>
		/// Fills the navigator only when nothing is loaded yet, the base is ready, and the form was
		/// not opened for a specific id (AutoLoad). The order filter starts from the last history
		/// entry, and the first navigator entry is selected.
		/// </summary>
		private void InitNavigatorWhenReadyForLoading(object sender, System.EventArgs e)
		{
			if (this.CurrentElem != null || !this.ReadyForLoading || this.IsFormOpeningWithId())
			{
				return;
			}
			((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.AuftragFilter).LoadComboList(HistoryItem.GetLastHistoryItem(this.AuftragFilter));
			if (((System.Windows.Forms.ComboBox)this.AuftragFilter).Items.Count > 0)
			{
				((System.Windows.Forms.ListControl)this.AuftragFilter).SelectedIndex = 0;
			}
			((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.AuswahlComboBox).Requery();
			if (((System.Windows.Forms.ComboBox)this.AuswahlComboBox).Items.Count != 0)
			{
				((VELVORA.Core.Forms.Controls.BaseComboBox)base.AuswahlComboBox).SelectedValue = this.GetNavigatorVorgangsId();
			}
		}

		/// <summary>
		/// The caller checks that the list is not empty, because index 0 would throw otherwise.
		/// </summary>
		private object GetNavigatorVorgangsId()
		{
			return ((VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)((System.Windows.Forms.ComboBox)this.AuswahlComboBox).Items[0]).Wert;
		}

		private bool IsFormOpeningWithId()
		{
			return ((FormDetail)base.FindForm()).AutoLoad;
		}

		/// <summary>
		/// Prepares a new record. The filter handlers are detached while the filters are cleared,
		/// so clearing does not requery the navigator or trigger SetSelect, and then they are
		/// reattached. After base.Addnew the current user, the single-order mode, the current time
		/// and the address filter are set. When auto-import is active, the next file is processed.
		/// </summary>
		protected override void Addnew()
		{
			// The previous import path is kept so AutoImportDokumente does not process the same
			// file twice in a row.
			string lastImport = this.importDokument;
			this.importDokument = null;
			base.BulkNewActive = false;
			((System.Windows.Forms.ComboBox)this.AuftragFilter).SelectedIndexChanged -= new System.EventHandler(this.Suche_SelectedIndexChanged);
			((System.Windows.Forms.ComboBox)this.AdresseFilter).SelectedIndexChanged -= new System.EventHandler(this.Suche_SelectedIndexChanged);
			((System.Windows.Forms.ComboBox)this.VorgangsartFilter).SelectedIndexChanged -= new System.EventHandler(this.Suche_SelectedIndexChanged);
			((System.Windows.Forms.ListControl)this.AdresseFilter).SelectedIndex = -1;
			((System.Windows.Forms.ListControl)this.AuftragFilter).SelectedIndex = -1;
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.AuftragFilter).SelectedValue = null;
			((System.Windows.Forms.ListControl)this.VorgangsartFilter).SelectedIndex = -1;
			((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.AuswahlComboBox).Filter = null;
			((System.Windows.Forms.ComboBox)this.AuftragFilter).SelectedIndexChanged += new System.EventHandler(this.Suche_SelectedIndexChanged);
			((System.Windows.Forms.ComboBox)this.AdresseFilter).SelectedIndexChanged += new System.EventHandler(this.Suche_SelectedIndexChanged);
			((System.Windows.Forms.ComboBox)this.VorgangsartFilter).SelectedIndexChanged += new System.EventHandler(this.Suche_SelectedIndexChanged);
			this.Vorgang_Dok.Text = string.Empty;
			base.Addnew();
			this.BenutzerId = GBForm.UserID;
			((DevExpress.XtraEditors.CheckEdit)this.AuftragRadio).Checked = true;
			if (!this.autoImportActive)
			{
				// During auto-import the order comes from the document code instead of history.
				this.AuftragsId = HistoryItem.GetLastHistoryItem(this.Auftrag);
			}
			this.StartOderGeplant.Value = System.DateTime.Now;
			// The planned flag is cleared unless its default value says checked.
			if (this.GeplantCheckbox.DefaultValue == null || CheckState.Unchecked.Equals(this.GeplantCheckbox.DefaultValue))
			{
				this.GeplantCheckbox.Checked = false;
			}
			((System.Windows.Forms.Control)this.Auftrag).Focus();
			this.RefreshAdressFilter(this.Adresse, this.Auftrag);
			if (this.autoImportActive)
			{
				this.AutoImportDokumente(lastImport);
			}
		}

		/// <summary>
		/// Takes the first candidate file, fills the record from its code and saves through
		/// OnSpeichern. The same file as last time is skipped, which stops the loop when a file was
		/// not moved away. After a successful save the file has been renamed or deleted, so
		/// GetNextImportDokument finds the next one, and BulkNewActive is set only when such a file
		/// exists.
		/// </summary>
		private void AutoImportDokumente(string lastImport)
		{
			this.StammDokumentId = null;
			if (!string.IsNullOrEmpty(GEObüroMain.GBEinstellungen.VerzeichnisDokumentImport))
			{
				this.importDokument = this.GetNextImportDokument();
				if (this.importDokument != null && !(this.importDokument == lastImport))
				{
					this.Vorgang_Dok.Text = this.importDokument;
					this.ReadParameterFromDokument();
					if (this.OnSpeichern())
					{
						this.importDokument = null;
						if (!string.IsNullOrEmpty(this.GetNextImportDokument()))
						{
							base.BulkNewActive = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs after a save. It acts only for a saved row that came from an auto-import, and only
		/// if the document field still holds that file's path. The file is renamed with "_imported"
		/// in the import directory (for example "scan1.pdf" → "scan1_imported.pdf"), which
		/// GetNextImportDokument skips, or deleted otherwise.
		/// </summary>
		protected override void AfterSaveChanges()
		{
			base.AfterSaveChanges();
			if (this.IsDataRowNew() || string.IsNullOrEmpty(this.importDokument))
			{
				return;
			}
			if (this.Vorgang_Dok.Text == this.importDokument)
			{
				if (GEObüroMain.GBEinstellungen.AktionNachImport == ImportAktion.umbenennen)
				{
					string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.importDokument);
					string extension = Path.GetExtension(this.importDokument);
					string fileName = fileNameWithoutExtension + "_imported" + extension;
					string destFileName = Path.Combine(GEObüroMain.GBEinstellungen.VerzeichnisDokumentImport, fileName);
					File.Move(this.importDokument, destFileName);
				}
				else
				{
					File.Delete(this.importDokument);
				}
				if (this.StammDokumentId.HasValue)
				{
					// Sets Ende to the current server time, converted to the named time zone, on
					// every Vorgang that references the master document and has a deadline.
					string commandText = "\r\nUPDATE GBVorgang \r\nSET Ende=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + $" \r\nWHERE #Dokument={this.StammDokumentId} AND Frist IS NOT NULL;";
					using (OleDbCommand oleDbCommand = GBDB.Instance.CreateCommand(commandText))
					{
						oleDbCommand.ExecuteNonQuery();
					}
				}
			}
			// Cleared for every saved row, also when no import took place.
			this.StammDokumentId = null;
			this.importDokument = null;
		}

		/// <summary>
		/// Returns the first file, sorted by path, that has no "_imported" suffix, has a configured
		/// extension and, if DokumentImportOnlyCodeFound is set, contains a code. Extensions come
		/// from a semicolon list, trimmed and lower-cased, for example " .PDF; .tif;" → ".pdf",
		/// ".tif". Path.GetExtension includes the dot, so entries need it to match. Returns null
		/// when nothing qualifies.
		/// </summary>
		private string GetNextImportDokument()
		{
			if (string.IsNullOrEmpty(GEObüroMain.GBEinstellungen.VerzeichnisDokumentImport))
			{
				return null;
			}
			string[] files = Directory.GetFiles(GEObüroMain.GBEinstellungen.VerzeichnisDokumentImport);
			IEnumerable<string> extensions = from ext in GEObüroMain.GBEinstellungen.DokumentImportExtensions.Split(';')
				select ext.Trim().ToLower() into ext
				where !string.IsNullOrEmpty(ext)
				select ext;
			return (from file in files
				where !Path.GetFileNameWithoutExtension(file).EndsWith("_imported") && extensions.Any((string ext) => ext == Path.GetExtension(file).ToLower()) && (!GEObüroMain.GBEinstellungen.DokumentImportOnlyCodeFound || this.HasCode(file))
				orderby file
				select file).FirstOrDefault();
		}

		/// <summary>
		/// False when no image provider exists for the file. Otherwise the result shows whether
		/// parsing found a code.
		/// </summary>
		private bool HasCode(string filePath)
		{
			using (CodeImageParser codeImageParser = new DokumentScanner().GetImageProvider(filePath)?.ReadImages(GBDB.Instance))
			{
				codeImageParser?.Parse();
				return codeImageParser?.CodeFound ?? false;
			}
		}

		/// <summary>
		/// Chooses an address by an e-mail reference and returns whether a match was found. It
		/// first searches within the current filter, then without a filter. On a match it clears
		/// the search, restores the filter, and writes the value into the row and the combo. For an
		/// address-only Vorgang with nothing selected, the last address from history is used.
		/// </summary>
		public bool SetAdresse(bool adressVorgang, string refMailAdresse)
		{
			bool result = false;
			DataRowView dataRowView = (DataRowView)base._bm.Current;
			if (adressVorgang)
			{
				// An address-only Vorgang has no order or order list, and the address filter
				// derived from an order is removed.
				dataRowView["#Auftrag"] = System.DBNull.Value;
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue = null;
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftragsliste).SelectedValue = null;
				((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Filter = "";
			}
			if (refMailAdresse != null)
			{
				// The filter is saved here because the searches below change it and it must be
				// restored afterwards.
				string filter = ((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Filter;
				((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).SearchText = refMailAdresse;
				((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Requery();
				if ((result = ((System.Windows.Forms.ComboBox)this.Adresse).Items.Count > 0))
				{
					((System.Windows.Forms.ListControl)this.Adresse).SelectedIndex = 0;
				}
				else
				{
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Filter = string.Empty;
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).SearchText = refMailAdresse;
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Requery();
					if ((result = ((System.Windows.Forms.ComboBox)this.Adresse).Items.Count > 0))
					{
						((System.Windows.Forms.ListControl)this.Adresse).SelectedIndex = 0;
					}
					else
					{
						((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).SearchText = " ";
						((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Requery();
						((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Filter = filter;
					}
				}
				if (result)
				{
					// Read before the requery below rebuilds the list, which would lose the
					// selection.
					object selectedValue = ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue;
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).SearchText = " ";
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Requery();
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.Adresse).Filter = filter;
					dataRowView["#Adresse"] = selectedValue;
					((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue = selectedValue;
				}
			}
			if (adressVorgang && ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue == null && GEObüroMain.History.GetLast(((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).Typ) is VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem comboItem)
			{
				dataRowView["#Adresse"] = comboItem.Wert;
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue = comboItem.Wert;
			}
			return result;
		}

		/// <summary>
		/// Refused while the field already holds a path. Otherwise an empty "Dokument.zip" is
		/// created in the temp folder, overwriting an existing one, and opened with the program
		/// associated with zip files. p_Exited then picks it up.
		/// </summary>
		private void zippen_Click(object sender, System.EventArgs e)
		{
			if (this.Vorgang_Dok.Text != "")
			{
				base.ErrorMessage(ml.ml_string(2578, "Es ist schon ein Dokument vorhanden"));
				return;
			}
			try
			{
				string zipPath = Path.GetTempPath() + "Dokument.zip";
				File.Create(zipPath).Close();
				this.p = Process.Start(zipPath);
				this.zipName = zipPath;
				this.p.Exited += new System.EventHandler(this.p_Exited);
				this.p.EnableRaisingEvents = true;
			}
			catch (System.Exception ex)
			{
				base.ErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// Exited is raised on a worker thread, so the handler reposts itself to the UI thread
		/// before touching controls.
		/// </summary>
		private void p_Exited(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new System.EventHandler(this.p_Exited), sender, e);
				return;
			}
			// Sets the zip as the document and checks the delete flag, which SaveChanges passes to
			// AddToAblage.
			this.Vorgang_Dok.Text = this.zipName;
			this.löschen.Checked = true;
		}

		private void scannen_Click(object sender, System.EventArgs e)
		{
			// A null result leaves the document field unchanged.
			string fileName = base.scan(this.scannen);
			if (fileName != null)
			{
				this.Vorgang_Dok.Text = fileName;
			}
		}

		/// <summary>
		/// Only one of order and order list may carry a value. SaveChanges expands rows whenever
		/// the list combo has a selection.
		/// </summary>
		private void AuftragRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((DevExpress.XtraEditors.CheckEdit)this.AuftragRadio).Checked)
			{
				((System.Windows.Forms.ListControl)this.Auftragsliste).SelectedIndex = -1;
			}
			else
			{
				((System.Windows.Forms.ListControl)this.Auftrag).SelectedIndex = -1;
			}
			this.RefreshEditStates();
		}

		/// <summary>
		/// Double-click sets today at midnight.
		/// </summary>
		private void Frist_DoubleClick(object sender, System.EventArgs e)
		{
			this.Frist.Value = System.DateTime.Today;
		}

		/// <summary>
		/// Same shortcut for the end date.
		/// </summary>
		private void Ende_DoubleClick(object sender, System.EventArgs e)
		{
			this.Ende.Value = System.DateTime.Today;
		}

		/// <summary>
		/// Wired to the kind's value change: the date and deadline are recalculated and the edit
		/// states refreshed for the new kind.
		/// </summary>
		private void Vorgangsart_Leave(object sender, System.EventArgs e)
		{
			this.SetDatum();
			this.RefreshEditStates();
		}

		/// <summary>
		/// True when the kind may be planned (or none is selected) and the start is empty or in the
		/// future. For example, a start tomorrow gives true, a start an hour ago gives false, and
		/// the past start is kept.
		/// </summary>
		private bool CanResetDatum()
		{
			bool planbar = !(((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue is int vorgangsartId) || new VorgangsartRepository(GBDB.Instance).GetPlanbar(vorgangsartId);
			bool startOffen = !(this.StartOderGeplant.Value is System.DateTime dateTime) || dateTime > System.DateTime.Now;
			if (planbar && startOffen)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// On unchecking, the start may be reset to now, document attachment becomes allowed, a row
		/// without Datum gets the start as Datum with Geplant cleared, and the deadline is
		/// recalculated.
		/// </summary>
		private void GeplantCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (false.Equals(this.GeplantCheckbox.Checked))
			{
				if (this.CanResetDatum())
				{
					this.StartOderGeplant.Value = System.DateTime.Now;
				}
				this.AllowAddDokument(allow: true);
				if (this.ds.Tables[0].Rows.Count != 0 && !(this.ds.Tables[0].Rows[0]["Datum"] is System.DateTime))
				{
					this.ds.Tables[0].Rows[0]["Datum"] = this.StartOderGeplant.Value;
					this.ds.Tables[0].Rows[0]["Geplant"] = System.DBNull.Value;
				}
			}
			if (false.Equals(this.GeplantCheckbox.Checked))
			{
				this.SetFrist();
			}
		}

		/// <summary>
		/// Places the start in Geplant or Datum and keeps the checkbox consistent. A checked box
		/// with a plannable kind gives Geplant. A future start with a plannable kind also gives
		/// Geplant and checks the box. Anything else gives Datum and unchecks it. Without a row,
		/// only the box is checked for a future start. SetFrist always runs at the end.
		/// </summary>
		private void SetDatum()
		{
			int? vorgangsartId = ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue as int?;
			bool planbar = !vorgangsartId.HasValue || VELVORA.GEObüro.Windows.Forms.Controls.Vorgang.IsPlanbar(vorgangsartId.Value);
			if (this.ds.Tables[0].Rows.Count != 0)
			{
				if (true.Equals(this.GeplantCheckbox.Checked) && planbar)
				{
					this.ds.Tables[0].Rows[0]["Datum"] = System.DBNull.Value;
					this.ds.Tables[0].Rows[0]["Geplant"] = this.StartOderGeplant.Value;
				}
				else if (this.StartOderGeplant.Value is System.DateTime dateTime && dateTime > System.DateTime.Now && planbar)
				{
					this.ds.Tables[0].Rows[0]["Datum"] = System.DBNull.Value;
					this.ds.Tables[0].Rows[0]["Geplant"] = this.StartOderGeplant.Value;
					this.GeplantCheckbox.Checked = true;
				}
				else
				{
					this.ds.Tables[0].Rows[0]["Datum"] = this.StartOderGeplant.Value;
					this.ds.Tables[0].Rows[0]["Geplant"] = System.DBNull.Value;
					this.GeplantCheckbox.Checked = false;
				}
			}
			else if (this.StartOderGeplant.Value is System.DateTime dateTime2 && dateTime2 > System.DateTime.Now && planbar)
			{
				this.GeplantCheckbox.Checked = true;
			}
			this.SetFrist();
		}

		private void StartOderGeplant_Leave(object sender, System.EventArgs e)
		{
			this.SetDatum();
		}

		/// <summary>
		/// Writes the computed deadline, or null when the kind has none, and pushes it through the
		/// first binding into the row right away.
		/// </summary>
		private void SetFrist()
		{
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue != null)
			{
				this.Frist.EditValue = this.GetFristDatum();
				this.Frist.DataBindings[0].WriteValue();
			}
		}

		/// <summary>
		/// Start plus the kind's number of days, keeping the time of day: for example, a start at
		/// 10:00 with 14 days gives 10:00 fourteen days later. Null when no kind is selected, the
		/// day count is 0 or less, or the start is empty.
		/// </summary>
		private System.DateTime? GetFristDatum()
		{
			System.DateTime? result = null;
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue != null)
			{
				int frist = new VorgangsartRepository(GBDB.Instance).GetFrist((int)((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue);
				if (frist > 0 && this.StartOderGeplant.Value is System.DateTime)
				{
					result = ((System.DateTime)this.StartOderGeplant.Value).AddDays(frist);
				}
			}
			return result;
		}

		private bool VorgangsartHasFrist()
		{
			return this.GetFristDatum().HasValue;
		}

		/// <summary>
		/// Added or Detached means the row has not been saved yet.
		/// </summary>
		private bool IsDataRowNew()
		{
			DataRowState rowState = ((DataRowView)base._bm.Current).Row.RowState;
			return rowState == DataRowState.Added || rowState == DataRowState.Detached;
		}

		private void Auftrag_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.RefreshAdressFilter(this.Adresse, this.Auftrag);
		}

		/// <summary>
		/// Does nothing when the setting allows all addresses. With an order selected, it clears
		/// the address and restricts the list to that order's addresses. Without an order, it
		/// removes the filter, reloads the list keeping the current value, and selects the single
		/// entry when exactly one remains.
		/// </summary>
		private void RefreshAdressFilter(GBComboBoxAdresse adressComboBox, GBComboBoxAuftrag auftragComboBox)
		{
			if (!GEObüroMain.GBEinstellungen.AlleAdressenFürVorgänge)
			{
				if (((VELVORA.Core.Forms.Controls.BaseComboBox)auftragComboBox).SelectedValue is int)
				{
					((VELVORA.Core.Forms.Controls.BaseComboBox)adressComboBox).SelectedValue = null;
					int id = (int)((VELVORA.Core.Forms.Controls.BaseComboBox)auftragComboBox).SelectedValue;
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)adressComboBox).Filter = GBAuftrag.AuftragsAdressenFilter(new[] { id });
				}
				else
				{
					object selectedValue = ((VELVORA.Core.Forms.Controls.BaseComboBox)adressComboBox).SelectedValue;
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)adressComboBox).Filter = "";
					((VELVORA.Core.Forms.Controls.GEObüroComboBox)adressComboBox).LoadComboList(selectedValue);
					if (((System.Windows.Forms.ComboBox)adressComboBox).Items.Count == 1)
					{
						((System.Windows.Forms.ListControl)adressComboBox).SelectedIndex = 0;
					}
				}
			}
		}

		/// <summary>
		/// The order filter also narrows the address filter. An empty result calls SetSelect with
		/// id -1 so the details show no record; otherwise the first match is selected.
		/// </summary>
		private void Suche_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (sender == this.AuftragFilter)
			{
				this.RefreshAdressFilter(this.AdresseFilter, this.AuftragFilter);
			}
			((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.AuswahlComboBox).Filter = this.CreateFilter();
			((VELVORA.Core.Forms.Controls.GEObüroComboBox)this.AuswahlComboBox).Requery();
			if (((System.Windows.Forms.ComboBox)this.AuswahlComboBox).Items.Count == 0)
			{
				((VELVORA.Core.Forms.Controls.BaseComboBox)this.AuswahlComboBox).SelectedValue = null;
				this.SetSelect(new SelectEventArgs("Vorgang", -1));
			}
			else
			{
				((System.Windows.Forms.ListControl)this.AuswahlComboBox).SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Hides the base method with `new` and only forwards to it, so the designer wiring can
		/// reach it privately.
		/// </summary>
		private new void Combo_Click(object sender, System.EventArgs args)
		{
			base.Combo_Click(sender, args);
		}

		/// <summary>
		/// Joins the chosen filters with AND and cuts off the last "AND ". For example, order 7 and
		/// address 3 give "#Auftrag=7 AND #Adresse=3 " with one trailing space. No selection gives
		/// an empty filter.
		/// </summary>
		private string CreateFilter()
		{
			string filter = "";
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.AuftragFilter).SelectedValue != null)
			{
				filter += $"#Auftrag={((VELVORA.Core.Forms.Controls.BaseComboBox)this.AuftragFilter).SelectedValue} AND ";
			}
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.VorgangsartFilter).SelectedValue != null)
			{
				filter += $"#Vorgangsart={((VELVORA.Core.Forms.Controls.BaseComboBox)this.VorgangsartFilter).SelectedValue} AND ";
			}
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.AdresseFilter).SelectedValue != null)
			{
				filter += $"#Adresse={((VELVORA.Core.Forms.Controls.BaseComboBox)this.AdresseFilter).SelectedValue} AND ";
			}
			if (filter != "")
			{
				return filter.Remove(filter.Length - 4, 4);
			}
			return string.Empty;
		}

		/// <summary>
		/// SetEditStates sets GeplantCheckbox.Checked, so the handler is detached meanwhile and
		/// cannot reset the start date or write the date columns.
		/// </summary>
		private void RefreshEditStates()
		{
			((DevExpress.XtraEditors.CheckEdit)this.GeplantCheckbox).CheckedChanged -= new System.EventHandler(GeplantCheckbox_CheckedChanged);
			this.SetEditStates();
			((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).Redraw();
			((DevExpress.XtraEditors.CheckEdit)this.GeplantCheckbox).CheckedChanged += new System.EventHandler(GeplantCheckbox_CheckedChanged);
		}

		/// <summary>
		/// Derives every control's visibility, tab stop and read-only state from the record state.
		/// newRow means no data and no navigator selection. dataRow stays null unless a saved
		/// record is loaded. Each expression that reads dataRow tests !newRow &amp;&amp; !editOpen
		/// first, so it never indexes a null row.
		/// </summary>
		private void SetEditStates()
		{
			VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem comboItem = ((System.Windows.Forms.ComboBox)this.AuswahlComboBox).SelectedItem as VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;
			bool newRow = (this.ds == null || this.ds.Tables[0].Rows.Count == 0) && comboItem == null;
			// editOpen means editing is open: a selected placeholder with value -1, or a selected item
			// that has no loaded row.
			bool editOpen = !newRow && comboItem != null && (int)comboItem.Wert == -1 || this.IsItemWithoutData(comboItem, this.ds);
			DataRow dataRow = ((!newRow && !editOpen) ? this.ds.Tables[0].Rows[0] : null);
			int? vorgangsartId = ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue as int?;
			bool planbar = !vorgangsartId.HasValue || VELVORA.GEObüro.Windows.Forms.Controls.Vorgang.IsPlanbar(vorgangsartId.Value);
			// Editing the planned date is allowed only while Datum is empty, which means the
			// record has not started.
			bool allowEditPlanned = planbar && !newRow && !editOpen && dataRow["Datum"] is System.DBNull;
			bool allowSetDokument = !newRow && !editOpen && !(dataRow["#Dokument"] is System.DBNull);
			// Kinds 2 to 5 are treated as invoice kinds here, in CheckAll and in Delete, and only
			// they show the invoice group.
			bool isRechnung = !newRow && !editOpen && (int)dataRow["#Vorgangsart"] >= 2 && (int)dataRow["#Vorgangsart"] <= 5;
			bool auftragRadioChecked = ((DevExpress.XtraEditors.CheckEdit)this.AuftragRadio).Checked;
			// true.Equals gives false for null or DBNull, so a missing column value counts as not
			// editable.
			bool adresseEditierbar = true.Equals(this.GetFromVorgangsart("AdresseEditierbar"));
			bool auftragEditierbar = true.Equals(this.GetFromVorgangsart("AuftragEditierbar"));
			// An open entry uses the new-record layout, with the radio choice and without the
			// filter group.
			this.SetLayout(editOpen);
			((DevExpress.XtraLayout.BaseLayoutItem)this.layoutControlGroupRechnungsdaten).Visibility = (isRechnung && !GEObüroMain.meineRechte.Keine_Geldbeträge) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			((System.Windows.Forms.Control)this.Vorgangsart).TabStop = editOpen;
			((VELVORA.Core.Forms.Controls.ReadOnlyComboBox)this.Vorgangsart).ReadOnly = !editOpen;
			((System.Windows.Forms.Control)this.GeplantCheckbox).Enabled = editOpen || (allowEditPlanned && planbar);
			this.GeplantCheckbox.TabStop = editOpen || allowEditPlanned;
			((System.Windows.Forms.Control)this.Benutzer_Bearbeiter).TabStop = editOpen || allowEditPlanned;
			((System.Windows.Forms.Control)this.StartOderGeplant).Enabled = editOpen || (allowEditPlanned && !newRow);
			this.StartOderGeplant.TabStop = editOpen || allowEditPlanned;
			((System.Windows.Forms.Control)this.Auftrag).TabStop = editOpen && auftragRadioChecked;
			((System.Windows.Forms.Control)this.Auftragsliste).TabStop = editOpen && !auftragRadioChecked;
			this.AuftragslisteRadio.TabStop = editOpen && auftragRadioChecked;
			this.AuftragRadio.TabStop = editOpen && !auftragRadioChecked;
			// Attaching is allowed during open editing, or for a saved row that is neither still
			// planned nor already linked to a document.
			this.AllowAddDokument(editOpen || (!newRow && !allowEditPlanned && !allowSetDokument));
			((System.Windows.Forms.Control)this.Benutzer_Bearbeiter).TabStop = editOpen || allowEditPlanned;
			((System.Windows.Forms.Control)this.Adresse).TabStop = editOpen || allowEditPlanned;
			((VELVORA.Core.Forms.Controls.ReadOnlyComboBox)this.Benutzer_Bearbeiter).ReadOnly = !((System.Windows.Forms.Control)this.Adresse).TabStop;
			((VELVORA.Core.Forms.Controls.ReadOnlyComboBox)this.Adresse).ReadOnly = (!adresseEditierbar && !((System.Windows.Forms.Control)this.Adresse).TabStop);
			((System.Windows.Forms.Control)this.Korrespondenznr).TabStop = editOpen;
			((System.Windows.Forms.TextBoxBase)this.Korrespondenznr).ReadOnly = !editOpen;
			((VELVORA.Core.Forms.Controls.ReadOnlyComboBox)this.Auftrag).ReadOnly = (!auftragEditierbar && (!editOpen || !auftragRadioChecked));
			((VELVORA.Core.Forms.Controls.ReadOnlyComboBox)this.Auftragsliste).ReadOnly = (!editOpen || auftragRadioChecked);
			((System.Windows.Forms.TextBoxBase)this.Bemerkung).ReadOnly = newRow;
			((System.Windows.Forms.Control)this.Frist).Enabled = !newRow;
			this.Frist.TabStop = !newRow;
			// For loaded rows the checkbox mirrors "still planned", so it stays in line with the
			// Datum and Geplant columns.
			this.GeplantCheckbox.Checked = (!newRow && allowEditPlanned);
			if (editOpen)
			{
				this.RefreshStandardSettings();
			}
			((System.Windows.Forms.Control)this.GeplantCheckbox).Enabled = allowEditPlanned || (editOpen && planbar);
		}

		/// <summary>
		/// Reads one column of the selected kind's row. Callers pass fixed column names, and the id
		/// goes in as a positional OleDb parameter, whose name is ignored. Returns null without a
		/// kind, and DBNull when the column is empty.
		/// </summary>
		private object GetFromVorgangsart(string fieldName)
		{
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue == null)
			{
				return null;
			}
			string commandText = "select " + fieldName + " from GBVorgangsart where ID = ?";
			using (OleDbCommand dbCommand = this.dbConnector.CreateCommand(commandText))
			{
				dbCommand.Parameters.AddWithValue("@id", ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue);
				return dbCommand.ExecuteScalar();
			}
		}

		/// <summary>
		/// A navigator item is selected but no row was loaded for it.
		/// </summary>
		private bool IsItemWithoutData(VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem it, DataSet ds)
		{
			return it != null && ds.Tables[0].Rows.Count == 0;
		}

		/// <summary>
		/// A pending document path on a loaded record counts as a change even when no bound column
		/// changed.
		/// </summary>
		public override bool HasChanges()
		{
			return (this.ExistDaten() && this.Vorgang_Dok.Enabled && this.Vorgang_Dok.Text.Length > 0) || base.HasChanges();
		}

		/// <summary>
		/// Returns true when validation fails. The order of checks is: navigator and kind not
		/// empty, zip program closed, confirmation for an already closed Vorgang, at least one of
		/// order, list, address or processor, a start date, date order, rules for invoice and
		/// dunning kinds, and a missing deadline. Declining the "already closed" prompt marks
		/// failure but lets the other checks still report.
		/// </summary>
		public override bool CheckAll()
		{
			bool checkFailed = base.CheckNotEmpty(this.AuswahlComboBox) || base.CheckNotEmpty(this.Vorgangsart);
			if (checkFailed)
			{
				return checkFailed;
			}
			if (this.p != null && !this.p.HasExited)
			{
				base.ErrorMessage(this.Vorgang_Dok, ml.ml_string(2579, "Das ZIP-Dokument muss zunächst geschlossen werden!"));
				return true;
			}
			GBComboBoxVorgang.ComboItemVorgang comboItemVorgang = ((System.Windows.Forms.ComboBox)this.AuswahlComboBox).SelectedItem as GBComboBoxVorgang.ComboItemVorgang;
			if (comboItemVorgang != null && comboItemVorgang.Ende != System.DateTime.MinValue)
			{
				checkFailed |= !this.ConfirmMessage(ml.ml_string(2580, "Vorgang bereits geschlossen. Ändern?"), true);
			}
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue == null && ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftragsliste).SelectedValue == null && ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Adresse).SelectedValue == null && ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Benutzer_Bearbeiter).SelectedValue == null)
			{
				base.ErrorMessage(this.Auftrag, ml.ml_string(2103, "Bitte wählen sie einen Auftrag, eine Auftragsliste, eine Adresse oder einen Bearbeiter aus!"));
				return true;
			}
			// Before the date checks, the start is written into Geplant or Datum according to the
			// checkbox.
			if (this.StartOderGeplant.Value is System.DateTime)
			{
				if (this.ds.Tables[0].Rows.Count != 0)
				{
					if (true.Equals(this.GeplantCheckbox.Checked))
					{
						this.ds.Tables[0].Rows[0]["Geplant"] = this.StartOderGeplant.Value;
						this.ds.Tables[0].Rows[0]["Datum"] = System.DBNull.Value;
					}
					if (false.Equals(this.GeplantCheckbox.Checked))
					{
						this.ds.Tables[0].Rows[0]["Datum"] = this.StartOderGeplant.Value;
						this.ds.Tables[0].Rows[0]["Geplant"] = System.DBNull.Value;
					}
				}
				if (this.Ende.Value is System.DateTime)
				{
					if (((System.DateTime)this.Ende.Value).Date < ((System.DateTime)this.StartOderGeplant.Value).Date)
					{
						base.ErrorMessage(this.Ende, ml.ml_string(2104, "Das Ende-Datum muss hinter dem Startdatum liegen!"));
						return true;
					}
					// For a started record the end may not lie after tomorrow 00:00. For example,
					// today 18:00 passes and tomorrow 08:00 fails.
					if (this.ds.Tables[0].Rows[0]["Datum"] is System.DateTime && (System.DateTime)this.Ende.Value > System.DateTime.Today + new System.TimeSpan(24, 0, 0))
					{
						base.ErrorMessage(this.Ende, ml.ml_string(4857, "Das Ende-Datum darf nicht in der Zukunft liegen."));
						return true;
					}
				}
				if (this.Frist.Value is System.DateTime && ((System.DateTime)this.Frist.Value).Date < ((System.DateTime)this.StartOderGeplant.Value).Date)
				{
					base.ErrorMessage(this.Frist, ml.ml_string(2105, "Das Frist-Datum muss hinter dem Startdatum liegen!"));
					return true;
				}
				if ((int)((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue >= 2 && (int)((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue <= 5)
				{
					if (comboItemVorgang != null && comboItemVorgang.Ende != System.DateTime.MinValue && this.Ende.Value is System.DateTime && comboItemVorgang.Ende != (System.DateTime)this.Ende.Value)
					{
						base.ErrorMessage(this.Ende, ml.ml_string(2113, "Das Ende-Datum darf bei Rechnungsvorgängen nicht verändert werden!"));
						return true;
					}
					// For invoice kinds the start may not be set here when the row is new
					// (negative ID) or had no Datum originally.
					if (this.StartOderGeplant.Value is System.DateTime && ((DevExpress.XtraEditors.CheckEdit)this.GeplantCheckbox).CheckState == CheckState.Unchecked && ((int)this.ds.Tables[0].Rows[0]["ID"] < 0 || !(this.ds.Tables[0].Rows[0]["Datum", DataRowVersion.Original] is System.DateTime)))
					{
						base.ErrorMessage(this.StartOderGeplant, ml.ml_string(2114, "Rechnungsvorgänge dürfen hier nicht gesetzt werden!"));
						return true;
					}
					// An invoice Vorgang may keep an end it already had, but cannot get one here.
					if (this.Ende.Value is System.DateTime && !(this.ds.Tables[0].Rows[0]["Ende", DataRowVersion.Original] is System.DateTime))
					{
						base.ErrorMessage(this.Ende, ml.ml_string(3373, "Rechnungsvorgänge dürfen hier nicht geschlossen werden!\nBenutzen Sie den Dialog Kontoauszüge erfassen !"));
						return true;
					}
				}
				// Kinds 6 to 9 with the planned box unchecked are rejected, with the message that
				// dunning notices cannot be closed.
				if ((int)((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue >= 6 && (int)((VELVORA.Core.Forms.Controls.BaseComboBox)this.Vorgangsart).SelectedValue <= 9 && false.Equals(this.GeplantCheckbox.Checked))
				{
					base.ErrorMessage(ml.ml_string(3372, "Mahnungen können nicht geschlossen werden\nSchließen Sie die zugehörige Rechnung !"));
					return true;
				}
			}
			else
			{
				base.ErrorMessage(this.StartOderGeplant, ml.ml_string(2106, "Das Datum muss definiert sein!"));
				return true;
			}
			// Declining the prompt fails without another message, because the dialog already told
			// the user.
			if (this.IsDataRowNew() && this.VorgangsartHasFrist() && !(this.Frist.Value is System.DateTime) && !this.ShouldIgnoreEmptyFrist())
			{
				return true;
			}
			if (checkFailed)
			{
				return checkFailed;
			}
			return base.CheckAll();
		}

		/// <summary>
		/// Yes returns true, which lets CheckAll continue without a deadline.
		/// </summary>
		private bool ShouldIgnoreEmptyFrist()
		{
			string message = "Es wurde keine Frist eingetragen. Trotzdem speichern?";
			string caption = "Vorgang speichern";
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			MessageBoxIcon icon = MessageBoxIcon.Asterisk;
			return System.Windows.Forms.MessageBox.Show(message, caption, buttons, icon) == DialogResult.Yes;
		}

		protected override void rejectChanges()
		{
			base.rejectChanges();
			// After discarding, the document field and its buttons are locked again.
			this.AllowAddDokument(allow: false);
		}

		/// <summary>
		/// The licence module overrides the request. The document field, delete flag, scan button
		/// and zip button always change together.
		/// </summary>
		private void AllowAddDokument(bool allow)
		{
			allow = allow && GEObüroMain.LizenzManager.Module.BSDOKU;
			this.Vorgang_Dok.Enabled = allow;
			this.Vorgang_Dok.TabStop = allow;
			this.löschen.TabStop = allow;
			((System.Windows.Forms.Control)this.löschen).Enabled = allow;
			((System.Windows.Forms.Control)this.scannen).TabStop = allow;
			((System.Windows.Forms.Control)this.scannen).Enabled = allow;
			((System.Windows.Forms.Control)this.zippen).TabStop = allow;
			((System.Windows.Forms.Control)this.zippen).Enabled = allow;
		}

		/// <summary>
		/// Saves every row of the table through a `Vorgang` model. An order-list selection first
		/// replaces the row with one copy per order, using temporary negative IDs: three orders
		/// give -2, -3 and -4. A negative ID creates a new Vorgang, any other loads the existing
		/// one. Afterwards the rows are accepted, the external requester is notified once, and
		/// AfterSaveChanges runs.
		/// </summary>
		public override void SaveChanges()
		{
			if (this.ds == null || this.ds.Tables.Count == 0 || this.ds.Tables[0].Rows.Count == 0)
			{
				return;
			}
			if (((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftragsliste).SelectedValue != null)
			{
				DataRow dataRow = this.ds.Tables[0].Rows[0];
				object[] itemArray = dataRow.ItemArray;
				DataTable dataTable = new DataTable();
				using (OleDbDataAdapter oleDbDataAdapter = GBDB.Instance.CreateDataAdapter("select * from GBAuftragAuftragsliste where #Auftragsliste = ?"))
				{
					oleDbDataAdapter.SelectCommand.Parameters.AddWithValue("@auftragsliste", ((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftragsliste).SelectedValue);
					oleDbDataAdapter.Fill(dataTable);
				}
				if (dataTable.Rows.Count != 0)
				{
					this.ds.Tables[0].Rows.Remove(dataRow);
					foreach (DataRow auftragRow in dataTable.Rows)
					{
						DataRow copyRow = this.ds.Tables[0].NewRow();
						copyRow.ItemArray = itemArray;
						copyRow["#Auftrag"] = auftragRow["#Auftrag"];
						// IDs start at -2 and go down by position in the order list.
						copyRow["ID"] = -dataTable.Rows.IndexOf(auftragRow) - 2;
						this.ds.Tables[0].Rows.Add(copyRow);
					}
				}
			}
			int savedId = 0;
			foreach (DataRow dataRow in this.ds.Tables[0].Rows)
			{
				int vorgangId = (int)dataRow["ID"];
				Vorgang vorgang = ((vorgangId < 0) ? new Vorgang(null) : new Vorgang(vorgangId, null));
				object value = dataRow["#Auftrag"];
				if (value is int)
				{
					int auftragId = (int)value;
					vorgang.AuftragId = auftragId;
				}
				value = dataRow["#Adresse"];
				if (value is int)
				{
					int adresseId = (int)value;
					vorgang.AdresseId = adresseId;
				}
				value = dataRow["#Vorgangsart"];
				if (value is int)
				{
					int vorgangsartId = (int)value;
					vorgang.VorgangsartId = vorgangsartId;
				}
				value = dataRow["#Benutzer#Bearbeiter"];
				if (value is int)
				{
					int bearbeiterId = (int)value;
					vorgang.BenutzerId = bearbeiterId;
				}
				else
				{
					// Without a processor the model receives -1.
					vorgang.BenutzerId = -1;
				}
				value = dataRow["Geplant"];
				if (value is System.DateTime)
				{
					System.DateTime planned = (System.DateTime)value;
					vorgang.Geplant = planned;
				}
				value = dataRow["Datum"];
				if (value is System.DateTime)
				{
					System.DateTime datum = (System.DateTime)value;
					vorgang.SetDatumMitZeit(datum);
				}
				value = dataRow["Frist"];
				if (value is System.DateTime)
				{
					System.DateTime frist = (System.DateTime)value;
					vorgang.Frist = frist;
				}
				else
				{
					// Without a deadline or end, the model gets the DateTimeNotSet marker.
					vorgang.Frist = VELVORA.GEObüro.Windows.Forms.Controls.Vorgang.DateTimeNotSet;
				}
				value = dataRow["Ende"];
				if (value is System.DateTime)
				{
					System.DateTime ende = (System.DateTime)value;
					vorgang.Ende = ende;
				}
				else
				{
					vorgang.Ende = VELVORA.GEObüro.Windows.Forms.Controls.Vorgang.DateTimeNotSet;
				}
				string bemerkung = dataRow["Bemerkung"] as string;
				if (bemerkung != null)
				{
					vorgang.Bemerkung = bemerkung;
				}
				value = dataRow["Korrespondenznr"];
				if (value is long)
				{
					long korrespondenznr = (long)value;
					vorgang.Korrespondenznr = korrespondenznr;
				}
				// With an attached document, the row is saved through the archive callback and not
				// directly.
				if (this.Vorgang_Dok.Enabled && this.Vorgang_Dok.Text != "")
				{
					GBDB.Instance.BeginTransaction();
					try
					{
						// Runs after the file has been moved into the archive. Only then is the
						// document ID known and the Vorgang saved; savedId is set from inside this
						// callback.
						Action<int?> saveActionAfterMovingIntoTheAblage = delegate(int? docId)
						{
							if (docId.HasValue)
							{
								vorgang.DokumentId = Convert.ToInt32(docId);
							}
							vorgang.DokumentablageAktiv = true;
							savedId = this.SaveVorgang(dataRow, vorgang);
						};
						// Read before committing, because the unboxing cast needs the checkbox
						// value to be a bool.
						bool deleteAfterScan = (bool)this.löschen.Checked;
						GBDB.Instance.CommitTransaction();
						DokumentenManagement.Instance.AddToAblage(this.Vorgang_Dok.Text, deleteAfterScan, vorgang.Datum, saveActionAfterMovingIntoTheAblage);
					}
					catch (System.Exception ex)
					{
						GBDB.Instance.RollbackTransaction();
						base.ErrorMessage(ex.Message);
						return;
					}
				}
				else
				{
					savedId = vorgang.Save(dataRow, base.GetCaption());
				}
				// Replaces a temporary negative ID with the id returned by the save.
				dataRow["ID"] = savedId;
			}
			this.AllowAddDokument(allow: false);
			// Leaves the rows unchanged, so HasChanges and the save prompt see no pending edits.
			this.ds.Tables[0].AcceptChanges();
			((DevExpress.XtraEditors.CheckEdit)this.AuftragRadio).Checked = true;
			if (this.geografThreadId != -1)
			{
				this.SendGEOgrafAuftragsId();
				this.geografThreadId = -1;
			}
			this.AfterSaveChanges();
		}

		private int SaveVorgang(DataRow r, Vorgang vorgang)
		{
			return vorgang.Save(r, base.GetCaption());
		}

		/// <summary>
		/// Posts the selected order id as wParam and the stored id as lParam. An order must be
		/// selected, because the unboxing cast fails on null.
		/// </summary>
		private void SendGEOgrafAuftragsId()
		{
			int auftragId = (int)((VELVORA.Core.Forms.Controls.BaseComboBox)this.Auftrag).SelectedValue;
			GBVorgang.PostThreadMessage(this.geografThreadId, this.WM_GEOGRAFMSG, auftragId, this.geografId);
		}

		/// <summary>
		/// Invoice kinds cannot be deleted. For dunning kinds with a parent Vorgang, the matching
		/// booking rows of the parent's invoice are removed within one day from the record's Datum,
		/// from that time until the same time the next day. An offer deletes its GBAngebot rows,
		/// and linked appointments are removed before the base deletes the record.
		/// </summary>
		protected override bool Delete()
		{
			if (!this.ExistDaten())
			{
				return false;
			}
			DataRow dataRow = this.ds.Tables[0].Rows[0];
			if ((int)dataRow["#Vorgangsart"] >= 2 && (int)dataRow["#Vorgangsart"] <= 5)
			{
				base.ErrorMessage(ml.ml_string(2169, "Rechnungsvorgänge dürfen nicht gelöscht werden !"));
				return false;
			}
			if ((int)dataRow["#Vorgangsart"] >= 6 && (int)dataRow["#Vorgangsart"] <= 9 && (int)dataRow["#Vorgang#übergeordnet"] > 0)
			{
				object value = dataRow["Datum"];
				string commandText = "delete gbbuchung where datum>=? and datum<dateadd(dd,1,?) and #buchungsart=4 and buchen=1 and #rechnung=(select id from gbrechnung where #vorgang=" + (int)dataRow["#Vorgang#übergeordnet"] + ")";
				using (OleDbCommand command = GBDB.Instance.CreateCommand(commandText))
				{
					command.Parameters.AddWithValue("@datumVon", value);
					command.Parameters.AddWithValue("@datumBis", value);
					command.ExecuteNonQuery();
				}
			}
			if ((int)dataRow["#Vorgangsart"] == (int)Contracts.Vorgangsart.Angebot)
			{
				string commandText2 = "DELETE FROM GBAngebot WHERE #Vorgang=?;";
				using (OleDbCommand command2 = GBDB.Instance.CreateCommand(commandText2))
				{
					// Uses the navigator's selected id, or DBNull when nothing is selected.
					command2.Parameters.AddWithValue("@vorgang", ((VELVORA.Core.Forms.Controls.BaseComboBox)((System.Windows.Forms.ComboBox)this.navigator)).SelectedValue ?? System.DBNull.Value);
					command2.ExecuteNonQuery();
				}
			}
			VELVORA.GEObüro.Windows.Forms.Controls.Vorgang.DeleteConnectedAppointments((int)dataRow["id"], null);
			base.Delete();
			return true;
		}

		/// <summary>
		/// True only when a data set with at least one row is loaded.
		/// </summary>
		private bool ExistDaten()
		{
			return this.ds != null && this.ds.Tables.Count > 0 && this.ds.Tables[0].Rows.Count > 0;
		}

		public override void Reset()
		{
			base.Reset();
			// After a reset the layout for an existing record is shown, with the filter group and
			// without the radio choice.
			this.SetLayout(forNewVorgang: false);
		}

		/// <summary>
		/// Lets pending window messages run, starts a new record, then overwrites its values. The
		/// order is cleared explicitly, so the history value set for a new record does not remain.
		/// </summary>
		public void PresetNewVorgang(int vorgangsartId, int adressId, System.DateTime datum, string bemerkung)
		{
			System.Windows.Forms.Application.DoEvents();
			this.OnNeu();
			this.AuftragsId = null;
			this.VorgangsartId = vorgangsartId;
			this.AdresseId = adressId;
			this.StartOderGeplant.EditValue = datum;
			this.BemerkungsText = bemerkung;
		}

		/// <summary>
		/// The flag is true only during this call, and finally resets it even after the early
		/// return. If a candidate file exists, OnNeu starts the import chain; otherwise an info
		/// message says whether the directory setting is missing or no files were found.
		/// </summary>
		private void gbButtonAutoImport_Click(object sender, System.EventArgs e)
		{
			this.autoImportActive = true;
			try
			{
				this.importDokument = null;
				if (this.GetNextImportDokument() != null)
				{
					this.OnNeu();
					return;
				}
				string message = (string.IsNullOrEmpty(GEObüroMain.GBEinstellungen.VerzeichnisDokumentImport) ? "Es wurde kein Verzeichnis für den Auto-Import hinterlegt." : "Es konnten keine Dateien zum importieren gefunden werden.");
				CoreFactory.CreateUserCommunicator(this).Info("Dokument Auto-Import", message);
			}
			finally
			{
				this.autoImportActive = false;
			}
		}
	}
}
