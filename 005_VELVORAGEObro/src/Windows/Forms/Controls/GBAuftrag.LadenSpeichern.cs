/*
 * Loads, saves, deletes and disposes the order editor, which shows either a single order
 * (including sections, rows whose Abschnitt is set) or a project node that groups several orders.
 * SetSelect is the load path. It builds the order query, hands it to the base loader and fills the
 * last-edit and summary labels with two direct reader queries, then resets the controls on each
 * tab page. SaveChanges runs inside one connector transaction and handles a new row or each
 * changed field in turn, copying data to sections before the base save and commit. Both paths
 * share _currentelem, _auftragrow, ds, ViewModel and the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using GMap.NET;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.ExtentionMethods;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Data;
using VELVORA.Core.IO;
using VELVORA.Core.Extensions;
using VELVORA.Trafo;

#pragma warning disable IDE1006

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
    {
        /// <summary>
        /// löschId is captured in OnLöschen before the base deletion runs, so the message names the
        /// element that was current when deletion started rather than whatever becomes current
        /// afterwards.
        /// </summary>
        protected override string getDeleteMessage()
        {
            return "AuftragID " + löschId + " wurde gelöscht";
        }

        /// <summary>
        /// Gibt an, ob sich das Steuerelement im Disposing-Prozess befindet.
        /// </summary>
        protected bool IsDisposing { get; private set; } = false;

        /// <summary>
        /// Teardown order matters: the flag goes up first, then the context, the designer
        /// components, the first control of every non-empty tab page and both keyboard navigators,
        /// and only then does the base dispose the remaining controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set before any child is disposed so code reached during the disposals below can
                // check it.
                IsDisposing = true;

                if (context != null)
                {
                    context.Dispose();
                    context = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }

                // Pages without items are skipped because they have no first control to take; the
                // null-conditional also tolerates a page whose lookup yields nothing.
                foreach (LayoutGroup tp in tab.TabPages)
                {
                    if (tp.Items.Count > 0)
                    {
                        (FirstControlFrom(tp))?.Dispose();
                    }
                }

                dockPanelKeyboardNavigator.Dispose();
                dockPanelKeyboardNavigatorGrunddaten.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The user-data panel starts hidden; InitializeAuftragUserdaten shows it only when the
        /// chosen order type has extra columns.
        /// </summary>
        void CreateAuftragUserdaten()
        {
            AuftragUserdaten = new GBAuftragUserdaten(connector) { Dock = DockStyle.Fill, Visible = false, DbConnector = DbConnector };
            stammdatenControl.dockPanelZusAuftragsdaten.Controls.Add(AuftragUserdaten);
        }
        /// <summary>
        /// Each call subscribes the handlers once more, so it must be paired with exactly one
        /// deaktiviereFileCopyDragDrop call on the same control to avoid duplicate drag-drop
        /// handling.
        /// </summary>
        void aktiviereFileCopyDragDrop(Control control)
        {
            control.AllowDrop = true;
            control.DragEnter += FileCopy_DragEnter;
            control.DragDrop += FileCopy_DragDrop;
        }
        void deaktiviereFileCopyDragDrop(Control control)
        {
            control.AllowDrop = false;
            control.DragEnter -= FileCopy_DragEnter;
            control.DragDrop -= FileCopy_DragDrop;
        }
        /// <summary>
        /// Answers whether any order row names the current element as its main order. Delete uses
        /// it to refuse deleting a main order that still has sections.
        /// </summary>
        private bool hasAbschnitte()
        {
            string sqlstring = "Select ID From GBAuftrag where #Auftrag#Hauptauftrag = ?";
            DataSet ds2User = new DataSet();

            using (OleDbCommand cmdUser = connector.CreateCommand(sqlstring))
            {
                // OleDb binds the single positional '?' placeholder to this one parameter.
                cmdUser.Parameters.Add(connector.CreateParameter(CurrentElem.ElementId));

                using (OleDbDataAdapter DaUser = new OleDbDataAdapter(cmdUser))
                {
                    DaUser.Fill(ds2User);
                }
            }

            // Fill creates the result table even when no row matches, so Tables[0] exists and an
            // order without sections yields false.
            return ds2User.Tables[0].Rows.Count > 0;
        }
        void OpenRegisterAdressen()
        {
            tab.SelectedTabPage = AuftragAdresse;
        }
        void OpenRegisterGemarkungen()
        {
            tab.SelectedTabPage = AuftragGemarkung;
        }
        protected override LayoutControlItem GetZusammenfassungsCheckBox()
        {
            return layoutControlItemZusammenfassung;
        }
        /// <summary>
        /// Drag-drop onto the selection combo, label and panel is only wired when the control is
        /// hosted in a FormDetail. The FormClosed handler undoes exactly these three registrations.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            if (FindForm() is FormDetail detailForm)
            {
                aktiviereFileCopyDragDrop(detailForm.AuswahlCombo);
                aktiviereFileCopyDragDrop(detailForm.AuswahlLabel);
                aktiviereFileCopyDragDrop(detailForm.AuswahlPanel);

                detailForm.FormClosed += Form_FormClosed;
            }
        }
        /// <summary>
        /// The handler unsubscribes itself first, so the clean-up runs once per form even if the
        /// event were raised again.
        /// </summary>
        void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            var detailForm = (FormDetail)sender;

            detailForm.FormClosed -= Form_FormClosed;

            deaktiviereFileCopyDragDrop(detailForm.AuswahlCombo);
            deaktiviereFileCopyDragDrop(detailForm.AuswahlLabel);
            deaktiviereFileCopyDragDrop(detailForm.AuswahlPanel);
        }
        /// <summary>
        /// The id has to be read here, before the base deletion can move the current element,
        /// because getDeleteMessage reports it afterwards.
        /// </summary>
        public override void OnLöschen()
        {
            löschId = CurrentElem.ElementId;
            base.OnLöschen();
        }
        /// <summary>
        /// Binding happens against the first table of the loaded set, and the editors' maximum
        /// lengths are taken from that table's column metadata.
        /// </summary>
        protected override void BindControls()
        {
            base.BindControls();

            DataTable data = ds.Tables[0];
            BindControlsTo(data);
            SetMaxLength(data.Columns);
        }
        /// <summary>
        /// Loads the order or project chosen by e. Project nodes only collect ids, refresh tab
        /// pages and validate. Orders are loaded through the base class, then info labels, user
        /// data, tab pages and focus are updated. Layout updates are suspended throughout and
        /// always resumed by the inner finally.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            // Re-entrancy guard: calls triggered while a selection is being processed, for example
            // from tree.SetSelect or the tab handler, return at once. The outer finally clears the
            // flag.
            if (_insetselect)
            {
                return;
            }

            _insetselect = true;
            try
            {
                Enabled = true;
                layoutControl1.BeginUpdate();
                stammdatenControl.layoutControlGrunddaten.BeginUpdate();
                var fd = FormDetail;
                // Captured before anything is loaded. It later decides whether keyboard focus
                // moves to the first editor, which happens only when the detail form's combo holds
                // text.
                var hasValidQuery = fd != null && !string.IsNullOrEmpty(fd.AuswahlCombo.Text);

                try
                {
                    tree.SetSelect(e);
                    SetZusammenfassung();

                    var active = tab.SelectedTabPage;
                    var isProjekt = AuftragProjektId.IsProjekt(e.ElementId);
                    // Tab pages are rebuilt only when switching between project view and order
                    // view, not on every selection.
                    if (ViewModel.IsProjektAnsichtActive != isProjekt)
                    {
                        refreshTabPages(isProjekt);
                    }

                    if (fd != null)
                    {
                        fd.Quiet = isProjekt;
                    }

                    // A project node selects all ids the tree returns. Active summary mode selects
                    // the summary ids. Otherwise the single element id is used. ViewModel.Ids
                    // receives this list, but only in the project case is it also written back
                    // into e.
                    string idValue;
                    if (isProjekt)
                        idValue = tree.GetIDs();
                    else if (IsZusammenfassungAktiv)
                        idValue = tree.GetZusammenfassungIDs();
                    else
                        idValue = e.ElementId;

                    ViewModel.Ids = IdConverter.ConvertToIntArray(idValue);

                    // For a project, e is rebuilt with the id list so the IN clause below covers
                    // every order of the project.
                    if (isProjekt)
                    {
                        e = new SelectEventArgs(e.ElementTyp, idValue);
                    }

                    // Cleared so a project or an empty result leaves no stale row. It is set again
                    // only after an order row has loaded.
                    _auftragrow = null;

                    var auftragsauswahlBox = (GBComboBoxAuftrag)AuswahlComboBox;
                    // The filter is built for column gbauftrag.ID and takes into account whether
                    // the selection combo is limited to running entries.
                    var filterCondition = GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("gbauftrag.ID", true, !auftragsauswahlBox.IsNurLaufendeEinträgeAktiv());

                    // Sections are exempt from the order filter through "Abschnitt is not null".
                    // For a section without its own client address, the address of its main order
                    // is used as Auftraggeber. DvImportiert is always returned as false.
                    e.SqlString = $@"
select GBAuftrag.*,
		GBLagerort.Beschreibung
			, GBVorgang.Datum 'AngelegtAm'
			, ISNULL(GBAuftragAdresse.#Adresse, auftragAdresseHauptauftrag.#Adresse) 'Auftraggeber',
		cast(0 as bit) DvImportiert
from GBAuftrag 
left outer join GBVorgang on GBVorgang.#Vorgangsart = 1 and GBVorgang.#Auftrag = GBAuftrag.ID
left outer join GBAuftragAdresse on GBAuftragAdresse.#Adresstyp = 1 and GBAuftragAdresse.#Auftrag = GBAuftrag.ID
left outer join GBAuftragAdresse auftragAdresseHauptauftrag on auftragAdresseHauptauftrag.#Adresstyp = 1 and GBAuftrag.Abschnitt is not null AND auftragAdresseHauptauftrag.#Auftrag = GBAuftrag.#Auftrag#Hauptauftrag
left outer join GBLagerort on GBAuftrag.#Lagerort=GBLagerort.ID
where gbauftrag.ID IN ({e.ElementId}) and (Abschnitt is not null or {filterCondition})";

                    // The project branch never calls base.SetSelect, so no order row is loaded.
                    // _currentelem is set directly and the info panel is hidden.
                    if (isProjekt)
                    {
                        _currentelem = e;

                        ViewModel.SelectedProjektName = tree.SelectedNode?.Text;
                        StammdatenInfo.Text = string.Empty;
                        SetInfoVisibilityForProjekt();
                    }
                    else
                    {
                        SetInfoVisibilityForAuftrag();
                        ViewModel.SelectedProjektName = null;

                        // da can be null before the first load. When it exists, its select command
                        // must receive the new SQL, or the base reload would still use the
                        // previous query.
                        if (da != null)
                        {
                            da.SelectCommand.CommandText = e.SqlString;
                        }
                        base.SetSelect(e);
                    }

                    // Projects stop here after validation and the tab refresh. The return still
                    // passes through both finally blocks but skips the Mitarbeiter combo, focus
                    // and Stundensatz steps below.
                    if (isProjekt)
                    {
                        ValidateIdInAuftragsfilter(isProjekt);

                        // Ausnahme bei Planung
                        tab_SelectedIndexChanged(null, null);
                        return;
                    }

                    // -1 marks "not looked up yet", so the default rate id is fetched once and
                    // then reused for every later selection.
                    if (defaultStundensatz == -1)
                    {
                        defaultStundensatz = stundensatzManager.GetDefaultStundensatzId();
                    }

                    // The column default makes rows added later start with the default rate.
                    DataSet.Tables[0].Columns["#Stundensatz"].DefaultValue = defaultStundensatz;

                    if (IsDataLoaded() && !isProjekt)
                    {
                        // _auftragrow follows the binding manager's current row, which every later
                        // step reads: user data, technical data and the tooltip.
                        if (Bm.Count > 0)
                        {
                            _auftragrow = ((DataRowView)Bm.Current).Row;
                        }

                        // A row counts as a section when its Abschnitt value is not DBNull.
                        bool abschnitt = !(ds.Tables[0].Rows[0]["Abschnitt"] is DBNull);

                        // Sections keep their main order's project, so the project editor is
                        // read-only for them as well as for a read-only control. The
                        // non-short-circuit | gives the same result as || for these two bools.
                        stammdatenControl.editorWrapperControlProjekt.Edit.Properties.ReadOnly = ReadOnly | abschnitt; // Bei Abschnitten kein Projekt setzen
                        // The storage location field is shown only for main orders, and only when
                        // the BSAKTE module is licensed.
                        SetLayoutItemVisible(stammdatenControl.layoutControlItemLagerort, !abschnitt && GEObüroMain.LizenzManager.Module.BSAKTE);

                        // Cleared first so an order without any history shows empty labels instead
                        // of the previous order's values.
                        bearbeitet_am.Text = string.Empty;
                        bearbeitet_durch.Text = string.Empty;

                        // When the returned name set contains GBMitarbeiter or GBBenutzer, the
                        // editor's label is prefixed and separated by a tab (Char(9)). Otherwise
                        // only the plain name is used.
                        var serverNamesFromConnection = Editors.IoC.CreateKurznamenAddToDisplayNameTabellenNamen();
                        var hasLabelVorhanden = serverNamesFromConnection?.Contains("GBMitarbeiter") ?? false;
                        // Gives "Nachname, Vorname", or just Nachname when Vorname is NULL,
                        // because ', ' + NULL is NULL and isnull turns that into ''. A NULL
                        // Nachname falls back to the company expression. Example: Muster with no
                        // first name gives "Muster".
                        var adressenBaustein = $"isnull (Nachname + isnull(', ' + Vorname, ''), {adressDataManager.Value.FirmaOhneLF})";
                        var adressenBausteinLabel = hasLabelVorhanden ? @$"GBMitarbeiter.Name + Char(9) + {adressenBaustein}" : adressenBaustein;

                        var benutzerTableServerName = serverNamesFromConnection?.Contains("GBBenutzer") ?? false;
                        var benutzerBaustein = "gbbenutzer.name";
                        // A user with an empty or NULL Kurzname gets no prefix. Otherwise the text
                        // becomes Kurzname, a tab, then the name.
                        var benutzerBausteinLabel = benutzerTableServerName
                            ? $@"
		CASE
			WHEN gbbenutzer.Kurzname IS NULL OR gbbenutzer.Kurzname='' THEN ''
			ELSE gbbenutzer.Kurzname + Char(9)
		END + 
"+ benutzerBaustein
                            : benutzerBaustein;
                        // Collects dated entries for this order from events (only those before the
                        // current time converted to the given zone), remarks and billable time
                        // rows, then keeps the newest. Its date and name become "last edited
                        // on/by".
                        var sqlmaxdate = $@"
select top 1 datum, name
from
(
	select gbvorgang.datum,	{benutzerBausteinLabel} AS Name
	from gbvorgang
	left join gbbenutzer on #benutzer#bearbeiter=gbbenutzer.id
	where
		gbvorgang.datum<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
	and
		gbvorgang.#auftrag={e.ElementId}

	union

	select gbbemerkung.datum,	{benutzerBausteinLabel}
	from gbbemerkung
	left join gbbenutzer on gbbemerkung.#benutzer#bearbeiter=gbbenutzer.id
	where gbbemerkung.#auftrag={e.ElementId}

	union

	select gbtagezeile.datum,	{adressenBausteinLabel} 
	from gbtagezeile
	{VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile")}
	join gbmitarbeiter on #mitarbeiter=gbmitarbeiter.id
	join GBAdresse WITH (NOLOCK) ON GBMitarbeiter.#Adresse=GBAdresse.ID
	where gbtagezeile.#auftrag={e.ElementId}
) a

order by datum desc";

                        // With no row the labels stay empty. The date is shown in the current
                        // culture's short date and time format, joined by " um ".
                        using (var reader = connector.CreateCommand(sqlmaxdate).ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                DateTime date = (DateTime)reader[0];
                                bearbeitet_am.Text = $"{date.ToShortDateString()} um {date.ToShortTimeString()}";
                                bearbeitet_durch.Text = reader[1].ToString();
                            }
                        }

                        // The top 1 picks a single row when the order has several Gemarkung
                        // entries. The columns feed the configurable master-data display text.
                        sqlmaxdate = $@"select top 1 GBAuftragsart.Name as auftragsartName,	GBAuftragsart.Kurzname as auftragsartKurz,GBAuftrag.Objekt, GBAuftrag.Lage, GBGemarkung.Name as gemarkungName, GBAuftragGemarkung.Flur, GBAuftragGemarkung.Flurstück from GBAuftrag left join GBAuftragsart on GBAuftragsart.ID = GBAuftrag.#Auftragsart left join GBAuftragGemarkung on GBAuftragGemarkung.#Auftrag = GBAuftrag.ID left join GBGemarkung on GBAuftragGemarkung.#Gemarkung = GBGemarkung.ID where GBAuftrag.ID={e.ElementId}";

                        using (var reader = connector.CreateCommand(sqlmaxdate).ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // The keys are the placeholders that
                                // StammdatenAnzeigeformat.FormatEx substitutes. A key the format
                                // does not use has no effect.
                                var dic = new Dictionary<string, object>();

                                dic.Add("a", reader["auftragsartName"]);

                                dic.Add("o", reader[ObjektName]);
                                dic.Add("l", reader["Lage"]);
                                dic.Add("g", reader["gemarkungName"]);
                                dic.Add("fl", reader["Flur"]);
                                dic.Add("fs", reader["Flurstück"]);
                                dic.Add("ak", reader["auftragsartKurz"]);

                                var erg = GEObüroMain.GBEinstellungen.StammdatenAnzeigeformat.FormatEx(dic);

                                // An empty formatted result leaves StammdatenInfo unchanged.
                                if (erg != string.Empty)
                                {
                                    StammdatenInfo.Text = erg;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when no order row was loaded. The tree is marked for reload, and
                        // ValidateIdInAuftragsfilter may inform the user and reset the mask.
                        if (!isProjekt)
                        {
                            MarkTreeForReload();
                            ValidateIdInAuftragsfilter(isProjekt);
                        }
                    }

                    // Each tab page's first control is reset so it reloads for the new order. A
                    // GroupBox wrapper is unwrapped to its first child, and controls that are not
                    // GBControl are left alone.
                    foreach (LayoutGroup tp in tab.TabPages)
                    {
                        if (tp.Items.Count == 0) continue;

                        Control ctrl = FirstControlFrom(tp);

                        if (ctrl is GroupBox)
                        {
                            ctrl = ctrl.Controls[0];
                        }

                        if (ctrl is GBControl control)
                        {
                            control.Reset();
                        }
                    }

                    if (schätzliste != null)
                    {
                        schätzliste.Reset();
                    }

                    // The Geograf page's first control is cast to GBControl directly and reset
                    // whenever the page has items.
                    if (Geograf.Items.Count > 0)
                    {
                        ((GBControl)FirstControlFrom(Geograf)).Reset();
                    }

                    // Technical data are enabled only once an order row exists. Addnew disables
                    // them for unsaved rows.
                    if (!isProjekt)
                    {
                        InitializeAuftragUserdaten();

                        if (_auftragrow != null)
                        {
                            TechnDaten.Enabled = true;
                        }
                    }

                    // Keeps the tree's edit length for order numbers equal to the Nummer column's
                    // MaxLength.
                    tree.MaxAuftragLength = ds.Tables[0].Columns["Nummer"].MaxLength;

                    // Reselecting the previous tab and running the handler reloads that page's
                    // content for the newly selected order.
                    if (active != null) // when the first element is selected this is null
                    {
                        tab.SelectedTabPage = active;
                        tab_SelectedIndexChanged(null, null);
                    }
                    // #Firma may stay empty on save because its column is made to accept nulls.
                    if (DataSet.Tables[0].Columns.Contains("#Firma"))
                    {
                        DataSet.Tables[0].Columns["#Firma"].AllowDBNull = true;
                    }
                }
                finally
                {
                    stammdatenControl.layoutControlGrunddaten.EndUpdate();
                    layoutControl1.EndUpdate();
                }

                // Runs after the layout updates have resumed.
                InitMitarbeiterComboBox();

                if (hasValidQuery && tab.SelectedTabPageIndex == 0)
                {
                    layoutControl1.Focus();
                    layoutControl1.FocusHelper.FocusFirst();
                }

                // Skipped for locked orders so their rates are not touched. SaveChanges applies
                // the same rule.
                if (Bm.Count > 0 && !ViewModel.Auftrag.Gesperrt)
                {
                    SetStundensatzForAdresse();
                }

                // Beschreibung comes from the storage location join in the main query. The tooltip
                // is empty when no row is loaded.
                stammdatenControl.editorWrapperControlLagerort.Edit.ToolTip = _auftragrow?.Field<string>("Beschreibung") ?? string.Empty;
                tabLogger.Value.Log();
            }
            finally
            {
                _insetselect = false;
            }
        }

        /// <summary>
        /// Überprüft, ob die Daten korrekt geladen sind.
        /// </summary>
        /// <returns></returns>
        private bool IsDataLoaded()
        {
            // True only when a data set exists, has at least one table, and that table has at
            // least one row.
            return !(ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0);
        }

        /// <summary>
        /// Überprüft, ob die ID im aktuellen Auftragsfilter ist.
        /// </summary>
        /// <remarks>
        /// Sollte ein explizit gesetzter Auftrag nicht vorhanden sein oder die Zugriffsrechte fehlen, wird der Benutzer informiert und die Maske zurückgesetzt.
        /// </remarks>
        private void ValidateIdInAuftragsfilter(bool isProjekt)
        {
            // The order case is only reached when nothing loaded. It reports when a real id was
            // requested. Example: "42" parses to id > 0 and triggers the message; "-1" or "0" does
            // not; a non-numeric id other than "-1" triggers it. The project case reports when the
            // tree has no selected node.
            if (!isProjekt && IsLoadableAuftrag() || isProjekt && !IsProjektLoaded())
            {
                this.InfoMessage(ml.ml_string(2157, "Element in aktuellem Auftragsfilter nicht gefunden, oder keine Zugriffsrechte vorhanden")); // Element in aktuellem Auftragsfilter nicht gefunden, oder keine Zugriffsrechte vorhanden
                // Deferred through the message loop so the running SetSelect completes before the
                // mask is reset, the detail form's ID is cleared and the control is disabled.
                BeginInvoke(new Action(() =>
                {
                    Reset();
                    FormDetail.ID = null;
                    Enabled = false;
                }));
            }
        }


        /// <summary>
        /// Initialisiert die Auftragsbezogene Userdaten.
        /// </summary>
        private void InitializeAuftragUserdaten()
        {
            // Without an order type the user-data control keeps its previous contents and
            // visibility.
            if (!TryGetAuftragsart(out int auftragsartId))
                return;

            AuftragUserdaten.UpdateTableColumns();
            AuftragUserdaten.SetAuftragsart(auftragsartId);
            AuftragUserdaten.SetSelect(CurrentElem);

            // The panel stays hidden when the chosen order type defines no extra columns.
            AuftragUserdaten.Visible = AuftragUserdaten.ExistsColumns();
        }

        /// <summary>
        /// Versucht die ID der Auftragsart zu ermitteln.
        /// </summary>
        /// <param name="auftragsartId"></param>
        /// <returns></returns>
        private bool TryGetAuftragsart(out int auftragsartId)
        {
            // -1 doubles as "none", so a stored order type id of -1 would also be reported as
            // missing.
            auftragsartId = -1;
            if (HasValidAuftragsart())
            {
                auftragsartId = (int)_auftragrow["#Auftragsart"];
            }
            return auftragsartId != -1;
        }

        /// <summary>
        /// Überprüft das vorhandensein einer gesetzten Auftragsart_Id.
        /// </summary>
        /// <returns></returns>
        private bool HasValidAuftragsart()
        {
            return _auftragrow != null && !_auftragrow.IsNull("#Auftragsart");
        }

        /// <summary>
        /// Überprüft, ob ins Entity geladen werden kann, ohne das Query zu kennen.
        /// </summary>
        /// <returns></returns>
        private bool IsLoadableAuftrag()
        {
            // A numeric id is loadable when positive. A non-numeric id is loadable unless it is
            // "-1", the marker for a new element.
            return int.TryParse(_currentelem.ElementId, out int id) ? id > 0 : _currentelem.ElementId != "-1";
        }

        /// <summary>
        /// Überprüft ob das Projekt korrekt geladen ist.
        /// </summary>
        /// <returns></returns>
        private bool IsProjektLoaded()
        {
            return tree.SelectedNode != null;
        }

        /// <summary>
        /// Setzt die Informationen für die Projektsicht so, dass die nicht verfügbare Ansicht angezeigt werden kann.
        /// </summary>
        private void SetInfoVisibilityForProjekt()
        {
            /* 
             * Es wird explizit das DockPanel deaktiviert.
             * Ansonsten bleiben Daten in der Ansicht und verschlechtern damit den Dateneindruck, da die Daten nicht mit der gewählten Element übereinstimmen.
             */
            dockPanelInfo.Visibility = DockVisibility.Hidden;
        }

        /// <summary>
        /// Stellt die Informationen für einen Auftrag so, dass der Benutzer diese sehen kann.
        /// </summary>
        private void SetInfoVisibilityForAuftrag()
        {
            // Changing the Info panel's visibility can change the active panel, so the previously
            // active one is restored afterwards.
            var activePanel = dockManager.ActivePanel;

            dockPanelInfo.Visibility = InfoDockAutoHide 
                ? DockVisibility.AutoHide 
                : DockVisibility.Visible;

            dockManager.ActivePanel = activePanel;
        }

        /// <summary>
        /// The tree's super ids are excluded from merging. Afterwards the tree is marked for reload
        /// and the view refreshed so merged orders disappear.
        /// </summary>
        protected override void Merge()
        {
            excludedMergeIDs = tree.GetSuperIDs();
            base.Merge();
            MarkTreeForReload();
            OnAktualisieren();
        }
        /// <summary>
        /// Without the wizard, a row is added in place and initialised. With the wizard enabled, a
        /// separate wizard window is opened instead, at most one at a time.
        /// </summary>
        protected override void Addnew()
        {
            if (!GEObüroMain.GBEinstellungen.AuftragsAssistentAktiv) // wenn Neuanlageassistent nicht aktiv
            {
                AktiviereStammdatenPage();
                base.Addnew();
                DataRowView drv = (DataRowView)Bm.Current;
                _auftragrow = drv.Row;
                // Lets the new row exist without a number at this point.
                ds.Tables[0].Columns["Nummer"].AllowDBNull = true;
                StammdatenInfo.Text = string.Empty;
                Korrespondenznr.EditValue = 0;
                bearbeitet_am.Text = string.Empty;
                bearbeitet_durch.Text = string.Empty;
                // The value is written into the row view directly, so the editor's binding has to
                // re-read it to display the default.
                if (GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID != null)
                {
                    drv["#Mitarbeiter#verantwortlich"] = GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID;
                    stammdatenControl.editorWrapperControlVerantwortlich.Edit.DataBindings[0].ReadValue();
                }

                // An unsaved row has no technical data yet. SetSelect re-enables the page once a
                // loaded row exists.
                TechnDaten.Enabled = false;
            }
            else
            {
                if (WizardBase.ActiveWizard == null)
                {
                    AuftragNeu myAufNeu = auftragNeuFactory();
                    myAufNeu.MdiParent = GEObüroMain.gbform;
                    myAufNeu.Show();
                }
                else
                {
                    this.ErrorMessage(ml.ml_string(2159, "Es ist bereits ein Auftragswizard geöffnet.")); // Es ist bereits ein Auftragswizard geöffnet.
                }
            }
        }

        void AktiviereStammdatenPage()
        {
            tab.SelectedTabPageIndex = 0;
        }

        /// <summary>
        /// Refuses while sections exist. The follow-up id is taken before the base delete changes
        /// the tree. After a successful delete, the transaction is committed and the follow-up
        /// element is selected, or the mask is reset when there is none.
        /// </summary>
        protected override bool Delete()
        {
            bool erg = false;
            if (hasAbschnitte())
            {
                MessageBox.Show(ml.ml_string(2160, "Bitte löschen Sie zunächst die Abschnitte zu diesem Auftrag!")); // Bitte löschen Sie zunächst die Abschnitte zu diesem Auftrag!
            }
            else
            {
                string typ = CurrentElem.ElementTyp;
                object nextId = tree.GetFolgeID();
                erg = base.Delete();
                if (erg)
                {
                    MarkTreeForReload();
                    connector.CommitTransaction();
                    if (nextId == null)
                    {
                        Reset();
                    }
                    else
                    {
                        SetSelect(new SelectEventArgs(typ, nextId.ToString()));
                    }
                }
            }
            return erg;
        }

        /// <summary>
        /// Moving focus away from the completion-degree box forces its pending edit into the data
        /// before the base checks run.
        /// </summary>
        public override bool CheckAll()
        {
            if (textboxErledigungsgrad.Focused)
            {
                FirstControlFrom(Schätzung).Focus(); // hack damit Änderungen im zuletzt bearbeiteten Textbox Control gespeichert werden
            }
            return base.CheckAll();
        }
        /// <summary>
        /// The tree's node edit is ended as well, so a renamed node and the row data are committed
        /// together.
        /// </summary>
        protected override void EndEdit()
        {
            base.EndEdit();
            tree.EndNodeEdit();
        }
        /// <summary>
        /// Does nothing without a loaded row. save stays true until just before commit, so any
        /// exception, including the cancellation thrown when no number data are found, triggers
        /// rollback in finally. Cancellation is swallowed; other exceptions propagate after
        /// rollback.
        /// </summary>
        public override void SaveChanges()
        {
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;

            bool save = true;

            try
            {
                connector.BeginTransaction();

                Auftragsart auftragsart = GBAuftragsart.CreateAuftragsart();
                AuftragsnummerDaten daten=null;

                DataRow r = ds.Tables[0].Rows[0];

                if (!ViewModel.Auftrag.Gesperrt)
                {
                    SetStundensatzForAdresse();
                }

                // A new row goes through SaveAuftragNeu. A modified row is handled field by field;
                // only changed fields cause extra work.
                if (r.RowState == DataRowState.Added)
                {
                    SaveAuftragNeu(auftragsart, r);
                    MarkTreeForReload();
                }
                else if (r.RowState == DataRowState.Modified)
                {
                    VerifyBetreff();
                    if (HasFieldChanged("#Auftragsart"))
                    {
                        // Renumbering is offered only when the setting is on, the row is a main
                        // order and the user confirms. Missing number data abort the whole save.
                        if (GEObüroMain.GBEinstellungen.AbfrageÄnderungAuftragsnummer && r["Abschnitt"] is DBNull && this.ConfirmMessage(ml.ml_string(2161, "Auftragsart wurde geändert. Auftragsnummer neu vergeben?"), true)) // Auftragsart wurde geändert. Auftragsnummer neu vergeben?
                        {
                            daten = auftragsart.GetAuftragsnummerDaten((int)r["#Auftragsart"]);
                            if (daten == null)
                            {
                                throw new OperationCanceledException();
                            }
                        }

                        if (GEObüroMain.GBEinstellungen.AbfrageÄnderungAuftragsbetreff && this.ConfirmMessage(ml.ml_string(2162, "Betreff überschreiben?"), true)) // Betreff überschreiben?
                        {
                            ViewModel.SetBetreffToAuftragsartnameCommand.Execute(null);
                        }
                    }
                    if (HasFieldChanged("#Projekt"))
                    {
                        SaveProjekt(r);
                        MarkTreeForReload();
                    }
                    if (HasFieldChanged("#lagerort"))
                    {
                        SaveLagerort(r);
                    }
                    // ids is a comma-separated list of this order and its sections. Example:
                    // "10,11,12" with current id "10" leaves sections 11 and 12 to receive the
                    // master data below.
                    var ids = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv((int)r["ID"], connector);
                    if (HasFieldChanged("archiviert"))
                    {
                        SaveArchiviert(r, ids);
                        MarkTreeForReload();
                    }
                    var abschnittids = ids.Split(",".ToArray()).ToList();
                    abschnittids.Remove(_currentelem.ElementId);
                    if (abschnittids.Count > 0)
                    {
                        SetStammdatenToAbschnitte(r, abschnittids);
                    }
                }

                // A new element also gets a creation event, and a default Betreff when it has
                // none, before the base save writes the row.
                if (IsNewCurrentElement())
                {
                    SaveNeuenEintrag(r);

                }

                base.SaveChanges();
                // After the base save the row has its final ID, and planning is built from the
                // order type starting now.
                if (IsNewCurrentElement())
                {
                    PlanungHelper ph = new PlanungHelper();
                    ph.BuildPlanung((int)r["ID"], (int)r["#Auftragsart"], DateTime.Now);
                }

                // The new number is written only after the base save has stored the row, then the
                // counter for the order type is advanced.
                if (daten != null)
                {
                    AuftragsnummerNeuVergeben(daten);
                    MarkTreeForReload();
                }

                // From here on the finally block no longer rolls back.
                save = false;
                connector.CommitTransaction();

                ReloadTreeIfEmpty();
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                if (save)
                {
                    connector.RollbackTransaction();
                }
            }
        }

        /// <summary>
        /// The detail form's navigator is reloaded after every successful save so it lists the
        /// saved order.
        /// </summary>
        protected override void AfterSaveChanges()
        {
            base.AfterSaveChanges();
            FormDetail.ReloadNavigator();
        }

        /// <summary>
        /// Only resets the tree; ReloadTreeIfEmpty rebuilds it after commit when the tree reports
        /// itself empty.
        /// </summary>
        private void MarkTreeForReload()
        {
            tree.Reset();
        }

        private void ReloadTreeIfEmpty()
        {
            if (tree.IsEmpty())
            {
                tree.Reload();
            }
        }

        /// <summary>
        /// Treats a missing element and the id "-1" as a new, not yet saved order.
        /// </summary>
        private bool IsNewCurrentElement()
        {
            return _currentelem == null || _currentelem.ElementId == "-1";
        }

        /// <summary>
        /// ForceNurLaufendeEinträge is set to false only for the duration of the base reload, and
        /// finally sets it back to null even if the reload throws.
        /// </summary>
        protected override void ReloadAfterSave()
        {
            var cbo = (GBComboBoxAuftrag)AuswahlComboBox;

            try
            {
                // Um sicherzustellen, dass ein gerade erzeugter unabgeschlossener Auftrag auch im Vorgang angezeigt wird
                cbo.ForceNurLaufendeEinträge = false;
                base.ReloadAfterSave();
            }
            finally
            { 
                cbo.ForceNurLaufendeEinträge = null;
            }
        }

        /// <summary>
        /// Gives the order and all of its sections the same new number. The id is bound twice
        /// because the statement has two id placeholders.
        /// </summary>
        private void AuftragsnummerNeuVergeben(AuftragsnummerDaten daten)
        {
            const string neuenummergabe = "update GBAuftrag set Nummer=? where ID=? or (#Auftrag#Hauptauftrag=? and Abschnitt is not null)";
            using (OleDbCommand cmdNummer = connector.CreateCommand(neuenummergabe))
            {
                cmdNummer.Parameters.Add(connector.CreateParameter(daten.Nummer));
                cmdNummer.Parameters.Add(connector.CreateParameter(_currentelem.ElementId));
                cmdNummer.Parameters.Add(connector.CreateParameter(_currentelem.ElementId));
                cmdNummer.ExecuteNonQuery();
            }
            AuftragNeuAuftrag.IncrementAuftragsnummer(daten.AuftragsartId, daten.Inkrement.ToString(), daten.NächsteNummer.ToString());
        }

        /// <summary>
        /// The creation event is stamped with today's date and the logged-in user. An empty Betreff
        /// is first filled from the order type name.
        /// </summary>
        private void SaveNeuenEintrag(DataRow r)
        {
            if (r["betreff"].ToString() == string.Empty)
            {
                ViewModel.SetBetreffToAuftragsartnameCommand.Execute(null);
            }
            MarkTreeForReload();

            Vorgang VORGANG = new Vorgang(DbConnector)
            {
                VorgangsartId = (int)Contracts.Vorgangsart.AuftragAngelegt,
                AuftragId = (int)r["ID"],
                Datum = DateTime.Today,
                BenutzerId = GBForm.UserID
            };
            VORGANG.Save();
        }

        /// <summary>
        /// Archiving writes an archive event, optionally zips the technical data folder and
        /// archives addresses. Unarchiving only writes its event. In both cases the sections get
        /// the order's flag value.
        /// </summary>
        private void SaveArchiviert(DataRow r, string abschnittIds)
        {
            var id = (int)r["ID"];

            if (AuftragSollArchiviertWerden(r))
            {
                SetVorgangForArchivieren(id);
                CompressTechnischeDatenVerzeichnis(id);
                ArchiviereAdressen(abschnittIds);
            }
            else
            {
                SetVorgangForDearchivieren(id);
            }
            ArchiviereAbschnitte(r);
        }

        private void SetVorgangForDearchivieren(int auftragsID)
        {
            GEObüroMain.GBEinstellungen.VorgangsartDearchivieren.SetVorgang(auftragsID, string.Empty);
        }

        private void SetVorgangForArchivieren(int auftragsID)
        {
            GEObüroMain.GBEinstellungen.VorgangsartArchivieren.SetVorgang(auftragsID, string.Empty);
        }

        private void CompressTechnischeDatenVerzeichnis(int auftragsID)
        {
            // Zipping happens only when AutoZip is enabled in the settings.
            if (!GEObüroMain.GBEinstellungen.AutoZip) return;

            const string fileextention = "_gbtb.zip";
            TechnischeDaten td = new TechnischeDaten(GEObüroMain.GBEinstellungen, new TechnischeDatenVerifier());
            td.Compress(auftragsID, fileextention);
        }

        /// <summary>
        /// True only when the cell holds a boxed true; false or DBNull leads to the unarchive path.
        /// </summary>
        private bool AuftragSollArchiviertWerden(DataRow r)
        {
            return true.Equals(r["archiviert"]);
        }

        /// <summary>
        /// abschnittIds is inserted into both IN lists as is, so it must be a comma-separated id
        /// list.
        /// </summary>
        private void ArchiviereAdressen(string abschnittIds)
        {
            //In diesem Query werden alle Adressen archiviert,
            // die nur dem Auftrag oder ggf einem Abschnitt zugewiesen sind aber nicht mehreren anderen und die nicht dauernd archiviert sind und die noch nicht archiviert sind.
            string arch = $@"
update GBAdresse
set
	archiviert=1,
	Datum_archiviert=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
from GBAdresse
join GBAuftragAdresse on GBAdresse.ID=GBAuftragAdresse.#Adresse
where
  /* Nur Adressen, die archiviert werden dürfen */
	GBAdresse.dauernd=0
and
	/* Nur Adressen, die dem Auftrag oder dessen Abschnitten zugewiesen sind */
	GBAuftragAdresse.#Auftrag in ({abschnittIds})
and
	/* Keine Adressen, die noch anderen, nicht-archivierten Aufträgen zugewiesen sind */
	GBAdresse.ID not in
	(
		select distinct #Adresse
		from GBAuftragAdresse
		join GBAuftrag on GBAuftragAdresse.#Auftrag=GBAuftrag.ID
		where
			/* Auftrag nicht archiviert */
			GBAuftrag.Archiviert=0
		and
			/* Auftrag weder der zu Archivierende noch dessen Abschnitte */
			GBAuftrag.ID not in ({abschnittIds})
	)
";
            // Runs inside the transaction opened by SaveChanges and is rolled back with it on
            // failure.
            connector.ExecuteNonQuery(arch);
        }

        /// <summary>
        /// Copies the order's archived value, whether true, false or DBNull, to every section of
        /// this main order.
        /// </summary>
        private void ArchiviereAbschnitte(DataRow r)
        {
            // Weil auch bei den Abschnitten in der Tabelle auch der Wert Archiviert
            // gesetzt werden muss. Wird bei Auftrag nicht automatisch übernommen.
            // Deshalb mit UPDATE sowie Value gesetzt für ArchiviertenAbschnitte.
            const string updabschnitt = "update GBAuftrag set archiviert=? where #Auftrag#Hauptauftrag=? and Abschnitt is not null";
            using (OleDbCommand cmdabschnitte = connector.CreateCommand(updabschnitt))
            {
                cmdabschnitte.Parameters.Add(connector.CreateParameter(r["archiviert"]));
                cmdabschnitte.Parameters.Add(connector.CreateParameter(r["ID"]));
                cmdabschnitte.ExecuteNonQuery();
            }
        }
    }
}
