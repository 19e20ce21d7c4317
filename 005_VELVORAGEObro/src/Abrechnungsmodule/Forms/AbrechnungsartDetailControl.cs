/*
 * Edits one billing calculation. SetAbrechnung keeps the given calculation as the original and
 * works on a clone: it fills both structure trees, binds the KoStat editors according to the
 * interfaces the clone implements, and loads either a calculation-specific control or the format
 * tree with its HTML designer into the central panel. SetDockPanelVisibility shows or hides the
 * format, text, side-cost, KoStat, split and property panels by calculation type. Activating a
 * panel or selecting a tree node pushes that node's calculation into both HTML designers. The
 * static hour and side-cost table helpers are copied from the module-wide ones and share a static
 * EventDisposer, which InitProperties detaches and refills. AcceptChanges writes the clone back
 * through the shared helper and transfers the selected rows, while Settings stores the layout,
 * splitter positions and KoStat defaults as a positional array.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Events;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using KoStat.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
	public partial class AbrechnungsartDetailControl : DevExpress.XtraEditors.XtraUserControl, VELVORA.Core.Contracts.IExecutor, ISettings
	{
		#region Ereignisse

		#region Private

		/// <summary>
		/// Runs when the form is shown and decides which employee-group picker supplies the Fodis
		/// and take-over hours. With no main service, or when no picker is found under the
		/// service's control, the KoStat picker is used. The KoStat picker is also made visible
		/// when the found picker is not set for both outside and inside work. Hour changes in a
		/// found picker are copied into the clone through ReadZusätzlicheStunden. For a newly added
		/// calculation the chosen picker is then opened with the owning detail form.
		/// </summary>
		private void setHauptLeistung(AbrechnungsartControl abrechnungsartControl)
		{
			Control foundControlForEvent;
			// foundControlForEvent receives the control that hosts the main service, and it is
			// only searched when a main service was returned.
			AbrechnungsartBerechnung taskAbrechnung = abrechnungsartControl.GetHauptLeistung(out foundControlForEvent);

			MitarbeitergruppenAuswahl mitarbeitergruppenAuswahl = null;
			if (taskAbrechnung == null)
			{
				mitarbeitergruppenAuswahlKoStat.Visible = true;
				mitarbeitergruppenAuswahl = mitarbeitergruppenAuswahlKoStat;
			}
			else
			{
				mitarbeitergruppenAuswahl = FindTagebuchAuswahlControl(foundControlForEvent);
				mitarbeitergruppenAuswahlKoStat.Visible = mitarbeitergruppenAuswahl == null || !mitarbeitergruppenAuswahl.Aussen || !mitarbeitergruppenAuswahl.Innen;
				if (mitarbeitergruppenAuswahl == null)
				{
					mitarbeitergruppenAuswahl = mitarbeitergruppenAuswahlKoStat;
				}
				else
				{
					mitarbeitergruppenAuswahl.MitarbeiterGruppenStundenChanged += (_, __) =>
					{
						ReadZusätzlicheStunden(mitarbeitergruppenAuswahl);
					};
				}
			}

			// The direct cast throws if FindForm returns a form that is not an
			// AbrechnungsartDetailForm.
			if (AbrechnungsartAdded && mitarbeitergruppenAuswahl != null)
			{
				AbrechnungsartDetailForm form = (AbrechnungsartDetailForm)FindForm();
				mitarbeitergruppenAuswahl.Open(form);
			}
		}

		/// <summary>
		/// Copies the extra durations from the picker's reader into each KoStat interface the clone
		/// implements, then re-reads the bound editor so the screen shows the new value. A clone
		/// can implement several of these interfaces, so each block runs independently. The Count
		/// checks skip editors that have no binding, as happens when the calculation is not an
		/// IKoStatBerechnung and InitKoStatControls never ran.
		/// </summary>
		private void ReadZusätzlicheStunden(MitarbeitergruppenAuswahl mitarbeitergruppenAuswahl)
		{
			if (CurrentBerechnung is IKoStatFodis)
			{
				IKoStatFodis berechnung = (IKoStatFodis)CurrentBerechnung;
				berechnung.Fodis1 = mitarbeitergruppenAuswahl.ZusätzlicheStundenReader.GetFodis1Dauer();
				berechnung.Fodis2 = mitarbeitergruppenAuswahl.ZusätzlicheStundenReader.GetFodis2Dauer();
				if (textEditFodis1.DataBindings.Count > 0)
					textEditFodis1.DataBindings[0].ReadValue();
				if (textEditFodis2.DataBindings.Count > 0)
					textEditFodis2.DataBindings[0].ReadValue();
			}
			if (CurrentBerechnung is IKoStatFodisNs17)
			{
				var berechnung = (IKoStatFodisNs17)CurrentBerechnung;
				berechnung.Fodis = mitarbeitergruppenAuswahl.ZusätzlicheStundenReader.GetFodisDauer();
				if (textEditFodis.DataBindings.Count > 0)
					textEditFodis.DataBindings[0].ReadValue();
			}
			if (CurrentBerechnung is IKoStatÜbernahmeerfassung)
			{
				var berechnung = (IKoStatÜbernahmeerfassung)CurrentBerechnung;
				berechnung.Übernahmeerfassung = mitarbeitergruppenAuswahl.ZusätzlicheStundenReader.GetÜbernahmeerfassungDauer();
				if (textEditÜbernahmeerfassung.DataBindings.Count > 0)
					textEditÜbernahmeerfassung.DataBindings[0].ReadValue();
			}
		}

		/// <summary>
		/// Depth-first search in Controls order that returns the first MitarbeitergruppenAuswahl
		/// found, or null when there is none. For example, children [Panel containing picker A,
		/// picker B] yield A, because the panel is searched before B is reached.
		/// </summary>
		private MitarbeitergruppenAuswahl FindTagebuchAuswahlControl(Control control)
		{
			MitarbeitergruppenAuswahl mitarbeitergruppenAuswahl = null;
			foreach (Control childControl in control.Controls)
			{
				if (childControl is MitarbeitergruppenAuswahl)
				{
					mitarbeitergruppenAuswahl = (MitarbeitergruppenAuswahl)childControl;
					break;
				}
				else if (childControl.HasChildren)
				{
					mitarbeitergruppenAuswahl = FindTagebuchAuswahlControl(childControl);
					if (mitarbeitergruppenAuswahl != null)
					{
						break;
					}
				}
			}

			return mitarbeitergruppenAuswahl;
		}

		/// <summary>
		/// Used when the calculation has no control of its own. The format split container (tree
		/// plus HTML designer) moves from the format dock panel into the central panel, and the now
		/// empty format dock panel is hidden. Adding a control to a new parent removes it from the
		/// old one, which is why SetAbrechnungsartControl puts it back into the format dock panel
		/// before the central panel is cleared.
		/// </summary>
		private void SetFormatControlIntoAbrechnungsArtControl()
		{
			panelAbrechnungsartControls.Controls.Clear();
			panelAbrechnungsartControls.Controls.Add(splitContainerControlFormat);
			HideDockPanel(true, dockPanelFormat);
		}

		#endregion

		#endregion

		#region Methoden

		#region Public

		/// <summary>
		/// Commits the editing session. The calculation control and the split control first flush
		/// their editors into the clone, and the clone then gets its display name and the Modified
		/// state. The clone replaces the original in the shared helper: as a top-level calculation
		/// when the original has no parent, and as a service property otherwise. Row selections are
		/// settled next, and only then are the selected hour and side-cost rows transferred, so
		/// TransferRows sees the final selection.
		/// </summary>
		public void AcceptChanges()
		{
			if (AbrechnungsartControl != null)
			{
				AbrechnungsartControl.AcceptChanges();
			}
			// The cast assumes that the single control InitAufteilungsDockPanel placed in this
			// panel is an AufteilungsControl.
			if (dockPanelAufteilung.ControlContainer.Controls.Count > 0)
			{
				((AufteilungsControl)dockPanelAufteilung.ControlContainer.Controls[0]).AcceptChanges();
			}
			CurrentBerechnung.AnzeigeName = AnzeigeName.Text;
			CurrentBerechnung.DataState = Core.Contracts.Data.DataStates.Modified;
			if (CurrentBerechnungOriginal.Parent == null)
			{
				GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.ReplaceAbrechnungsartBerechnung(CurrentBerechnungOriginal, CurrentBerechnung);
			}
			else
			{
				GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.ReplaceLeistungsProperty(CurrentBerechnungOriginal, CurrentBerechnung);
			}

			// In both tables, rows that are selected for this calculation's catalogue entry but
			// are no longer in the filtered view are deselected before anything is transferred.
			UnCheckRowsNotInView(NebenkostenTableHelper.DataTable);
			UnCheckRowsNotInView(StundenTableHelper.DataTable);

			// In automatic mode every row still visible in the side-cost view is selected and
			// assigned, replacing manual choices. SetNebenkostenAuswahl makes the selection column
			// read-only in this mode for the same reason.
			if (Properties.NebenkostenAutomatik)
			{
				gridControlContainerNebenkosten.GridControl.Focus();
				CheckRowsInView(gridControlContainerNebenkosten.TableHelper);
			}

			TransferRows(NebenkostenTableHelper.DataTable, GBAbrechnungsmodule.Instance.NebenkostenTable);
			TransferRows(StundenTableHelper.DataTable, GBAbrechnungsmodule.Instance.StundenTable);
		}

		/// <summary>
		/// Reloads the calculation held by the format tree's root node through the shared list's
		/// OnAbrechnungSelected, after clearing CurrentBerechnung. The nav bar's group expansion
		/// state is saved before the reload and applied afterwards. The control is looked up again
		/// after the reload instead of reusing the earlier reference.
		/// </summary>
		public void Requery()
		{
			AbrechnungsartNavBar abrechnungsartNavBar;
			abrechnungsartNavBar = AbrechnungsartControl as AbrechnungsartNavBar;
			// Starts empty, so a nav bar that exists only after the reload receives an empty
			// expansion state.
			var groupExpanstionState = new bool[] { };
			if (abrechnungsartNavBar != null)
			{
				groupExpanstionState = abrechnungsartNavBar.GroupExpansionState;
			}

			// Nodes[0] requires that SetAbrechnung has already filled the format tree.
			var berechnung = (AbrechnungsartBerechnung)treeViewAbrechnungsartFormat.Nodes[0].Tag;

			CurrentBerechnung = null;

            GBAbrechnungsmodule.Instance.AbrechnungsartenListe.OnAbrechnungSelected(berechnung, false);

			abrechnungsartNavBar = AbrechnungsartControl as AbrechnungsartNavBar;
			if (abrechnungsartNavBar != null)
			{
				abrechnungsartNavBar.GroupExpansionState = groupExpanstionState;
			}
		}

		#endregion

		#region Protected

		/// <summary>
		/// Docks the new control into the central panel and raises AbrechnungsartControlAdded, then
		/// calls Init with the added flag and the shared helper's current calculations. FindForm
		/// must return a form here, so the control has to be placed on one first. The Shown handler
		/// is removed before it is added, which leaves exactly one subscription even when
		/// calculations are switched several times.
		/// </summary>
		private void InitAbrechnungsartControl(AbrechnungsartControl abrechnungsartControl)
		{
			abrechnungsartControl.Dock = DockStyle.Fill;
			this.AbrechnungsartControlContainer.Controls.Add(abrechnungsartControl);
			OnAbrechnungsartControlAdded();


			abrechnungsartControl.Init(AbrechnungsartAdded, GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen);

			var form = FindForm();
			form.Shown -= form_Shown;
			form.Shown += form_Shown;

		}

		private void form_Shown(object sender, EventArgs e)
		{
			AbrechnungsartControl.Focus();
			setHauptLeistung(AbrechnungsartControl);
		}

		protected virtual void OnAbrechnungsartControlAdded()
		{
			AbrechnungsartControlAdded?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Private

		/// <summary>
		/// Behandelt das Ereignis AfterSelect des TreeView, um den Inhalt des DockPanels für die Konfiguration zu aktualisieren.
		/// </summary>
		private void treeViewAbrechnungsart_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Makes the panel that owns the sending tree the active one, then loads the selected
			// node's calculation into the designers.
			AktiviereDockPanel(sender);
			InitSelectedBerechnung();
		}

		/// <summary>
		/// Aktiviert das entsprechende <see cref="DockPanel"/> anhand <see cref="sender"/>
		/// </summary>
		/// <param name="sender"></param>
		private void AktiviereDockPanel(object sender)
		{
			var sForm = (AbrechnungsartDetailForm)FindForm();
			if (sender == treeViewAbrechnungsartText)
			{
				dockManager.ActivePanel = dockPanelText;
			}
			else if (sender == treeViewAbrechnungsartFormat)
			{
				dockManager.ActivePanel = dockPanelFormat;
			}
		}

		/// <summary>
		/// Returns null for a calculation that is not splittable, so InitProperties then receives a
		/// null split calculation.
		/// </summary>
		private AufteilungsBerechnung GetAufteilungsBerechnung(AufteilbareBerechnung aufteilbareBerechnung)
		{
			if (aufteilbareBerechnung == null)
			{
				return null;
			}
			return aufteilbareBerechnung.AufteilungsBerechnung;
		}

		/// <summary>
		/// Initialisiert das Aufteilungs-DockPanel
		/// </summary>
		private void InitAufteilungsDockPanel(AufteilbareBerechnung aufteilbareBerechnung)
		{
			// The panel is cleared every time, so a calculation without an active split leaves it
			// empty and AcceptChanges skips the split control.
			dockPanelAufteilung.ControlContainer.Controls.Clear();
			if (ExistAufteilung(aufteilbareBerechnung))
			{
				AbrechnungsartControl control = aufteilbareBerechnung.AufteilungsBerechnung.CreateControl();
				control.Dock = DockStyle.Fill;
				dockPanelAufteilung.ControlContainer.Controls.Add(control);
			}
		}

		/// <summary>
		/// Lädt den Aufteilung-Dockpanel neu
		/// </summary>
		public void ReloadAufteilungsPanel()
		{
			// Rebuilds the split panel from the calculation of the current control. Nothing
			// happens when that calculation is not splittable, and AbrechnungsartControl must not
			// be null.
			var aufteilbareBerechnung = AbrechnungsartControl.Abrechnungsart as AufteilbareBerechnung;
			if (aufteilbareBerechnung != null)
			{
				InitAufteilungsDockPanel(aufteilbareBerechnung);
			}
		}

		/// <summary>
		/// Prüft ob eine <see cref="AufteilbareBerechnung"/> existiert und eine Aufteilung aktiv ist
		/// </summary>
		/// <param name="aufteilbareBerechnung"></param>
		/// <returns></returns>
		private bool ExistAufteilung(AufteilbareBerechnung aufteilbareBerechnung)
		{
			// Needs three things: a splittable calculation, a split calculation on it, and its
			// AufteilungAktiv flag. A null at any step yields false.
			return aufteilbareBerechnung != null && aufteilbareBerechnung.AufteilungsBerechnung != null && aufteilbareBerechnung.AufteilungsBerechnung.AufteilungAktiv;
		}

		/// <summary>
		/// Calculations implementing IControlBerechnung get their own control in the central panel,
		/// and all others show the format tree and designer there. If the format split container
		/// currently sits in the central panel, it is first moved back into the format dock panel
		/// so that clearing the central panel does not leave it without a parent. When
		/// CreateControl returns null the central panel stays empty and AbrechnungsartControl
		/// returns null.
		/// </summary>
		private void SetAbrechnungsartControl()
		{
			if (CurrentBerechnung is IControlBerechnung)
			{
				if (AbrechnungsartControlContainer.Controls.Count > 0 && AbrechnungsartControlContainer.Controls[0] == splitContainerControlFormat)
				{
					dockPanelFormat.Controls.Clear();
					dockPanelFormat.Controls.Add(splitContainerControlFormat);
				}
				AbrechnungsartControlContainer.Controls.Clear();
				AbrechnungsartControl control = ((IControlBerechnung)CurrentBerechnung).CreateControl();
				if (control != null)
				{
					control.Abrechnungsart = CurrentBerechnung;
					InitAbrechnungsartControl(control);
				}
			}
			else
			{
				SetFormatControlIntoAbrechnungsArtControl();
			}
		}

		/// <summary>
		/// Connects the clone in three steps: first the property-grid object and table filters,
		/// then the split dock panel, then the central control. For a calculation that is not
		/// splittable, null is passed on and the split panel stays empty.
		/// </summary>
		private void IntigrateAbrechnungsart()
		{
			var aufteilbareBerechnung = CurrentBerechnung as AufteilbareBerechnung;
			var aufteilungsBerechnung = GetAufteilungsBerechnung(aufteilbareBerechnung);
			InitProperties(aufteilungsBerechnung);
			InitAufteilungsDockPanel(aufteilbareBerechnung);
			SetAbrechnungsartControl();
		}

		/// <summary>
		/// Initialisiert die Eigenschaften der <see cref="VELVORA.GEObüro.Abrechnungsmodule.Standard.AufteilungsBerechnung"/> für die Aufteilung. Zuständig für u.a. das Einstellen der Filter für die Leistungs-/Nebenkostenauswahl und Controls der Aufteilungsberechnung
		/// </summary>
		/// <param name="berechnung"></param>
		private void InitProperties(AufteilungsBerechnung berechnung)
		{
			// Releases the registrations made by the previous call, because SetUnterFilter
			// registers both helpers and their sub-filters again below.
			EventDisposer.Detach();

			var ansatzKonfigurationen = GBAbrechnungsmodule.Instance.AnsatzKonfigurationen;
			// The root node's calculation goes into SetRechnungsdaten together with both tables,
			// and its empty dates decide below whether configured defaults apply.
			var aufträge = (AbrechnungsartBerechnung)treeViewAbrechnungsartFormat.Nodes[0].Tag;
			// The handler is removed from the old Properties object before it is replaced, so the
			// discarded object no longer calls SetNebenkostenAuswahl.
			if (Properties != null)
			{
				Properties.PropertyChanged -= new PropertyChangedEventHandler(Properties_PropertyChanged);
			}
			Properties = new AbrechnungsartDetailProperties()
			{
				AufteilungsBerechnung = berechnung
			};
			Properties.SetRechnungsdaten(aufträge, NebenkostenTableHelper.DataTable, StundenTableHelper.DataTable);
			SetUnterFilter(NebenkostenTableHelper);
			SetUnterFilter(StundenTableHelper);

			// The filters are applied only after both sub-filters point at the new Properties
			// object.
			NebenkostenTableHelper.SetFilter();
			StundenTableHelper.SetFilter();

			// A date left at DateTime.MinValue on the root calculation counts as unset. In that
			// case, and only if the rate configuration has a value, Properties takes the
			// configured date; the calculation's own date stays MinValue.
			if (ansatzKonfigurationen.IsDatumBisSet && aufträge.DatumBis == DateTime.MinValue)
			{
				Properties.DatumBis = ansatzKonfigurationen.DatumBis;
			}
			if (ansatzKonfigurationen.IsDatumVonSet && aufträge.DatumVon == DateTime.MinValue)
			{
				Properties.DatumVon = ansatzKonfigurationen.DatumVon;
			}

			// Hour changes made in the KoStat picker are copied into the clone through
			// ReadZusätzlicheStunden.
			mitarbeitergruppenAuswahlKoStat.MitarbeiterGruppenStundenChanged += (_, __) =>
			{
				ReadZusätzlicheStunden(mitarbeitergruppenAuswahlKoStat);
			};

			// The grid gets the new object before PropertyChanged is wired. SetNebenkostenAuswahl
			// then sets the grid's read-only state from the current NebenkostenAutomatik value.
			propertyGridControlAbrechnungsart.SelectedObject = Properties;
			Properties.PropertyChanged += new PropertyChangedEventHandler(Properties_PropertyChanged);
			SetNebenkostenAuswahl();
		}

		private void Properties_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the automatic side-cost flag has an effect here, and all other property names
			// are ignored.
			if (e.PropertyName == nameof(Properties.NebenkostenAutomatik))
			{
				SetNebenkostenAuswahl();
			}
		}

		private void SetNebenkostenAuswahl()
		{
			gridControlContainerNebenkosten.AuswahlReadonly = Properties.NebenkostenAutomatik;
		}

		/// <summary>
		/// Creates the sub-filter on first use and points it at the current Properties. Both the
		/// filter and the helper are registered with the static disposer, so the next
		/// InitProperties or Dispose detaches them.
		/// </summary>
		private void SetUnterFilter(RechnungsdatenTableHelper helper)
		{
			if (helper.UnterFilter == null)
			{
				helper.UnterFilter = new RechnungsdatenDataViewFilter();
			}
			helper.UnterFilter.Parameter = Properties;
			EventDisposer.Add(helper.UnterFilter);
			EventDisposer.Add(helper);
		}

		/// <summary>
		/// Sortiert die <see cref="propertyGridControlAbrechnungsart"/>
		/// </summary>
		private void propertyGridControlAbrechnungsart_ApplyingPropertySortNames(object sender, CustomPropertyGridControl.ValueCancelEventArgs args)
		{
			// Fixes the grid's row order as automatic side costs, start date, end date. nameof
			// keeps the names in step with the property declarations.
			args.Value =
				new string[]
				{
					nameof(Properties.NebenkostenAutomatik),
					nameof(Properties.DatumVon),
					nameof(Properties.DatumBis)
				};
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Gibt den Container für das Control der aktuellen Abrechnungsart zurück
		/// <note type="implementnotes">Kein Setter vorhanden.</note>
		/// </summary>
		public Control AbrechnungsartControlContainer
		{
			get { return panelAbrechnungsartControls; }
		}

		/// <summary>
		/// Gibt das zur Konfiguration aktuell angezeigte Control zurück.
		/// <note type="implementnotes">Kein Setter vorhanden.</note>
		/// </summary>
		[DefaultValue(null)]
		public AbrechnungsartControl AbrechnungsartControl
		{
			// Returns the first control of the central panel only when it is a calculation
			// control. While the format split container sits there, the cast yields null.
			get
			{
				if (System.Windows.Forms.Designer.DesignMode)
					return null;
				if (AbrechnungsartControlContainer.Controls.Count == 0)
					return null;
				return AbrechnungsartControlContainer.Controls[0] as AbrechnungsartControl;
			}
		}

		/// <summary>
		/// Gibt den Event-Disposer zurück
		/// <note type="implementnotes">Kein Setter vorhanden. Auf dem EventDisposer muss explizit die Methode Detach() aufgerufen werden.</note>
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public static EventDisposer EventDisposer
		{
			// Returns null at design time. The instance is static and shared by every detail
			// control, so a Detach called from one control also removes the registrations made by
			// another.
			get
			{
				if (System.Windows.Forms.Designer.DesignMode)
					return null;
				return AbrechnungsartDetailControl.eventDisposer;
			}
		}

		/// <summary>
		/// Gibt die statische Instanz des <see cref="NebenkostenTableHelper"/> zurück
		/// <note type="implementnotes">Kein geteilter Setter vorhanden</note>
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public static NebenkostenTableHelper NebenkostenTableHelper { get; private set; }

		/// <summary>
		/// Gibt die statische Instanz des <see cref="StundenTableHelper"/> zurück
		/// <note type="implementnotes">Kein geteilter Setter vorhanden</note>
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public static StundenTableHelper StundenTableHelper { get; private set; }

		/// <summary>
		/// The property-grid object of the current session. It is null until InitProperties first
		/// runs, and AcceptChanges and SetNebenkostenAuswahl both read it.
		/// </summary>
		private AbrechnungsartDetailProperties Properties { get; set; }

		/// <summary>
		/// Gibt die Mitarbeitergruppenliste Innentätigkeit für die KoStat-Sicht zurück.
		/// </summary>
		[Browsable(false)]
		public MitarbeitergruppenListe KoStatInnenListe { get { return mitarbeitergruppenListeInnenStunden; } }

		/// <summary>
		/// Gibt die Mitarbeitergruppenliste Außentätigkeit für die KoStat-Sicht zurück.
		/// </summary>
		[Browsable(false)]
		public MitarbeitergruppenListe KoStatAussenListe { get { return mitarbeitergruppenListeAussenStunden; } }

		/// <summary>
		/// Gibt die ausgewählte <see cref="AbrechnungsartBerechnung"/> zurück
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public AbrechnungsartBerechnung SelectedAbrechnung { get; private set; }

		/// <summary>
		/// Gibt die aktuelle <see cref="AbrechnungsartBerechnung"/> als Kopie zurück
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public AbrechnungsartBerechnung CurrentBerechnung { get; private set; }

		/// <summary>
		/// Gibt die aktuelle <see cref="AbrechnungsartBerechnung"/> als Original zurück.
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public AbrechnungsartBerechnung CurrentBerechnungOriginal { get; private set; }

		/// <summary>
		/// Gibt das ausgewählte <see cref="Icon"/> zurück
		/// </summary>
		public Icon CurrentBerechnungIcon
		{
			// Builds an icon from the image of the format tree's root node, and returns null when
			// ImageIndex is -1. Each call creates a new bitmap and icon handle, and Nodes[0]
			// requires a filled tree.
			get
			{
				if (Designer.DesignMode)
				{
					return null;
				}

				TreeNode node = treeViewAbrechnungsartFormat.Nodes[0];
				if (node.ImageIndex > -1)
				{
					return Icon.FromHandle(new Bitmap(treeViewAbrechnungsartFormat.ImageList.Images[node.ImageIndex]).GetHicon());
				}
				return null;
			}
		}

		/// <summary>
		/// Gibt die ausgewählte <see cref="TreeNode"/> zurück.
		/// </summary>
		public TreeNode SelectedTreeNode
		{
			// Picks the selected node according to the panel last recorded as active: the format
			// tree for the format panel and the text tree for the text panel. It returns null for
			// any other panel or before any activation, so InitSelectedBerechnung does nothing
			// while, for example, the KoStat tab is active.
			get
			{
				if (Designer.DesignMode)
				{
					return null;
				}
				if (activePanel == null)
				{
					return null;
				}
				if (activePanel == dockPanelFormat)
				{
					return treeViewAbrechnungsartFormat.SelectedNode;
				}
				if (activePanel == dockPanelText)
				{
					return treeViewAbrechnungsartText.SelectedNode;
				}

				return null;
			}
		}

		/// <summary>
		/// Gibt True zurück, wenn eine Abrechnungsart hinzugefügt wird.
		/// </summary>
		public bool AbrechnungsartAdded { get; set; }

		/// <summary>
		/// Gibt den Wert zurück, ob Aufteilungs-Panel sichtbar ist
		/// </summary>
		[Browsable(false), DefaultValue(false)]
		public bool ShowAufteilung { get; set; }

		/// <summary>
		/// Raised by InitSelectedBerechnung after the designers, caption and icon have been updated
		/// to the newly selected node.
		/// </summary>
		public event EventHandler CurrentFormatChanged;

		/// <summary>
		/// Raised by InitAbrechnungsartControl once the control is in the central panel but before
		/// its Init call.
		/// </summary>
		public event EventHandler AbrechnungsartControlAdded;

		public DevExpress.XtraVerticalGrid.PropertyGridControl PropertyGridControlDetails { get { return propertyGridControlAbrechnungsart; } }

		#endregion

		#region Felder

		/// <summary>
		/// Statische Instanz des <see cref="EventDisposer"/>
		/// </summary>
		private static readonly EventDisposer eventDisposer = new EventDisposer();

		/// <summary>
		/// Die aktuelle Liste der DockPanel, die per Klick nur auf den Inhalt angezeigt werden
		/// </summary>
		private List<string> dockPanelAutoHideList = new List<string>();

		/// <summary>
		/// Turns the dock manager layout into the XML string stored at index 0 of Settings, and
		/// restores the layout from that string.
		/// </summary>
		private readonly XtraSerializationHelper dockPanelSerializationHelper = new XtraSerializationHelper();
		/// <summary>
		/// Das letzte <see cref="DockPanel"/>, welches durch einen Klick aktuell aktiviert wurde.
		/// </summary>
		private DockPanel activePanel;
		/// <summary>
		/// Used by TransferRows for this control and disposed together with it.
		/// </summary>
		private AbrechnungsHelper abrechnungsHelper = new AbrechnungsHelper();
		/// <summary>
		/// Stored KoStat defaults, written by the SetSettingsTo callbacks and by the Settings
		/// setter. A null value means no default, so AssignSettingsForAddedAbrechnungsart leaves
		/// that property unchanged.
		/// </summary>
		private int? kostatÜbernahmeerfassungDefaultValue;
		private bool? kostatNurNeueGrenzenDefaultValue;
		private Art_Kataster? kostatKatasternachweisLiegtVorDefaultValue;
		private bool? kostatÖrtlicherGrenzterminDefaultValue;
		private string kostatBemerkungDefaultValue;
		private int? kostatFodisDefaultValue;
		private int? kostatFodis1DefaultValue;
		private int? kostatFodis2DefaultValue;
		private int? kostatGrenzpunkteDefaultValue;
		/// <summary>
		/// Makes nested calls to UpdateHtmlBodyDesignerControls return at once while the designers'
		/// controllers are being switched.
		/// </summary>
		private bool isUpdatingBodyDesignerControls;

		#endregion

		#region Konstruktor

		/// <summary>
		/// Builds the designer layout and, outside design mode, records the initial auto-hide
		/// states, attaches the main form's docking controller, copies the table helpers and
		/// configures the editors. The Yes/No combos map to true and false and show NullText for
		/// null, so they hold three states. Each SetSettingsTo callback writes a value of the
		/// matching type into its default field. The dock manager's two panel events drive
		/// InitSelectedBerechnung through SetActivePanel.
		/// </summary>
		public AbrechnungsartDetailControl()
		{
			InitializeComponent();

			if (Designer.DesignMode)
				return;

			// Records the designer's auto-hide state before anything changes it; the properties
			// panel and the bottom tab container start as AutoHide.
			SaveDockPanelAutoHideStates();
			this.dockManager.Controller = GEObüroMain.gbform.dockingController;
			ConfigureDockManager.Configure(dockManager);

			// Replaces the static helpers with fresh copies whose callback returns this control's
			// CurrentBerechnung; a second detail control replaces them again.
			InitRechnungsdatenTabellen();
			new AutoTextHtmlBodyInitializer(htmlBodyDesignerControlFormat.Controller);
			new AutoTextHtmlBodyInitializer(htmlBodyDesignerControlText.Controller);
			new TextEditNumberFormatInitializer(textEditKoStatGrenzpunkte);
			new Initializer.PropertyGridInitializer(propertyGridControlAbrechnungsart);
			new TextEditAnzahlFormatInitializer(textEditFodis);
			new TextEditAnzahlFormatInitializer(textEditFodis1);
			new TextEditAnzahlFormatInitializer(textEditFodis2);
			new TextEditAnzahlFormatInitializer(textEditÜbernahmeerfassung);
			imageComboBoxEditKoStatKatasternachweisLiegtVor.Properties.Items.AddEnum(typeof(Art_Kataster));
			imageComboBoxEditKoStatNurNeueGrenzen.Properties.NullText = "<leer>";
			imageComboBoxEditKoStatNurNeueGrenzen.Properties.Items.Add("Ja", true, -1);
			imageComboBoxEditKoStatNurNeueGrenzen.Properties.Items.Add("Nein", false, -1);
			imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties.NullText = "<leer>";
			imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties.Items.Add("Ja", true, -1);
			imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties.Items.Add("Nein", false, -1);

			textEditKoStatGrenzpunkte.SetSettingsTo<int?>(v => kostatGrenzpunkteDefaultValue = v);
			textEditÜbernahmeerfassung.SetSettingsTo<int?>(v => kostatÜbernahmeerfassungDefaultValue = v);
			imageComboBoxEditKoStatNurNeueGrenzen.SetSettingsTo<bool?>(v => kostatNurNeueGrenzenDefaultValue = v);
			imageComboBoxEditKoStatKatasternachweisLiegtVor.SetSettingsTo<Art_Kataster?>(v => kostatKatasternachweisLiegtVorDefaultValue = v);
			imageComboBoxEditKoStatÖrterlicherGrenztermin.SetSettingsTo<bool?>(v => kostatÖrtlicherGrenzterminDefaultValue = v);
			textEditKoStatBemerkung.SetSettingsTo<string>(v => kostatBemerkungDefaultValue = v);
			textEditFodis.SetSettingsTo<int?>(v => kostatFodisDefaultValue = v);
			textEditFodis1.SetSettingsTo<int?>(v => kostatFodis1DefaultValue = v);
			textEditFodis2.SetSettingsTo<int?>(v => kostatFodis2DefaultValue = v);
			layoutControlKoStat.LayoutVersion = "2";

			// Hides the hourly-rate column only on the first Load, because the handler
			// unsubscribes itself.
			Load += AbrechnungsartDetailControl_Load_HideStudensatzColumn;
			// Both events go through SetActivePanel, so tab switches inside the bottom container
			// and direct activations update activePanel in the same way.
			dockManager.ActiveChildChanged += (_, args) =>
			{
				SetActivePanel(args);
			};
			dockManager.ActivePanelChanged += (_, args) =>
			{
				SetActivePanel(args);
			};
		}

		/// <summary>
		/// Records the event's panel, steps down to its active tab when it has one, and queues a
		/// reload of the selected calculation.
		/// </summary>
		private void SetActivePanel(DockPanelEventArgs dockPanelEventArgs)
		{
			SetActivePanel(dockPanelEventArgs.Panel);
			SetActivePanelToChild();
			InvokeInitSelectedBerechnung();
		}

		private void SetActivePanel(DockPanel dockPanel)
		{
			activePanel = dockPanel;
		}

		/// <summary>
		/// For a tabbed container, ActiveChild is the shown tab, which is what SelectedTreeNode
		/// compares against the format and text panels.
		/// </summary>
		private void SetActivePanelToChild()
		{
			if (activePanel?.ActiveChild == null)
			{
				return;
			}

			activePanel = activePanel.ActiveChild;
		}

		private void InvokeInitSelectedBerechnung()
		{
			if (activePanel == null)
			{
				return;
			}

			// BeginInvoke posts the reload to the message loop, so it runs after the current dock
			// event returns. This requires the control's window handle to exist.
			var m = new Action(() => InitSelectedBerechnung());
			BeginInvoke(m);
		}

		private void AbrechnungsartDetailControl_Load_HideStudensatzColumn(object sender, EventArgs e)
		{
			Load -= AbrechnungsartDetailControl_Load_HideStudensatzColumn;
			HideStundensatzSpalte();
		}

		private void HideStundensatzSpalte()
		{
			if (Designer.DesignMode)
			{
				return;
			}

			mitarbeitergruppenListeAussenStunden.HideStundensatz();
			mitarbeitergruppenListeInnenStunden.HideStundensatz();
		}

		#endregion

		#endregion

		/// <summary>
		/// After settings have been applied, only a newly added calculation receives the stored
		/// KoStat defaults, and its bound editors re-read them. Existing calculations keep their
		/// own values.
		/// </summary>
		public void OnSettingsSet()
		{
			if (AbrechnungsartAdded)
			{
				AssignSettingsForAddedAbrechnungsart();
				ReloadDataForKostatControls();
			}
		}

		/// <summary>
		/// The defaults were written to the model rather than to the editors, so each KoStat editor
		/// reads its bound value again.
		/// </summary>
		private void ReloadDataForKostatControls()
		{
			textEditKoStatGrenzpunkte.ReadBoundValues();
			textEditÜbernahmeerfassung.ReadBoundValues();
			imageComboBoxEditKoStatNurNeueGrenzen.ReadBoundValues();
			imageComboBoxEditKoStatKatasternachweisLiegtVor.ReadBoundValues();
			imageComboBoxEditKoStatÖrterlicherGrenztermin.ReadBoundValues();
			textEditKoStatBemerkung.ReadBoundValues();
			textEditFodis.ReadBoundValues();
			textEditFodis1.ReadBoundValues();
			textEditFodis2.ReadBoundValues();
		}

		/// <summary>
		/// Copies each non-null default into the clone held by the current control, checked
		/// interface by interface. For example, with kostatFodis1DefaultValue 3 and
		/// kostatFodis2DefaultValue null, only Fodis1 becomes 3. The remark applies to every
		/// calculation type, but only when it is not empty. AbrechnungsartControl must not be null
		/// here.
		/// </summary>
		protected virtual void AssignSettingsForAddedAbrechnungsart()
		{
			if (AbrechnungsartControl.Abrechnungsart is IKoStatGrenzpunkte berechnung && kostatGrenzpunkteDefaultValue != null)
			{
				berechnung.KoStatGrenzpunkte = kostatGrenzpunkteDefaultValue.Value;
			}
			if (AbrechnungsartControl.Abrechnungsart is IKoStatFodis berechnung2)
			{
				if (kostatFodis1DefaultValue != null)
					berechnung2.Fodis1 = kostatFodis1DefaultValue.Value;
				if (kostatFodis2DefaultValue != null)
					berechnung2.Fodis2 = kostatFodis2DefaultValue.Value;
			}
			if (AbrechnungsartControl.Abrechnungsart is IKoStatFodisNs17 berechnung3 && kostatFodisDefaultValue != null)
			{
				berechnung3.Fodis = kostatFodisDefaultValue.Value;
			}
			if (AbrechnungsartControl.Abrechnungsart is IKoStatNurNeueGrenzen berechnung4 && kostatNurNeueGrenzenDefaultValue != null)
			{
				berechnung4.KoStatNurNeueGrenzen = kostatNurNeueGrenzenDefaultValue.Value;
			}
			if (AbrechnungsartControl.Abrechnungsart is IKoStatÖrtlicherGrenztermin berechnung5 && kostatÖrtlicherGrenzterminDefaultValue != null)
			{
				berechnung5.KoStatÖrtlicherGrenztermin = kostatÖrtlicherGrenzterminDefaultValue.Value;
			}
			if (AbrechnungsartControl.Abrechnungsart is IKoStatÜbernahmeerfassung berechnung6 && kostatÜbernahmeerfassungDefaultValue != null)
			{
				berechnung6.Übernahmeerfassung = kostatÜbernahmeerfassungDefaultValue.Value;
			}
			if (AbrechnungsartControl.Abrechnungsart is IKoStatKatasternachweisLiegtVorIn berechnung7 && kostatKatasternachweisLiegtVorDefaultValue != null)
			{
				berechnung7.KoStatKatasternachweisLiegtVorIn = kostatKatasternachweisLiegtVorDefaultValue.Value;
			}
			if (!string.IsNullOrEmpty(kostatBemerkungDefaultValue))
			{
				AbrechnungsartControl.Abrechnungsart.KoStatBemerkung = kostatBemerkungDefaultValue;
			}
		}

		private void SetLayoutControlVisibility()
		{
			// The Fodis group is shown if any of its three interfaces is present. A calculation
			// that implements only IKoStatÜbernahmeerfassung therefore shows the group with just
			// the take-over field.
			layoutControlGroupFodis.Visibility = CurrentBerechnung is IKoStatFodis || CurrentBerechnung is IKoStatFodisNs17 || CurrentBerechnung is IKoStatÜbernahmeerfassung ? LayoutVisibility.Always : LayoutVisibility.Never;
			SetVisibleIfType(layoutControlItemKoStatGrenzpunkte, typeof(IKoStatGrenzpunkte));
			SetVisibleIfType(layoutControlItemKoStatÖrtlicherGrenztermin, typeof(IKoStatÖrtlicherGrenztermin));
			SetVisibleIfType(layoutControlItemKoStatKatasternachweisLiegtVor, typeof(IKoStatKatasternachweisLiegtVorIn));
			SetVisibleIfType(layoutControlItemKoStatNurNeueGrenzen, typeof(IKoStatNurNeueGrenzen));
			SetVisibleIfType(layoutControlItemFodis, typeof(IKoStatFodisNs17));
			SetVisibleIfType(layoutControlItemFodis1, typeof(IKoStatFodis));
			SetVisibleIfType(layoutControlItemFodis2, typeof(IKoStatFodis));
		}

		/// <summary>
		/// The check uses reflection on the runtime type, and GetInterfaces also lists interfaces
		/// inherited through base classes or other interfaces. Every call also sets the take-over
		/// item's visibility again.
		/// </summary>
		private void SetVisibleIfType(DevExpress.XtraLayout.LayoutItem layoutItem, Type t)
		{
			layoutItem.Visibility = CurrentBerechnung.GetType().GetInterfaces().Contains(t) ? LayoutVisibility.Always : LayoutVisibility.Never;
			layoutControlItemÜbernahmeerfassung.Visibility = CurrentBerechnung is IKoStatÜbernahmeerfassung ? LayoutVisibility.Always : LayoutVisibility.Never;
		}

		/// <summary>
		/// Brings the list of auto-hidden panel names up to date: AutoHide adds a name, Visible
		/// removes it, and Hidden leaves it alone. A panel hidden by HideDockPanel therefore still
		/// remembers whether to return as auto-hidden.
		/// </summary>
		private void SaveDockPanelAutoHideStates()
		{
			foreach (DockPanel currentPanel in dockManager.Panels)
			{
				if (currentPanel.Visibility == DockVisibility.AutoHide)
				{
					if (!dockPanelAutoHideList.Contains(currentPanel.Name))
					{
						dockPanelAutoHideList.Add(currentPanel.Name);
					}
				}
				else if (currentPanel.Visibility == DockVisibility.Visible && dockPanelAutoHideList.Contains(currentPanel.Name))
				{
					dockPanelAutoHideList.Remove(currentPanel.Name);
				}
			}
		}

		private void OnCurrentFormatChanged()
		{
			CurrentFormatChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Collects the IDs of every configured group of type Messgehilfe whose ID array is not
		/// empty. Duplicates across groups are kept. The calculation's module configuration must
		/// not be null.
		/// </summary>
		private static List<int> GetMessgehilfenIds(AbrechnungsartBerechnung art)
		{
			List<int> messgehilfen = new List<int>();
			foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe mitarbeitergruppe in art.Abrechnungsmodul.Konfiguration.Mitarbeitergruppen)
			{
				if (IsMessgehilfengruppe(mitarbeitergruppe) && HasMitarbeitergruppenIds(mitarbeitergruppe))
				{
					messgehilfen.AddRange(mitarbeitergruppe.MitarbeitergruppenIDs);
				}
			}

			return messgehilfen;
		}

		private static bool IsMessgehilfengruppe(AbrechnungsmodulKonfiguration.Mitarbeitergruppe mitarbeitergruppe)
		{
			return mitarbeitergruppe.Typ == AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Messgehilfe;
		}

		private static bool HasMitarbeitergruppenIds(AbrechnungsmodulKonfiguration.Mitarbeitergruppe mitarbeitergruppe)
		{
			return mitarbeitergruppe.MitarbeitergruppenIDs != null && mitarbeitergruppe.MitarbeitergruppenIDs.Length > 0;
		}

		/// <summary>
		/// Bindings are cleared before the lists receive the calculation and are then rebuilt
		/// against art.
		/// </summary>
		private void InitKoStatControls(AbrechnungsartBerechnung art)
		{
			ClearKoStatBindings();
			mitarbeitergruppenListeAussenStunden.SetBerechnung(art);
			mitarbeitergruppenListeInnenStunden.SetBerechnung(art);
			AddKostatBindings(art);
		}

		/// <summary>
		/// Each binding reads its value at once through ReadValue. Optional fields are bound only
		/// when the clone implements the matching interface; art and CurrentBerechnung are the same
		/// clone when this is called from SetAbrechnung. The two yes/no combos write back on every
		/// property change, so a choice reaches the clone without leaving the field.
		/// </summary>
		private void AddKostatBindings(AbrechnungsartBerechnung art)
		{
			mitarbeitergruppenListeAussenStunden.DataBindings.Add("BindValue", art, "KoStatZeitabrechnungAussen").ReadValue();
			mitarbeitergruppenListeInnenStunden.DataBindings.Add("BindValue", art, "KoStatZeitabrechnungInnen").ReadValue();
			textEditKoStatBemerkung.DataBindings.Add("EditValue", art, "KoStatBemerkung").ReadValue();
			if (CurrentBerechnung is IKoStatGrenzpunkte)
			{
				textEditKoStatGrenzpunkte.DataBindings.Add("EditValue", art, "KoStatGrenzpunkte").ReadValue();
			}
			if (CurrentBerechnung is IKoStatKatasternachweisLiegtVorIn)
			{
				imageComboBoxEditKoStatKatasternachweisLiegtVor.DataBindings.Add("EditValue", art, "KoStatKatasternachweisLiegtVorIn").ReadValue();
			}
			if (CurrentBerechnung is IKoStatÖrtlicherGrenztermin)
			{
				imageComboBoxEditKoStatÖrterlicherGrenztermin.DataBindings.Add("EditValue", art, "KoStatÖrtlicherGrenztermin", true, DataSourceUpdateMode.OnPropertyChanged).ReadValue();
			}
			if (CurrentBerechnung is IKoStatNurNeueGrenzen)
			{
				imageComboBoxEditKoStatNurNeueGrenzen.DataBindings.Add("EditValue", art, "KoStatNurNeueGrenzen", true, DataSourceUpdateMode.OnPropertyChanged).ReadValue();
			}
			if (CurrentBerechnung is IKoStatFodis)
			{
				textEditFodis1.DataBindings.Add("EditValue", art, "Fodis1").ReadValue();
				textEditFodis2.DataBindings.Add("EditValue", art, "Fodis2").ReadValue();
			}
			if (CurrentBerechnung is IKoStatFodisNs17)
			{
				textEditFodis.DataBindings.Add("EditValue", art, "Fodis").ReadValue();
			}
			if (CurrentBerechnung is IKoStatÜbernahmeerfassung)
			{
				textEditÜbernahmeerfassung.DataBindings.Add("EditValue", art, "Übernahmeerfassung").ReadValue();
			}
		}

		/// <summary>
		/// Clears every KoStat editor, including those bound only for some types, so no binding to
		/// a previous clone remains.
		/// </summary>
		private void ClearKoStatBindings()
		{
			mitarbeitergruppenListeAussenStunden.DataBindings.Clear();
			mitarbeitergruppenListeInnenStunden.DataBindings.Clear();
			textEditKoStatBemerkung.DataBindings.Clear();
			textEditKoStatGrenzpunkte.DataBindings.Clear();
			imageComboBoxEditKoStatKatasternachweisLiegtVor.DataBindings.Clear();
			imageComboBoxEditKoStatÖrterlicherGrenztermin.DataBindings.Clear();
			imageComboBoxEditKoStatNurNeueGrenzen.DataBindings.Clear();
			textEditFodis1.DataBindings.Clear();
			textEditFodis2.DataBindings.Clear();
			textEditFodis.DataBindings.Clear();
			textEditÜbernahmeerfassung.DataBindings.Clear();
		}

		/// <summary>
		/// Keeps the caller's object as the original and replaces the ref argument with a clone, so
		/// every later step of SetAbrechnung edits the clone. AcceptChanges later swaps the clone
		/// in for the original.
		/// </summary>
		private void StoreAbrechnungsart(ref AbrechnungsartBerechnung art)
		{
			CurrentBerechnungOriginal = art;
			art = (AbrechnungsartBerechnung)art.Clone();
			CurrentBerechnung = art;
		}

		/// <summary>
		/// When the format tree is not visible, its selection is loaded into the designers directly
		/// instead of waiting for a tree event.
		/// </summary>
		private void InitTreeViewAbrechnungsart(AbrechnungsartBerechnung art)
		{
			FillTreeViewAbrechnungsart(art, treeViewAbrechnungsartText);
			FillTreeViewAbrechnungsart(art, treeViewAbrechnungsartFormat);
			if (!treeViewAbrechnungsartFormat.Visible)
			{
				InitSelectedBerechnung();
			}
		}

		private void FillTreeViewAbrechnungsart(AbrechnungsartBerechnung art, AbrechnungsartTreeView treeView)
		{
			treeView.FillTree(art);
			treeView.SelectNode(art);
		}

		/// <summary>
		/// Entry point for showing a calculation. It clones the calculation, optionally flags
		/// helper hours as outside work, fills both trees and rebuilds the KoStat bindings only for
		/// KoStat calculations; other calculations leave the editors unbound. It then updates
		/// visibility, wires the properties, split panel and central control, and finally
		/// initialises the display-name editor.
		/// </summary>
		public void SetAbrechnung(AbrechnungsartBerechnung art)
		{
			StoreAbrechnungsart(ref art);
			// With MessgehilfenAussen configured, hour rows of Messgehilfe groups are flagged as
			// outside work before the trees and filters read them.
			if (art.Abrechnungsmodul.Konfiguration != null && art.Abrechnungsmodul.Konfiguration.MessgehilfenAussen)
			{
				SetMessgehilfenRowsToAussen(art);
			}
			InitTreeViewAbrechnungsart(art);
			ClearKoStatBindings();
			if (art is IKoStatBerechnung)
			{
				InitKoStatControls(art);
			}

			SetLayoutControlVisibility();
			IntigrateAbrechnungsart();
			new AnzeigeNameTextEditInitializer(AnzeigeName, art);
		}


		/// <summary>
		/// Checks the output format of the calculation and, recursively, of its children for a text
		/// command, skipping split calculations together with their subtrees. For example, a root
		/// without the command whose second child contains it returns true.
		/// </summary>
		private bool ExistTextKommandoInBerechnungen(AbrechnungsartBerechnung berechnung)
		{
			if (ExistTextKommando(berechnung.AusgabeFormat))
			{
				return true;
			}

			if (berechnung.Children != null)
			{
				foreach (var subBerechnung in berechnung.Children)
				{
					if (IsFormatBerechnung(subBerechnung) && ExistTextKommandoInBerechnungen(subBerechnung))
					{
						return true;
					}
				}
			}

			return false;
		}

		private static bool IsFormatBerechnung(AbrechnungsartBerechnung subBerechnung)
		{
			return !(subBerechnung is AufteilungsBerechnung);
		}

		/// <summary>
		/// Tags are stripped first so only visible text counts, and ToUpper makes the match ignore
		/// case. A null format gives false. For example, &lt;p&gt;\Text&lt;/p&gt; becomes \Text and
		/// matches, while a command that appears only inside a tag does not.
		/// </summary>
		private bool ExistTextKommando(string ausgabeFormat)
		{
			return ausgabeFormat == null ? false : StripTags(ausgabeFormat).ToUpper().IndexOf("\\TEXT") == -1 ? false : true;
		}

		/// <summary>
		/// Removes everything from '&lt;' up to the next '&gt;' in one pass, with no nesting or
		/// quoting. A lone '&gt;' is dropped too, and a '&lt;' without a closing '&gt;' removes the
		/// rest of the string. For example, a&lt;b&gt;c&gt;d gives acd, and x&lt;y gives x.
		/// </summary>
		public string StripTags(string source)
		{
			char[] result = new char[source.Length];
			int index = 0;
			bool inside = false;

			for (int i = 0; i < source.Length; i++)
			{
				char let = source[i];
				if (let == '<')
				{
					inside = true;
					continue;
				}
				if (let == '>')
				{
					inside = false;
					continue;
				}
				if (!inside)
				{
					result[index] = let;
					index++;
				}
			}
			// The buffer is as long as the input, and only its first index characters form the
			// result.
			return new string(result, 0, index);
		}

		/// <summary>
		/// Refreshes the property grid when either table helper reports changed data. The finally
		/// block ensures EndUpdate runs even if Refresh throws.
		/// </summary>
		internal void TableHelper_DatenChanged(object sender, EventArgs e)
		{
			try
			{
				propertyGridControlAbrechnungsart.BeginUpdate();
				propertyGridControlAbrechnungsart.Refresh();
			}
			finally
			{
				propertyGridControlAbrechnungsart.EndUpdate();
			}
		}

		/// <summary>
		/// Flags as outside work every hour row whose group is a Messgehilfe group and that has no
		/// abrechnen_als value, and every row whose abrechnen_als value is itself such a group. The
		/// ID list is rendered twice into the IN clauses of a DataTable.Select expression.
		/// </summary>
		private static void SetMessgehilfenRowsToAussen(AbrechnungsartBerechnung art)
		{
			var messgehilfeIds = GetMessgehilfenIds(art);
			foreach (DataRow row in StundenTableHelper.DataTable.Select($@"([#Mitarbeitergruppe] IN ({GBDB.GetIdAuflistung(messgehilfeIds.ToArray())}) AND [#Mitarbeitergruppe#abrechnen_als] IS NULL) 
								OR [#Mitarbeitergruppe#abrechnen_als] IN ({GBDB.GetIdAuflistung(messgehilfeIds.ToArray())})"))
			{
				row["Aussen"] = true;
			}
		}

		/// <summary>
		/// Decides for each panel whether it applies to the current calculation, and changes only
		/// the panels whose state differs. BeginUpdate and EndUpdate group these changes into one
		/// update. A SummenBerechnung hides the format, text and properties panels, and a
		/// NebenkostenBerechnung always hides the side-cost panel.
		/// </summary>
		public void SetDockPanelVisibility()
		{
			// The current states are saved first, so panels shown again return to the auto-hide
			// state they had before they were hidden.
			SaveDockPanelAutoHideStates();

			dockManager.BeginUpdate();

			var art = CurrentBerechnung;
			HideDockPanel(art is SummenBerechnung, dockPanelFormat);
			HideDockPanel(art is SummenBerechnung || !ExistTextKommandoInBerechnungen(CurrentBerechnung), dockPanelText);
			// The KoStat panel needs both a KoStat calculation and the global KoStat setting.
			HideDockPanel(!(art is IKoStatBerechnung) || !GEObüroMain.GBEinstellungen.IsKoStatAktiv(), dockPanelKoStat);
			HideDockPanel(!(art is INebenkostenBerechnung) || art is NebenkostenBerechnung, dockPanelNebenkosten);
			HideDockPanel(!ExistAufteilung(CurrentBerechnung as AufteilbareBerechnung), dockPanelAufteilung);
			HideDockPanel(art is UmsatzsteuerBerechnung || art is SummenBerechnung || art is RabattBerechnung || art is ZwischensummenBerechnung || art is GruppenZusammenfassung, dockPanelEigenschaften);

			// Any panel other than these six returns to its remembered visible or auto-hide state,
			// unless it is hidden.
			HideRemainingDockPanels();

			dockManager.EndUpdate();
		}

		private void HideRemainingDockPanels()
        {
            // The panels are copied to an array first, so the loop does not run over the live
            // collection while visibilities change.
            foreach (DockPanel currentPanel in dockManager.Panels.ToArray())
            {
                if (IsOneRemainingPanel(currentPanel) && currentPanel.Visibility != DockVisibility.Hidden)
                {
                    currentPanel.Visibility = dockPanelAutoHideList.Contains(currentPanel.Name) ? DockVisibility.AutoHide : DockVisibility.Visible;
                }
            }
        }

        /// <summary>
        /// True for panels outside the six that SetDockPanelVisibility handles explicitly.
        /// </summary>
        private bool IsOneRemainingPanel(DockPanel panel)
        {
            return panel != dockPanelFormat &&
                panel != dockPanelAufteilung &&
                panel != dockPanelEigenschaften &&
                panel != dockPanelKoStat &&
                panel != dockPanelNebenkosten &&
                panel != dockPanelText;
        }

        /// <summary>
        /// Hiding always applies. Showing touches only a hidden panel, which returns to AutoHide
        /// when its name is in the remembered list and to Visible otherwise. Panels that are
        /// already visible or auto-hidden are left as the user arranged them.
        /// </summary>
        private void HideDockPanel(bool hide, DockPanel panel)
		{
			if (hide)
			{
				if (panel.Visibility != DockVisibility.Hidden)
				{
					panel.Visibility = DockVisibility.Hidden;
				}
			}
			else
			{
				if (panel.Visibility == DockVisibility.Hidden)
				{
					panel.Visibility = dockPanelAutoHideList.Contains(panel.Name) ? DockVisibility.AutoHide : DockVisibility.Visible;
				}
			}
		}

		/// <summary>
		/// Übernimmt die Berechnung des ausgewählten Knotens in die Designer-Controls
		/// </summary>
		private void InitSelectedBerechnung()
		{
			// Does nothing unless the format or text panel is active and has a selected node.
			// Otherwise the node's calculation goes into both HTML designers, the control's text
			// takes the node text, and the form icon is rebuilt from the node image. The format
			// tree's image list is used for both trees.
			if (SelectedTreeNode == null)
				return;
			TreeNode treeView = SelectedTreeNode;
			// The Tag must hold a calculation, because UpdateHtmlBodyDesignerControls reads
			// SelectedAbrechnung.AusgabeFormat.
			SelectedAbrechnung = treeView.Tag as AbrechnungsartBerechnung;
			UpdateHtmlBodyDesignerControls();
			Text = treeView.Text;
			// The icon is reset first, so a node with ImageIndex -1 leaves the form without an
			// icon.
			FindForm().Icon = null;
			if (SelectedTreeNode != null && SelectedTreeNode.ImageIndex > -1)
			{
				Image img = treeViewAbrechnungsartFormat.ImageList.Images[treeView.ImageIndex];
				FindForm().Icon = Icon.FromHandle(new Bitmap(img).GetHicon());
			}
			OnCurrentFormatChanged();
		}

		/// <summary>
		/// Points both designers at the selected calculation, one in format style and one in text
		/// style. The text group is enabled only when that calculation's own format contains a text
		/// command.
		/// </summary>
		private void UpdateHtmlBodyDesignerControls()
		{
			if (isUpdatingBodyDesignerControls)
			{
				return;
			}

			isUpdatingBodyDesignerControls = true;

			UpdateHtmlBodyDesignerControl(htmlBodyDesignerControlFormat, HtmlBodyController.Style.Format);
			UpdateHtmlBodyDesignerControl(htmlBodyDesignerControlText, HtmlBodyController.Style.Text);

			groupControlText.Enabled = ExistTextKommando(SelectedAbrechnung.AusgabeFormat);

			isUpdatingBodyDesignerControls = false;
		}

		private void UpdateHtmlBodyDesignerControl(HtmlBodyDesignerControl htmlBodyDesignerControl, HtmlBodyController.Style style)
		{
			htmlBodyDesignerControl.Controller.Berechnung = SelectedAbrechnung;
			htmlBodyDesignerControl.Controller.HtmlStyle = style;
		}

		/// <summary>
		/// Serialises the editor state as a positional array. Index 0 holds the dock layout XML, 1
		/// the format splitter, 2 the side-cost grid settings, 3 the auto-hide names, 4 is always
		/// null, 5 holds the text splitter, and 6 to 14 the KoStat defaults. The positions must
		/// stay fixed because the setter reads by index.
		/// </summary>
		[DefaultValue(null)]
		public object Settings
		{
			get
			{
				if (Designer.DesignMode)
				{
					return null;
				}

				// The auto-hide list is refreshed first, so index 3 matches the current layout.
				SaveDockPanelAutoHideStates();
				return new object[]
				{
					dockPanelSerializationHelper.GetXMLFromLayout(dockManager),
					splitContainerControlFormat.SplitterPosition,
					gridControlContainerNebenkosten.Settings,
					dockPanelAutoHideList,
					null,
					splitContainerControlText.SplitterPosition,
					kostatÜbernahmeerfassungDefaultValue,
					kostatNurNeueGrenzenDefaultValue,
					kostatKatasternachweisLiegtVorDefaultValue,
					kostatÖrtlicherGrenzterminDefaultValue,
					kostatBemerkungDefaultValue,
					kostatFodisDefaultValue,
					kostatFodis1DefaultValue,
					kostatFodis2DefaultValue,
					kostatGrenzpunkteDefaultValue
				};
			}
			// Applies entries by position, with length checks so that shorter arrays load only the
			// entries they contain. The value must be an object array.
			set
			{
				if (Designer.DesignMode)
				{
					return;
				}

				var settings = value as object[];
				if (settings.Length >= 2 && settings[1] != null)
				{
					splitContainerControlFormat.SplitterPosition = (int)settings[1];
				}
				if (settings.Length >= 3 && settings[2] != null)
				{
					gridControlContainerNebenkosten.Settings = settings[2];
				}
				if (settings.Length >= 4 && settings[3] is List<string>)
				{
					dockPanelAutoHideList = (List<string>)settings[3];
				}
				if (settings.Length >= 6 && settings[5] != null)
				{
					splitContainerControlText.SplitterPosition = (int)settings[5];
				}
				// From seven entries on, all KoStat defaults at indexes 6 to 14 are read together.
				// Each cast accepts null for its nullable type.
				if (settings.Length >= 7)
				{
					kostatÜbernahmeerfassungDefaultValue = (int?)settings[6];
					kostatNurNeueGrenzenDefaultValue = (bool?)settings[7];
					kostatKatasternachweisLiegtVorDefaultValue = (Art_Kataster?)settings[8];
					kostatÖrtlicherGrenzterminDefaultValue = (bool?)settings[9];
					kostatBemerkungDefaultValue = (string)settings[10];
					kostatFodisDefaultValue = (int?)settings[11];
					kostatFodis1DefaultValue = (int?)settings[12];
					kostatFodis2DefaultValue = (int?)settings[13];
					kostatGrenzpunkteDefaultValue = (int?)settings[14];
				}
				// The dock layout is restored last, after the splitters and the auto-hide list
				// have been set.
				if (settings.Length >= 1 && settings[0] != null)
				{
					dockPanelSerializationHelper.RestoreLayout(dockManager, (string)settings[0]);
				}
			}
		}

		public void ActivateDockPanelFormat(AbrechnungsartBerechnung berechnung)
		{
			ActivateDockPanel(dockPanelFormat, berechnung, null);
		}

		/// <summary>
		/// After the text panel is activated, focus moves into the HTML editor's format browser.
		/// </summary>
		public void ActivateDockPanelText(AbrechnungsartBerechnung berechnung)
		{
			var action = new Action(() => htmlBodyDesignerControlText.FocusHtmlEditControlFormatBrowser());
			ActivateDockPanel(dockPanelText, berechnung, action);
		}

		public void ActivateDockPanelNebenkosten()
		{
			ActivateDockPanel(dockPanelNebenkosten, null, null);
		}

		public void ActivateDockPanelKostat()
		{
			ActivateDockPanel(dockPanelKoStat, null, null);
		}

		public void ActivateDockPanelAufteilung()
		{
			ActivateDockPanel(dockPanelAufteilung, null, null);
		}

		/// <summary>
		/// Queued with BeginInvoke, so activation runs after the current event returns. Only the
		/// format and text calls pass a calculation, whose node is then selected in that panel's
		/// tree. The optional action runs last.
		/// </summary>
		private void ActivateDockPanel(DockPanel panel, AbrechnungsartBerechnung berechnung, Action action = null)
		{
			BeginInvoke(new Action(() =>
			{
				dockManager.ActivePanel = panel;
				if (berechnung != null)
				{
					// The node is selected in the tree that belongs to the panel being activated.
					if (panel == dockPanelFormat)
					{
						treeViewAbrechnungsartFormat.SelectNode(berechnung);
					}
					else
					{
						treeViewAbrechnungsartText.SelectNode(berechnung);
					}
				}
				action?.Invoke();
			}));
		}

		public bool IsDockPanelTextVisible()
		{
			return dockPanelText.Visibility != DockVisibility.Hidden;
		}

		/// <summary>
		/// Removes the refresh handler from both static helpers. The null checks cover the time
		/// before the helpers are first copied.
		/// </summary>
		public void RemoveEvents()
		{
			if(StundenTableHelper != null)
			{
				StundenTableHelper.DatenChanged -= TableHelper_DatenChanged;
			}
			if(NebenkostenTableHelper != null)
			{ 
				NebenkostenTableHelper.DatenChanged -= TableHelper_DatenChanged;
			}
		}

		public void AddEvents()
		{
			if (StundenTableHelper != null)
			{
				StundenTableHelper.DatenChanged += TableHelper_DatenChanged;
			}
			if (NebenkostenTableHelper != null)
			{
				NebenkostenTableHelper.DatenChanged += TableHelper_DatenChanged;
			}
		}

		/// <summary>
		/// Detaches the handler from the current static helpers, replaces them with copies whose
		/// callback returns this control's CurrentBerechnung, binds the side-cost grid and attaches
		/// the handler again. Because the helpers are static, another detail control created later
		/// replaces the instances this one uses.
		/// </summary>
		private void InitRechnungsdatenTabellen()
		{
			RemoveEvents();
			StundenTableHelper = (StundenTableHelper)GBAbrechnungsmodule.Instance.StundenTableHelper.Copy(row => CurrentBerechnung);
			NebenkostenTableHelper = (NebenkostenTableHelper)GBAbrechnungsmodule.Instance.NebenkostenTableHelper.Copy(row => CurrentBerechnung);
			setNebenkostenPanel();
			AddEvents();

		}

		/// <summary>
		/// Fügt Zeilen eines <see cref="DataTable"/> in einen anderen mit nur ausgewählten Beträgen
		/// </summary>
		public void TransferRows(DataTable srcTable, DataTable destTable)
		{
			// Delegates to the per-control helper with the current clone, then refreshes the
			// property grid.
			abrechnungsHelper.TransferRows(srcTable, destTable, CurrentBerechnung);
			propertyGridControlAbrechnungsart.Refresh();
		}

		private void setNebenkostenPanel()
		{
			if (!Designer.DesignMode)
			{
				gridControlContainerNebenkosten.Init(NebenkostenTableHelper);
			}
		}

		/// <summary>
		/// Keys the table on ID for the duration of the loop so the default view, sorted by ID, can
		/// look rows up; setting the key requires unique, non-null IDs. A selected row for this
		/// calculation's catalogue entry whose ID is missing from the filtered view is deselected.
		/// For example, a checked row with ID 7 that the filter removed gets Auswahl false. The key
		/// is cleared again afterwards.
		/// </summary>
		private void UnCheckRowsNotInView(DataTable RechnungsdatenTable)
		{
			RechnungsdatenTable.PrimaryKey = new[] { RechnungsdatenTable.Columns["ID"] };
			RechnungsdatenTable.DefaultView.ApplyDefaultSort = true;
			RechnungsdatenTable.DefaultView.Sort = "ID";

			foreach (DataRow row in RechnungsdatenTable.Rows)
			{
				if (true.Equals(row["Auswahl"]))
				{
					if (CurrentBerechnung.RechnungsdatenArtikelstammID.Equals(row["__RechnungsdatenArtikelstamm"]) && RechnungsdatenTable.DefaultView.FindRows(row["ID"]).Count() == 0)
						row["Auswahl"] = false;
				}
			}
			RechnungsdatenTable.PrimaryKey = new DataColumn[] {}; // clear 
		}

		/// <summary>
		/// Selects every row of the filtered default view and assigns it to the calculation through
		/// the helper.
		/// </summary>
		private void CheckRowsInView(RechnungsdatenTableHelper helper)
		{
			foreach (DataRowView dataRowView in helper.DataTable.DefaultView)
			{
				dataRowView["Auswahl"] = true;
				helper.ZuweisenBerechnung(dataRowView.Row);
			}

			return;
		}

		/// <summary>
		/// Writes the format designer's HTML as the catalogue entry's format. The parameters are
		/// added in the order of the question marks: format first, then ID. The change timestamp is
		/// computed on the server in Central European time. DefaultFormat in memory is updated only
		/// after ExecuteNonQuery returns, so an exception leaves it unchanged.
		/// </summary>
		public void SaveFormatToDB()
		{
			var sql = "UPDATE GBArtikelstamm SET Format=?, _Änderungsdatum=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),_Benutzeränderung=0, aktualisieren=0 WHERE ID=?";
			var cmd = GBDB.Instance.CreateCommand(sql);
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(htmlBodyDesignerControlFormat.Controller.HtmlBody));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(SelectedAbrechnung.ArtikelstammID));
			cmd.ExecuteNonQuery();
			SelectedAbrechnung.DefaultFormat = htmlBodyDesignerControlFormat.Controller.HtmlBody;
		}

		#region IExecutor Member

		/// <summary>
		/// Gibt zurück, ob die Anfrage ausgeführt werden kann
		/// </summary>
		/// <param name="name">Der Name der Anfrage, die aufgerufen wird</param>
		/// <returns>True: Wenn die Anfrage ausgeführt werden kann
		///          False:Wenn die Anfrage nicht ausgeführt werden kann.</returns>
		public bool CanExecute(string name)
		{
			// A request can be executed exactly when its name contains '#'. For example, x#y gives
			// true and xy gives false.
			return (name.IndexOf("#") == -1) ? false : true;
		}

		/// <summary>
		/// Gibt zurück, ob Datensätze per Doppelklick geöffnet werden.
		/// </summary>
		public bool ExecuteOnDoubleClick
		{
			get { return GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick; }
		}

		/// <summary>
		/// Führt die Anfrage aus
		/// </summary>
		/// <param name="name">Der Name der Anfrage, die ausgeführt wird.</param>
		/// <param name="id">Die ID des zu öffnenden Datensatzes</param>
		public void Execute(string name, object id)
		{

			// The first two characters are cut off, and the rest is used as the MDI form name; for
			// example, ##Form gives Form. A name shorter than two characters throws.
			name = name.Substring(2);
			GEObüroMain.gbform.ShowMdiForm(name, id.ToString());
		}

		#endregion

		/// <summary>
		/// Entering the text panel reloads the selection, so the text designer follows the text
		/// tree's node.
		/// </summary>
		private void dockPanelText_Enter(object sender, EventArgs e)
		{
			InitSelectedBerechnung();
		}
	}
}
