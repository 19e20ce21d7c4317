using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Phone;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdresse 
        : ZusammenfassungGBObjekt
        , ISettingItemGenerator
        , IPresetAdresse
        , IKonfigurierbarerDialog
    {
        /// <summary>
        /// All layouts stay suspended until EndInit; new controls need a matching BeginInit.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdresse));
            adressTree = new GBAdressTree();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            layoutControl6 = new DevExpress.XtraLayout.LayoutControl();
            GebDatum = new VELVORA.Core.Forms.GBDateTimePicker();
            textEditGeburtsName = new DevExpress.XtraEditors.TextEdit();
            textEditGeburtsOrt = new DevExpress.XtraEditors.TextEdit();
            textEditKontoNummer = new DevExpress.XtraEditors.TextEdit();
            editorWrapperControlBlz = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            buttonIban = new VELVORA.Core.Forms.Controls.GBButton();
            SepaSignature = new VELVORA.Core.Forms.GBDateTimePicker();
            B2B = new VELVORA.Core.Forms.Controls.GBCheckBox();
            textEditKundenNummer = new DevExpress.XtraEditors.TextEdit();
            editorWrapperControlDebitorenKonto = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            textEdiKreditrahmen = new DevExpress.XtraEditors.TextEdit();
            editorWrapperControlStundensatz = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlKreditorenKonto = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            memoEditBemerkung = new DevExpress.XtraEditors.MemoEdit();
            layoutControlGroup12 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup13 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem47 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup14 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup15 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            gbCheckBox1 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            panel1 = new VELVORA.Core.Forms.GBPanel();
            panel2 = new DevExpress.XtraEditors.XtraUserControl();
            panelControl3 = new VELVORA.Core.Forms.GBPanel();
            layoutControl4 = new DevExpress.XtraLayout.LayoutControl();
            simpleButtonAnonymisieren = new DevExpress.XtraEditors.SimpleButton();
            textEditZusatz = new DevExpress.XtraEditors.TextEdit();
            editorWrapperControlBundesland = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlLand = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlPAnrede2 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlPAnrede = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlTitel2 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlTitel = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlVorlage = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlFunktion = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            memoEditBriefanrede = new DevExpress.XtraEditors.MemoEdit();
            textEditPostfachOrt = new DevExpress.XtraEditors.TextEdit();
            textEditPostfachPlz = new DevExpress.XtraEditors.TextEdit();
            textEditPostfach = new DevExpress.XtraEditors.TextEdit();
            textEditOrt = new DevExpress.XtraEditors.TextEdit();
            textEditPlz = new DevExpress.XtraEditors.TextEdit();
            textEditHausnr = new DevExpress.XtraEditors.TextEdit();
            textEditStraße = new DevExpress.XtraEditors.TextEdit();
            buttonEditNachname2 = new DevExpress.XtraEditors.ButtonEdit();
            textEditVorname2 = new DevExpress.XtraEditors.TextEdit();
            buttonEditNachname = new DevExpress.XtraEditors.ButtonEdit();
            textEditVorname = new DevExpress.XtraEditors.TextEdit();
            textEditAbteilung = new DevExpress.XtraEditors.TextEdit();
            memoEditFirma = new DevExpress.XtraEditors.MemoEdit();
            textEditAnrede = new DevExpress.XtraEditors.TextEdit();
            textEditKurzname = new DevExpress.XtraEditors.TextEdit();
            buttonTelefonbuchSuche = new DevExpress.XtraEditors.SimpleButton();
            checkButtonPostfach = new DevExpress.XtraEditors.CheckButton();
            checkButtonLand = new DevExpress.XtraEditors.CheckButton();
            checkButtonFunktion = new DevExpress.XtraEditors.CheckButton();
            checkButtonAbteilung = new DevExpress.XtraEditors.CheckButton();
            checkButtonPerson2 = new DevExpress.XtraEditors.CheckButton();
            checkButtonFirma = new DevExpress.XtraEditors.CheckButton();
            checkButtonAnrede = new DevExpress.XtraEditors.CheckButton();
            btnPLZCheck = new VELVORA.Core.Forms.PLZDropDownButton();
            btnPostfachPLZ = new VELVORA.Core.Forms.PLZDropDownButton();
            googleDropDownButton1 = new VELVORA.Core.Forms.GoogleDropDownButton();
            layoutControlItem44 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroupPerson2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupOrt = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem45 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupLand = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemBundesland = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupPostfach = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem51 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem46 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem48 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupPerson = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemTitel = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemAnredeCheck = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemKurzname = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemAnrede = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemFirma = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemAbteilung = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupStraße = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemHausnr = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemBriefanrede = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItemFunktion = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemKonfiguration = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemZusatz = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem49 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanelKontaktdaten = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            adresseKommunikationListe = new GBAdresseKommunikationListe();
            dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            layoutControl5 = new DevExpress.XtraLayout.LayoutControl();
            propertyGridControlXRechnung = new CustomPropertyGridControl();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem61 = new DevExpress.XtraLayout.LayoutControlItem();
            panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanelNotizen = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            Notizen = new VELVORA.Core.Forms.GBRtfTextBox();
            dockPanelAdresseUserdaten = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            AdresseUserdaten = new GBAdresseUserdaten();
            dockPanelInfos = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            editorWrapperControlAnonymisiertDurch = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            Datum_anonymisiert = new DevExpress.XtraEditors.TextEdit();
            editorWrapperControlBenutzerGeändert = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlBenutzerAngelegt = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            Datum_geändert = new DevExpress.XtraEditors.TextEdit();
            Datum_angelegt = new DevExpress.XtraEditors.TextEdit();
            Datum_archiviert = new DevExpress.XtraEditors.TextEdit();
            dauernd = new VELVORA.Core.Forms.Controls.GBCheckBox();
            Archiviert = new VELVORA.Core.Forms.Controls.GBCheckBox();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItemAnonymisiertAm = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemAnonymisiertDurch = new DevExpress.XtraLayout.LayoutControlItem();
            groupInfo = new GBGroupBox();
            layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            AnzAufträge = new VELVORA.Core.Forms.Controls.GBTextBox();
            AnzRechnungen = new VELVORA.Core.Forms.Controls.GBTextBox();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            tab = new DevExpress.XtraLayout.TabbedControlGroup();
            this.Adresse = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            Extras = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem63 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Vorgang = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AuftragAdresse = new DevExpress.XtraLayout.LayoutControlGroup();
            AdresseAdressliste = new DevExpress.XtraLayout.LayoutControlGroup();
            AuftragGemarkung = new DevExpress.XtraLayout.LayoutControlGroup();
            Umsätze = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemZusammenfassung = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem60 = new DevExpress.XtraLayout.LayoutControlItem();
            splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            contextMenu1 = new System.Windows.Forms.ContextMenu();
            menuPLZAutomatik = new System.Windows.Forms.MenuItem();
            dockManager = new DevExpress.XtraBars.Docking.DockManager(components);
            contextMenuStripPlzCheck = new System.Windows.Forms.ContextMenuStrip(components);
            pLZAutomatikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dockPanelKeyboardNavigator1 = new DockPanelKeyboardNavigator();
            controlPathProvider1 = new VELVORA.GEObüro.Forms.Settings.ControlPathProvider(components);
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl6).BeginInit();
            layoutControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textEditGeburtsName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditGeburtsOrt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKontoNummer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)B2B.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKundenNummer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdiKreditrahmen.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoEditBemerkung.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem47).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem24).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gbCheckBox1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panel1).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl3).BeginInit();
            panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl4).BeginInit();
            layoutControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textEditZusatz.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoEditBriefanrede.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditPostfachOrt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditPostfachPlz.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditPostfach.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditOrt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditPlz.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditHausnr.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditStraße.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonEditNachname2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditVorname2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonEditNachname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditVorname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAbteilung.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoEditFirma.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAnrede.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKurzname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem44).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupPerson2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem33).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem32).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem31).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem30).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupOrt).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem38).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem41).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem45).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupLand).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem35).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemBundesland).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupPostfach).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem51).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem43).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem46).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem48).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupPerson).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem29).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemTitel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem36).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnredeCheck).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem25).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem26).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem27).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem28).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem34).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem39).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem40).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemKurzname).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnrede).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemFirma).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAbteilung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupStraße).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem37).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemHausnr).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem42).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemBriefanrede).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemFunktion).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemKonfiguration).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemZusatz).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem49).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).BeginInit();
            panelContainer2.SuspendLayout();
            dockPanelKontaktdaten.SuspendLayout();
            controlContainer1.SuspendLayout();
            dockPanel1.SuspendLayout();
            dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl5).BeginInit();
            layoutControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)propertyGridControlXRechnung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem61).BeginInit();
            panelContainer1.SuspendLayout();
            dockPanelNotizen.SuspendLayout();
            controlContainer3.SuspendLayout();
            dockPanelAdresseUserdaten.SuspendLayout();
            controlContainer4.SuspendLayout();
            dockPanelInfos.SuspendLayout();
            controlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl2).BeginInit();
            layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Datum_anonymisiert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Datum_geändert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Datum_angelegt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Datum_archiviert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dauernd.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Archiviert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnonymisiertAm).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnonymisiertDurch).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupInfo).BeginInit();
            groupInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl3).BeginInit();
            layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem23).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tab).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.Adresse).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Extras).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem63).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.Vorgang).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.AuftragAdresse).BeginInit();
            ((System.ComponentModel.ISupportInitialize)AdresseAdressliste).BeginInit();
            ((System.ComponentModel.ISupportInitialize)AuftragGemarkung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Umsätze).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemZusammenfassung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem60).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dockManager).BeginInit();
            contextMenuStripPlzCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).BeginInit();
            base.SuspendLayout();
            // 
            // adressTree
            // 
            resources.ApplyResources(adressTree, "adressTree");
            adressTree.HighlightColor = System.Drawing.Color.LightGray;
            adressTree.Name = "adressTree";
            adressTree.SetFormId = true;
            adressTree.TabStop = false;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Controls.Add(panelControl1);
            layoutControl1.Controls.Add(adressTree);
            layoutControl1.Controls.Add(gbCheckBox1);
            layoutControl1.Controls.Add(panel1);
            layoutControl1.LayoutVersion = "2";
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(795, 376, 683, 956);
            layoutControl1.OptionsFocus.AllowFocusControlOnLabelClick = true;
            layoutControl1.OptionsFocus.AllowFocusGroups = false;
            layoutControl1.OptionsFocus.AllowFocusReadonlyEditors = false;
            layoutControl1.OptionsSerialization.DiscardOldItems = true;
            layoutControl1.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            layoutControl1.OptionsSerialization.RestoreLayoutItemText = false;
            layoutControl1.Root = layoutControlGroup1;
            // 
            // panelControl1
            // 
            resources.ApplyResources(panelControl1, "panelControl1");
            panelControl1.Controls.Add(layoutControl6);
            panelControl1.Name = "panelControl1";
            // 
            // layoutControl6
            // 
            layoutControl6.Controls.Add(GebDatum);
            layoutControl6.Controls.Add(textEditGeburtsName);
            layoutControl6.Controls.Add(textEditGeburtsOrt);
            layoutControl6.Controls.Add(textEditKontoNummer);
            layoutControl6.Controls.Add(editorWrapperControlBlz);
            layoutControl6.Controls.Add(buttonIban);
            layoutControl6.Controls.Add(SepaSignature);
            layoutControl6.Controls.Add(B2B);
            layoutControl6.Controls.Add(textEditKundenNummer);
            layoutControl6.Controls.Add(editorWrapperControlDebitorenKonto);
            layoutControl6.Controls.Add(textEdiKreditrahmen);
            layoutControl6.Controls.Add(editorWrapperControlStundensatz);
            layoutControl6.Controls.Add(editorWrapperControlKreditorenKonto);
            layoutControl6.Controls.Add(memoEditBemerkung);
            resources.ApplyResources(layoutControl6, "layoutControl6");
            layoutControl6.Name = "layoutControl6";
            layoutControl6.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1447, 391, 650, 400);
            layoutControl6.Root = layoutControlGroup12;
            // 
            // GebDatum
            // 
            resources.ApplyResources(GebDatum, "GebDatum");
            GebDatum.Name = "GebDatum";
            GebDatum.StyleController = layoutControl6;
            // 
            // textEditGeburtsName
            // 
            resources.ApplyResources(textEditGeburtsName, "textEditGeburtsName");
            textEditGeburtsName.Name = "textEditGeburtsName";
            textEditGeburtsName.StyleController = layoutControl6;
            // 
            // textEditGeburtsOrt
            // 
            resources.ApplyResources(textEditGeburtsOrt, "textEditGeburtsOrt");
            textEditGeburtsOrt.Name = "textEditGeburtsOrt";
            textEditGeburtsOrt.StyleController = layoutControl6;
            // 
            // textEditKontoNummer
            // 
            resources.ApplyResources(textEditKontoNummer, "textEditKontoNummer");
            textEditKontoNummer.Name = "textEditKontoNummer";
            textEditKontoNummer.StyleController = layoutControl6;
            // 
            // editorWrapperControlBlz
            // 
            resources.ApplyResources(editorWrapperControlBlz, "editorWrapperControlBlz");
            editorWrapperControlBlz.Name = "editorWrapperControlBlz";
            editorWrapperControlBlz.TabellenName = "GBBlz";
            // 
            // buttonIban
            // 
            buttonIban.Appearance.Options.UseTextOptions = true;
            buttonIban.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            buttonIban.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(buttonIban, "buttonIban");
            buttonIban.Name = "buttonIban";
            buttonIban.StyleController = layoutControl6;
            buttonIban.UseVisualStyleBackColor = false;
            // 
            // SepaSignature
            // 
            resources.ApplyResources(SepaSignature, "SepaSignature");
            SepaSignature.Name = "SepaSignature";
            SepaSignature.StyleController = layoutControl6;
            // 
            // B2B
            // 
            B2B.Checked = false;
            resources.ApplyResources(B2B, "B2B");
            B2B.Name = "B2B";
            B2B.Properties.Appearance.Options.UseTextOptions = true;
            B2B.Properties.Caption = resources.GetString("B2B.Properties.Caption");
            B2B.Properties.ValueGrayed = false;
            B2B.StyleController = layoutControl6;
            B2B.ThreeState = false;
            B2B.UseVisualStyleBackColor = false;
            // 
            // textEditKundenNummer
            // 
            resources.ApplyResources(textEditKundenNummer, "textEditKundenNummer");
            textEditKundenNummer.Name = "textEditKundenNummer";
            textEditKundenNummer.StyleController = layoutControl6;
            // 
            // editorWrapperControlDebitorenKonto
            // 
            resources.ApplyResources(editorWrapperControlDebitorenKonto, "editorWrapperControlDebitorenKonto");
            editorWrapperControlDebitorenKonto.Name = "editorWrapperControlDebitorenKonto";
            editorWrapperControlDebitorenKonto.TabellenName = "GBKonto";
            // 
            // textEdiKreditrahmen
            // 
            resources.ApplyResources(textEdiKreditrahmen, "textEdiKreditrahmen");
            textEdiKreditrahmen.Name = "textEdiKreditrahmen";
            textEdiKreditrahmen.StyleController = layoutControl6;
            // 
            // editorWrapperControlStundensatz
            // 
            resources.ApplyResources(editorWrapperControlStundensatz, "editorWrapperControlStundensatz");
            editorWrapperControlStundensatz.Name = "editorWrapperControlStundensatz";
            editorWrapperControlStundensatz.TabellenName = "GBStundensatz";
            // 
            // editorWrapperControlKreditorenKonto
            // 
            resources.ApplyResources(editorWrapperControlKreditorenKonto, "editorWrapperControlKreditorenKonto");
            editorWrapperControlKreditorenKonto.Name = "editorWrapperControlKreditorenKonto";
            editorWrapperControlKreditorenKonto.TabellenName = "GBKonto";
            // 
            // memoEditBemerkung
            // 
            resources.ApplyResources(memoEditBemerkung, "memoEditBemerkung");
            memoEditBemerkung.Name = "memoEditBemerkung";
            memoEditBemerkung.StyleController = layoutControl6;
            // 
            // layoutControlGroup12
            // 
            layoutControlGroup12.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup12.GroupBordersVisible = false;
            layoutControlGroup12.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup5, layoutControlGroup13, layoutControlGroup7, layoutControlGroup14, layoutControlGroup9, emptySpaceItem3, emptySpaceItem1 });
            layoutControlGroup12.Name = "Root";
            layoutControlGroup12.Size = new System.Drawing.Size(1000, 842);
            layoutControlGroup12.TextVisible = false;
            // 
            // layoutControlGroup5
            // 
            layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3 });
            layoutControlGroup5.Location = new System.Drawing.Point(0, 482);
            layoutControlGroup5.Name = "layoutControlGroup5";
            layoutControlGroup5.Size = new System.Drawing.Size(518, 309);
            resources.ApplyResources(layoutControlGroup5, "layoutControlGroup5");
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = memoEditBemerkung;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(494, 264);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroup13
            // 
            layoutControlGroup13.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem4, layoutControlItem47, layoutControlItem5 });
            layoutControlGroup13.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup13.Name = "layoutControlGroup13";
            layoutControlGroup13.Size = new System.Drawing.Size(518, 117);
            resources.ApplyResources(layoutControlGroup13, "layoutControlGroup13");
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = textEditGeburtsOrt;
            layoutControlItem4.Location = new System.Drawing.Point(0, 48);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(494, 24);
            resources.ApplyResources(layoutControlItem4, "layoutControlItem4");
            layoutControlItem4.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem47
            // 
            layoutControlItem47.Control = textEditGeburtsName;
            layoutControlItem47.Location = new System.Drawing.Point(0, 24);
            layoutControlItem47.Name = "layoutControlItem47";
            layoutControlItem47.Size = new System.Drawing.Size(494, 24);
            resources.ApplyResources(layoutControlItem47, "layoutControlItem47");
            layoutControlItem47.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = GebDatum;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(494, 24);
            resources.ApplyResources(layoutControlItem5, "layoutControlItem5");
            layoutControlItem5.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup7
            // 
            layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem7, layoutControlItem6, layoutControlItem8, layoutControlItem9 });
            layoutControlGroup7.Location = new System.Drawing.Point(518, 0);
            layoutControlGroup7.Name = "layoutControlGroup7";
            layoutControlGroup7.Size = new System.Drawing.Size(462, 223);
            resources.ApplyResources(layoutControlGroup7, "layoutControlGroup7");
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = editorWrapperControlKreditorenKonto;
            layoutControlItem7.Location = new System.Drawing.Point(0, 94);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(438, 84);
            resources.ApplyResources(layoutControlItem7, "layoutControlItem7");
            layoutControlItem7.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = textEdiKreditrahmen;
            layoutControlItem6.Location = new System.Drawing.Point(0, 70);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(438, 24);
            resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
            layoutControlItem6.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = editorWrapperControlDebitorenKonto;
            layoutControlItem8.Location = new System.Drawing.Point(0, 24);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(438, 46);
            resources.ApplyResources(layoutControlItem8, "layoutControlItem8");
            layoutControlItem8.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = textEditKundenNummer;
            layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(438, 24);
            resources.ApplyResources(layoutControlItem9, "layoutControlItem9");
            layoutControlItem9.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup14
            // 
            layoutControlGroup14.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem11, layoutControlItem14, layoutControlItem12, layoutControlGroup15 });
            layoutControlGroup14.Location = new System.Drawing.Point(0, 117);
            layoutControlGroup14.Name = "layoutControlGroup14";
            layoutControlGroup14.Size = new System.Drawing.Size(518, 365);
            resources.ApplyResources(layoutControlGroup14, "layoutControlGroup14");
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = editorWrapperControlBlz;
            layoutControlItem11.Location = new System.Drawing.Point(0, 26);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(494, 201);
            resources.ApplyResources(layoutControlItem11, "layoutControlItem11");
            layoutControlItem11.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = textEditKontoNummer;
            layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Size = new System.Drawing.Size(450, 26);
            resources.ApplyResources(layoutControlItem14, "layoutControlItem14");
            layoutControlItem14.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = buttonIban;
            layoutControlItem12.Location = new System.Drawing.Point(450, 0);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new System.Drawing.Size(44, 26);
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlGroup15
            // 
            layoutControlGroup15.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem13, layoutControlItem24 });
            layoutControlGroup15.Location = new System.Drawing.Point(0, 227);
            layoutControlGroup15.Name = "layoutControlGroup15";
            layoutControlGroup15.Size = new System.Drawing.Size(494, 93);
            resources.ApplyResources(layoutControlGroup15, "layoutControlGroup15");
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = SepaSignature;
            layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new System.Drawing.Size(470, 24);
            resources.ApplyResources(layoutControlItem13, "layoutControlItem13");
            layoutControlItem13.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = B2B;
            layoutControlItem24.Location = new System.Drawing.Point(0, 24);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Size = new System.Drawing.Size(470, 24);
            resources.ApplyResources(layoutControlItem24, "layoutControlItem24");
            layoutControlItem24.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup9
            // 
            layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem21 });
            layoutControlGroup9.Location = new System.Drawing.Point(518, 223);
            layoutControlGroup9.Name = "layoutControlGroup9";
            layoutControlGroup9.Size = new System.Drawing.Size(462, 110);
            resources.ApplyResources(layoutControlGroup9, "layoutControlGroup9");
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = editorWrapperControlStundensatz;
            layoutControlItem21.Location = new System.Drawing.Point(0, 0);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Size = new System.Drawing.Size(438, 65);
            resources.ApplyResources(layoutControlItem21, "layoutControlItem21");
            layoutControlItem21.TextSize = new System.Drawing.Size(78, 13);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(0, 791);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(980, 31);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(518, 333);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(462, 458);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // gbCheckBox1
            // 
            gbCheckBox1.AutoSizeInLayoutControl = true;
            gbCheckBox1.Checked = false;
            resources.ApplyResources(gbCheckBox1, "gbCheckBox1");
            gbCheckBox1.Name = "gbCheckBox1";
            gbCheckBox1.Properties.Appearance.Options.UseTextOptions = true;
            gbCheckBox1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            gbCheckBox1.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gbCheckBox1.Properties.Caption = resources.GetString("gbCheckBox1.Properties.Caption");
            gbCheckBox1.Properties.ValueGrayed = false;
            gbCheckBox1.StyleController = layoutControl1;
            gbCheckBox1.ThreeState = false;
            gbCheckBox1.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(groupInfo);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // panel2
            // 
            panel2.Controls.Add(panelControl3);
            panel2.Controls.Add(panelContainer2);
            panel2.Controls.Add(panelContainer1);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // panelControl3
            // 
            resources.ApplyResources(panelControl3, "panelControl3");
            panelControl3.Controls.Add(layoutControl4);
            panelControl3.Name = "panelControl3";
            // 
            // layoutControl4
            // 
            layoutControl4.AllowCustomization = false;
            layoutControl4.Controls.Add(simpleButtonAnonymisieren);
            layoutControl4.Controls.Add(textEditZusatz);
            layoutControl4.Controls.Add(editorWrapperControlBundesland);
            layoutControl4.Controls.Add(editorWrapperControlLand);
            layoutControl4.Controls.Add(editorWrapperControlPAnrede2);
            layoutControl4.Controls.Add(editorWrapperControlPAnrede);
            layoutControl4.Controls.Add(editorWrapperControlTitel2);
            layoutControl4.Controls.Add(editorWrapperControlTitel);
            layoutControl4.Controls.Add(editorWrapperControlVorlage);
            layoutControl4.Controls.Add(editorWrapperControlFunktion);
            layoutControl4.Controls.Add(memoEditBriefanrede);
            layoutControl4.Controls.Add(textEditPostfachOrt);
            layoutControl4.Controls.Add(textEditPostfachPlz);
            layoutControl4.Controls.Add(textEditPostfach);
            layoutControl4.Controls.Add(textEditOrt);
            layoutControl4.Controls.Add(textEditPlz);
            layoutControl4.Controls.Add(textEditHausnr);
            layoutControl4.Controls.Add(textEditStraße);
            layoutControl4.Controls.Add(buttonEditNachname2);
            layoutControl4.Controls.Add(textEditVorname2);
            layoutControl4.Controls.Add(buttonEditNachname);
            layoutControl4.Controls.Add(textEditVorname);
            layoutControl4.Controls.Add(textEditAbteilung);
            layoutControl4.Controls.Add(memoEditFirma);
            layoutControl4.Controls.Add(textEditAnrede);
            layoutControl4.Controls.Add(textEditKurzname);
            layoutControl4.Controls.Add(buttonTelefonbuchSuche);
            layoutControl4.Controls.Add(checkButtonPostfach);
            layoutControl4.Controls.Add(checkButtonLand);
            layoutControl4.Controls.Add(checkButtonFunktion);
            layoutControl4.Controls.Add(checkButtonAbteilung);
            layoutControl4.Controls.Add(checkButtonPerson2);
            layoutControl4.Controls.Add(checkButtonFirma);
            layoutControl4.Controls.Add(checkButtonAnrede);
            layoutControl4.Controls.Add(btnPLZCheck);
            layoutControl4.Controls.Add(btnPostfachPLZ);
            layoutControl4.Controls.Add(googleDropDownButton1);
            resources.ApplyResources(layoutControl4, "layoutControl4");
            layoutControl4.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem44 });
            layoutControl4.Name = "layoutControl4";
            layoutControl4.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1659, 131, 580, 1104);
            layoutControl4.OptionsFocus.EnableAutoTabOrder = false;
            layoutControl4.OptionsSerialization.DiscardOldItems = true;
            layoutControl4.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            layoutControl4.OptionsSerialization.RestoreLayoutItemText = false;
            layoutControl4.Root = layoutControlGroup4;
            // 
            // simpleButtonAnonymisieren
            // 
            simpleButtonAnonymisieren.AutoWidthInLayoutControl = true;
            resources.ApplyResources(simpleButtonAnonymisieren, "simpleButtonAnonymisieren");
            simpleButtonAnonymisieren.Name = "simpleButtonAnonymisieren";
            simpleButtonAnonymisieren.StyleController = layoutControl4;
            // 
            // textEditZusatz
            // 
            resources.ApplyResources(textEditZusatz, "textEditZusatz");
            textEditZusatz.Name = "textEditZusatz";
            textEditZusatz.StyleController = layoutControl4;
            // 
            // editorWrapperControlBundesland
            // 
            editorWrapperControlBundesland.IsExecutable = false;
            resources.ApplyResources(editorWrapperControlBundesland, "editorWrapperControlBundesland");
            editorWrapperControlBundesland.Name = "editorWrapperControlBundesland";
            editorWrapperControlBundesland.TabellenName = "GBBundesland";
            // 
            // editorWrapperControlLand
            // 
            resources.ApplyResources(editorWrapperControlLand, "editorWrapperControlLand");
            editorWrapperControlLand.Name = "editorWrapperControlLand";
            editorWrapperControlLand.TabellenName = "GBLand";
            // 
            // editorWrapperControlPAnrede2
            // 
            editorWrapperControlPAnrede2.IsExecutable = false;
            resources.ApplyResources(editorWrapperControlPAnrede2, "editorWrapperControlPAnrede2");
            editorWrapperControlPAnrede2.Name = "editorWrapperControlPAnrede2";
            editorWrapperControlPAnrede2.TabellenName = "PAnrede";
            // 
            // editorWrapperControlPAnrede
            // 
            editorWrapperControlPAnrede.IsExecutable = false;
            resources.ApplyResources(editorWrapperControlPAnrede, "editorWrapperControlPAnrede");
            editorWrapperControlPAnrede.Name = "editorWrapperControlPAnrede";
            editorWrapperControlPAnrede.TabellenName = "PAnrede";
            // 
            // editorWrapperControlTitel2
            // 
            resources.ApplyResources(editorWrapperControlTitel2, "editorWrapperControlTitel2");
            editorWrapperControlTitel2.Name = "editorWrapperControlTitel2";
            editorWrapperControlTitel2.TabellenName = "GBTitel";
            // 
            // editorWrapperControlTitel
            // 
            resources.ApplyResources(editorWrapperControlTitel, "editorWrapperControlTitel");
            editorWrapperControlTitel.Name = "editorWrapperControlTitel";
            editorWrapperControlTitel.TabellenName = "GBTitel";
            // 
            // editorWrapperControlVorlage
            // 
            editorWrapperControlVorlage.IsExecutable = false;
            resources.ApplyResources(editorWrapperControlVorlage, "editorWrapperControlVorlage");
            editorWrapperControlVorlage.Name = "editorWrapperControlVorlage";
            editorWrapperControlVorlage.TabellenName = "GBAdresskonfiguration";
            // 
            // editorWrapperControlFunktion
            // 
            resources.ApplyResources(editorWrapperControlFunktion, "editorWrapperControlFunktion");
            editorWrapperControlFunktion.Name = "editorWrapperControlFunktion";
            editorWrapperControlFunktion.TabellenName = "GBFunktion";
            // 
            // memoEditBriefanrede
            // 
            resources.ApplyResources(memoEditBriefanrede, "memoEditBriefanrede");
            memoEditBriefanrede.Name = "memoEditBriefanrede";
            memoEditBriefanrede.StyleController = layoutControl4;
            // 
            // textEditPostfachOrt
            // 
            resources.ApplyResources(textEditPostfachOrt, "textEditPostfachOrt");
            textEditPostfachOrt.Name = "textEditPostfachOrt";
            textEditPostfachOrt.StyleController = layoutControl4;
            // 
            // textEditPostfachPlz
            // 
            resources.ApplyResources(textEditPostfachPlz, "textEditPostfachPlz");
            textEditPostfachPlz.Name = "textEditPostfachPlz";
            textEditPostfachPlz.StyleController = layoutControl4;
            // 
            // textEditPostfach
            // 
            resources.ApplyResources(textEditPostfach, "textEditPostfach");
            textEditPostfach.Name = "textEditPostfach";
            textEditPostfach.StyleController = layoutControl4;
            // 
            // textEditOrt
            // 
            resources.ApplyResources(textEditOrt, "textEditOrt");
            textEditOrt.Name = "textEditOrt";
            textEditOrt.StyleController = layoutControl4;
            // 
            // textEditPlz
            // 
            resources.ApplyResources(textEditPlz, "textEditPlz");
            textEditPlz.Name = "textEditPlz";
            textEditPlz.StyleController = layoutControl4;
            // 
            // textEditHausnr
            // 
            resources.ApplyResources(textEditHausnr, "textEditHausnr");
            textEditHausnr.Name = "textEditHausnr";
            textEditHausnr.StyleController = layoutControl4;
            // 
            // textEditStraße
            // 
            resources.ApplyResources(textEditStraße, "textEditStraße");
            textEditStraße.Name = "textEditStraße";
            textEditStraße.StyleController = layoutControl4;
            // 
            // buttonEditNachname2
            // 
            resources.ApplyResources(buttonEditNachname2, "buttonEditNachname2");
            buttonEditNachname2.Name = "buttonEditNachname2";
            buttonEditNachname2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            buttonEditNachname2.StyleController = layoutControl4;
            // 
            // textEditVorname2
            // 
            resources.ApplyResources(textEditVorname2, "textEditVorname2");
            textEditVorname2.Name = "textEditVorname2";
            textEditVorname2.StyleController = layoutControl4;
            // 
            // buttonEditNachname
            // 
            resources.ApplyResources(buttonEditNachname, "buttonEditNachname");
            buttonEditNachname.Name = "buttonEditNachname";
            buttonEditNachname.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            buttonEditNachname.StyleController = layoutControl4;
            // 
            // textEditVorname
            // 
            resources.ApplyResources(textEditVorname, "textEditVorname");
            textEditVorname.Name = "textEditVorname";
            textEditVorname.StyleController = layoutControl4;
            // 
            // textEditAbteilung
            // 
            resources.ApplyResources(textEditAbteilung, "textEditAbteilung");
            textEditAbteilung.Name = "textEditAbteilung";
            textEditAbteilung.StyleController = layoutControl4;
            // 
            // memoEditFirma
            // 
            resources.ApplyResources(memoEditFirma, "memoEditFirma");
            memoEditFirma.Name = "memoEditFirma";
            memoEditFirma.StyleController = layoutControl4;
            // 
            // textEditAnrede
            // 
            resources.ApplyResources(textEditAnrede, "textEditAnrede");
            textEditAnrede.Name = "textEditAnrede";
            textEditAnrede.StyleController = layoutControl4;
            // 
            // textEditKurzname
            // 
            resources.ApplyResources(textEditKurzname, "textEditKurzname");
            textEditKurzname.Name = "textEditKurzname";
            textEditKurzname.StyleController = layoutControl4;
            // 
            // buttonTelefonbuchSuche
            // 
            buttonTelefonbuchSuche.AutoWidthInLayoutControl = true;
            resources.ApplyResources(buttonTelefonbuchSuche, "buttonTelefonbuchSuche");
            buttonTelefonbuchSuche.Name = "buttonTelefonbuchSuche";
            buttonTelefonbuchSuche.StyleController = layoutControl4;
            buttonTelefonbuchSuche.Click += new System.EventHandler(buttonTelefonbuchSuche_Click);
            // 
            // checkButtonPostfach
            // 
            resources.ApplyResources(checkButtonPostfach, "checkButtonPostfach");
            checkButtonPostfach.Name = "checkButtonPostfach";
            checkButtonPostfach.StyleController = layoutControl4;
            checkButtonPostfach.TabStop = false;
            // 
            // checkButtonLand
            // 
            resources.ApplyResources(checkButtonLand, "checkButtonLand");
            checkButtonLand.Name = "checkButtonLand";
            checkButtonLand.StyleController = layoutControl4;
            checkButtonLand.TabStop = false;
            // 
            // checkButtonFunktion
            // 
            resources.ApplyResources(checkButtonFunktion, "checkButtonFunktion");
            checkButtonFunktion.Name = "checkButtonFunktion";
            checkButtonFunktion.StyleController = layoutControl4;
            checkButtonFunktion.TabStop = false;
            // 
            // checkButtonAbteilung
            // 
            resources.ApplyResources(checkButtonAbteilung, "checkButtonAbteilung");
            checkButtonAbteilung.Name = "checkButtonAbteilung";
            checkButtonAbteilung.StyleController = layoutControl4;
            checkButtonAbteilung.TabStop = false;
            // 
            // checkButtonPerson2
            // 
            resources.ApplyResources(checkButtonPerson2, "checkButtonPerson2");
            checkButtonPerson2.Name = "checkButtonPerson2";
            checkButtonPerson2.StyleController = layoutControl4;
            checkButtonPerson2.TabStop = false;
            // 
            // checkButtonFirma
            // 
            resources.ApplyResources(checkButtonFirma, "checkButtonFirma");
            checkButtonFirma.Name = "checkButtonFirma";
            checkButtonFirma.StyleController = layoutControl4;
            checkButtonFirma.TabStop = false;
            // 
            // checkButtonAnrede
            // 
            resources.ApplyResources(checkButtonAnrede, "checkButtonAnrede");
            checkButtonAnrede.Name = "checkButtonAnrede";
            checkButtonAnrede.StyleController = layoutControl4;
            checkButtonAnrede.TabStop = false;
            // 
            // btnPLZCheck
            // 
            btnPLZCheck.AutomatikAktiv = false;
            btnPLZCheck.AutoWidthInLayoutControl = true;
            btnPLZCheck.Controller = null;
            btnPLZCheck.ImageOptions.ImageIndex = (int)resources.GetObject("btnPLZCheck.ImageOptions.ImageIndex");
            resources.ApplyResources(btnPLZCheck, "btnPLZCheck");
            btnPLZCheck.Name = "btnPLZCheck";
            btnPLZCheck.Settings = 3;
            btnPLZCheck.StyleController = layoutControl4;
            btnPLZCheck.TabStop = false;
            btnPLZCheck.Click += new System.EventHandler(btnPLZCheck_Click);
            // 
            // btnPostfachPLZ
            // 
            btnPostfachPLZ.AutomatikAktiv = false;
            btnPostfachPLZ.AutoWidthInLayoutControl = true;
            btnPostfachPLZ.Controller = null;
            btnPostfachPLZ.ImageOptions.ImageIndex = (int)resources.GetObject("btnPostfachPLZ.ImageOptions.ImageIndex");
            resources.ApplyResources(btnPostfachPLZ, "btnPostfachPLZ");
            btnPostfachPLZ.Name = "btnPostfachPLZ";
            btnPostfachPLZ.Settings = 3;
            btnPostfachPLZ.StyleController = layoutControl4;
            btnPostfachPLZ.TabStop = false;
            btnPostfachPLZ.Click += new System.EventHandler(btnPostfachPLZ_Click);
            // 
            // googleDropDownButton1
            // 
            googleDropDownButton1.AutoWidthInLayoutControl = true;
            googleDropDownButton1.Controller = null;
            googleDropDownButton1.ImageOptions.ImageIndex = (int)resources.GetObject("googleDropDownButton1.ImageOptions.ImageIndex");
            resources.ApplyResources(googleDropDownButton1, "googleDropDownButton1");
            googleDropDownButton1.Name = "googleDropDownButton1";
            googleDropDownButton1.Settings = 0;
            googleDropDownButton1.StyleController = layoutControl4;
            googleDropDownButton1.TabStop = false;
            googleDropDownButton1.Visualisieren += new System.EventHandler(dropDownButton1_Visualisieren);
            googleDropDownButton1.CalcRoute += new System.EventHandler(dropDownButton1_CalcRoute);
            // 
            // layoutControlItem44
            // 
            resources.ApplyResources(layoutControlItem44, "layoutControlItem44");
            layoutControlItem44.Location = new System.Drawing.Point(0, 24);
            layoutControlItem44.Name = "layoutControlItem44";
            layoutControlItem44.Size = new System.Drawing.Size(382, 24);
            layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem44.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(layoutControlGroup4, "layoutControlGroup4");
            layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup4.GroupBordersVisible = false;
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroupPerson2, layoutControlGroupOrt, layoutControlGroupLand, layoutControlGroupPostfach, layoutControlGroupPerson, layoutControlGroup6, emptySpaceItem7, layoutControlItem40, layoutControlItemKurzname, layoutControlItemAnrede, layoutControlItemFirma, layoutControlItemAbteilung, layoutControlGroupStraße, layoutControlItemBriefanrede, emptySpaceItem9, layoutControlItemFunktion, layoutControlItemKonfiguration, layoutControlItemZusatz, layoutControlItem49, emptySpaceItem8 });
            layoutControlGroup4.Name = "Root";
            layoutControlGroup4.Size = new System.Drawing.Size(820, 623);
            layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlGroupPerson2
            // 
            resources.ApplyResources(layoutControlGroupPerson2, "layoutControlGroupPerson2");
            layoutControlGroupPerson2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem33, layoutControlItem32, layoutControlItem31, layoutControlItem30 });
            layoutControlGroupPerson2.Location = new System.Drawing.Point(75, 258);
            layoutControlGroupPerson2.Name = "layoutControlGroupPerson2";
            layoutControlGroupPerson2.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 9, 9, 15);
            layoutControlGroupPerson2.Size = new System.Drawing.Size(725, 69);
            layoutControlGroupPerson2.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlGroupPerson2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem33
            // 
            layoutControlItem33.Control = buttonEditNachname2;
            resources.ApplyResources(layoutControlItem33, "layoutControlItem33");
            layoutControlItem33.Location = new System.Drawing.Point(453, 0);
            layoutControlItem33.Name = "layoutControlItem33";
            layoutControlItem33.Size = new System.Drawing.Size(226, 40);
            layoutControlItem33.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem33.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem32
            // 
            layoutControlItem32.Control = textEditVorname2;
            resources.ApplyResources(layoutControlItem32, "layoutControlItem32");
            layoutControlItem32.Location = new System.Drawing.Point(228, 0);
            layoutControlItem32.Name = "layoutControlItem32";
            layoutControlItem32.Size = new System.Drawing.Size(225, 40);
            layoutControlItem32.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem32.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem31
            // 
            layoutControlItem31.Control = editorWrapperControlTitel2;
            resources.ApplyResources(layoutControlItem31, "layoutControlItem31");
            layoutControlItem31.Location = new System.Drawing.Point(94, 0);
            layoutControlItem31.Name = "layoutControlItem31";
            layoutControlItem31.Size = new System.Drawing.Size(134, 40);
            layoutControlItem31.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem31.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem30
            // 
            layoutControlItem30.Control = editorWrapperControlPAnrede2;
            resources.ApplyResources(layoutControlItem30, "layoutControlItem30");
            layoutControlItem30.Location = new System.Drawing.Point(0, 0);
            layoutControlItem30.Name = "layoutControlItem30";
            layoutControlItem30.Size = new System.Drawing.Size(94, 40);
            layoutControlItem30.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem30.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlGroupOrt
            // 
            resources.ApplyResources(layoutControlGroupOrt, "layoutControlGroupOrt");
            layoutControlGroupOrt.GroupBordersVisible = false;
            layoutControlGroupOrt.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem38, layoutControlItem41, layoutControlItem45 });
            layoutControlGroupOrt.Location = new System.Drawing.Point(0, 463);
            layoutControlGroupOrt.Name = "layoutControlGroupOrt";
            layoutControlGroupOrt.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 20);
            layoutControlGroupOrt.Size = new System.Drawing.Size(800, 24);
            // 
            // layoutControlItem38
            // 
            layoutControlItem38.BestFitWeight = 0;
            layoutControlItem38.Control = textEditPlz;
            resources.ApplyResources(layoutControlItem38, "layoutControlItem38");
            layoutControlItem38.Location = new System.Drawing.Point(0, 0);
            layoutControlItem38.Name = "layoutControlItem38";
            layoutControlItem38.Size = new System.Drawing.Size(165, 24);
            layoutControlItem38.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem41
            // 
            layoutControlItem41.Control = textEditOrt;
            resources.ApplyResources(layoutControlItem41, "layoutControlItem41");
            layoutControlItem41.Location = new System.Drawing.Point(165, 0);
            layoutControlItem41.Name = "layoutControlItem41";
            layoutControlItem41.Size = new System.Drawing.Size(605, 24);
            layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem45
            // 
            layoutControlItem45.Control = btnPLZCheck;
            resources.ApplyResources(layoutControlItem45, "layoutControlItem45");
            layoutControlItem45.Location = new System.Drawing.Point(770, 0);
            layoutControlItem45.Name = "layoutControlItem45";
            layoutControlItem45.Size = new System.Drawing.Size(30, 24);
            layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem45.TextVisible = false;
            // 
            // layoutControlGroupLand
            // 
            resources.ApplyResources(layoutControlGroupLand, "layoutControlGroupLand");
            layoutControlGroupLand.GroupBordersVisible = false;
            layoutControlGroupLand.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem35, layoutControlItemBundesland });
            layoutControlGroupLand.Location = new System.Drawing.Point(0, 487);
            layoutControlGroupLand.Name = "layoutControlGroupLand";
            layoutControlGroupLand.Size = new System.Drawing.Size(800, 20);
            layoutControlGroupLand.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem35
            // 
            layoutControlItem35.Control = editorWrapperControlLand;
            resources.ApplyResources(layoutControlItem35, "layoutControlItem35");
            layoutControlItem35.Location = new System.Drawing.Point(0, 0);
            layoutControlItem35.Name = "layoutControlItem35";
            layoutControlItem35.Size = new System.Drawing.Size(481, 20);
            layoutControlItem35.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemBundesland
            // 
            layoutControlItemBundesland.Control = editorWrapperControlBundesland;
            resources.ApplyResources(layoutControlItemBundesland, "layoutControlItemBundesland");
            layoutControlItemBundesland.Location = new System.Drawing.Point(481, 0);
            layoutControlItemBundesland.Name = "layoutControlItemBundesland";
            layoutControlItemBundesland.Size = new System.Drawing.Size(319, 20);
            layoutControlItemBundesland.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItemBundesland.TextVisible = false;
            // 
            // layoutControlGroupPostfach
            // 
            resources.ApplyResources(layoutControlGroupPostfach, "layoutControlGroupPostfach");
            layoutControlGroupPostfach.ExpandButtonVisible = true;
            layoutControlGroupPostfach.ExpandOnDoubleClick = true;
            layoutControlGroupPostfach.GroupBordersVisible = false;
            layoutControlGroupPostfach.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem51, layoutControlItem43, layoutControlItem46, layoutControlItem48 });
            layoutControlGroupPostfach.Location = new System.Drawing.Point(0, 507);
            layoutControlGroupPostfach.Name = "layoutControlGroupPostfach";
            layoutControlGroupPostfach.Size = new System.Drawing.Size(800, 24);
            layoutControlGroupPostfach.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem51
            // 
            layoutControlItem51.Control = btnPostfachPLZ;
            resources.ApplyResources(layoutControlItem51, "layoutControlItem51");
            layoutControlItem51.Location = new System.Drawing.Point(770, 0);
            layoutControlItem51.Name = "layoutControlItem51";
            layoutControlItem51.Size = new System.Drawing.Size(30, 24);
            layoutControlItem51.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem51.TextVisible = false;
            // 
            // layoutControlItem43
            // 
            layoutControlItem43.Control = textEditPostfach;
            resources.ApplyResources(layoutControlItem43, "layoutControlItem43");
            layoutControlItem43.Location = new System.Drawing.Point(0, 0);
            layoutControlItem43.Name = "layoutControlItem43";
            layoutControlItem43.Size = new System.Drawing.Size(165, 24);
            layoutControlItem43.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem46
            // 
            layoutControlItem46.Control = textEditPostfachPlz;
            resources.ApplyResources(layoutControlItem46, "layoutControlItem46");
            layoutControlItem46.Location = new System.Drawing.Point(165, 0);
            layoutControlItem46.Name = "layoutControlItem46";
            layoutControlItem46.Size = new System.Drawing.Size(64, 24);
            layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem46.TextVisible = false;
            // 
            // layoutControlItem48
            // 
            layoutControlItem48.Control = textEditPostfachOrt;
            resources.ApplyResources(layoutControlItem48, "layoutControlItem48");
            layoutControlItem48.Location = new System.Drawing.Point(229, 0);
            layoutControlItem48.Name = "layoutControlItem48";
            layoutControlItem48.Size = new System.Drawing.Size(541, 24);
            layoutControlItem48.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem48.TextVisible = false;
            // 
            // layoutControlGroupPerson
            // 
            resources.ApplyResources(layoutControlGroupPerson, "layoutControlGroupPerson");
            layoutControlGroupPerson.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem29, layoutControlItemTitel, layoutControlItem36 });
            layoutControlGroupPerson.Location = new System.Drawing.Point(75, 195);
            layoutControlGroupPerson.Name = "layoutControlGroupPerson";
            layoutControlGroupPerson.Size = new System.Drawing.Size(725, 63);
            layoutControlGroupPerson.TextLocation = DevExpress.Utils.Locations.Left;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = textEditVorname;
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new System.Drawing.Point(228, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(225, 40);
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem1.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem29
            // 
            layoutControlItem29.Control = buttonEditNachname;
            resources.ApplyResources(layoutControlItem29, "layoutControlItem29");
            layoutControlItem29.Location = new System.Drawing.Point(453, 0);
            layoutControlItem29.Name = "layoutControlItem29";
            layoutControlItem29.Size = new System.Drawing.Size(226, 40);
            layoutControlItem29.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem29.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemTitel
            // 
            layoutControlItemTitel.Control = editorWrapperControlTitel;
            resources.ApplyResources(layoutControlItemTitel, "layoutControlItemTitel");
            layoutControlItemTitel.Location = new System.Drawing.Point(94, 0);
            layoutControlItemTitel.Name = "layoutControlItemTitel";
            layoutControlItemTitel.Size = new System.Drawing.Size(134, 40);
            layoutControlItemTitel.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItemTitel.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem36
            // 
            layoutControlItem36.Control = editorWrapperControlPAnrede;
            resources.ApplyResources(layoutControlItem36, "layoutControlItem36");
            layoutControlItem36.Location = new System.Drawing.Point(0, 0);
            layoutControlItem36.Name = "layoutControlItem36";
            layoutControlItem36.Size = new System.Drawing.Size(94, 40);
            layoutControlItem36.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem36.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlGroup6
            // 
            resources.ApplyResources(layoutControlGroup6, "layoutControlGroup6");
            layoutControlGroup6.GroupBordersVisible = false;
            layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemAnredeCheck, layoutControlItem25, layoutControlItem26, layoutControlItem27, layoutControlItem28, layoutControlItem34, layoutControlItem39 });
            layoutControlGroup6.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup6.Name = "layoutControlGroup6";
            layoutControlGroup6.Size = new System.Drawing.Size(800, 26);
            // 
            // layoutControlItemAnredeCheck
            // 
            layoutControlItemAnredeCheck.Control = checkButtonAnrede;
            resources.ApplyResources(layoutControlItemAnredeCheck, "layoutControlItemAnredeCheck");
            layoutControlItemAnredeCheck.Location = new System.Drawing.Point(0, 0);
            layoutControlItemAnredeCheck.Name = "layoutControlItemAnredeCheck";
            layoutControlItemAnredeCheck.Size = new System.Drawing.Size(108, 26);
            layoutControlItemAnredeCheck.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItemAnredeCheck.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = checkButtonFirma;
            resources.ApplyResources(layoutControlItem25, "layoutControlItem25");
            layoutControlItem25.Location = new System.Drawing.Point(108, 0);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Size = new System.Drawing.Size(90, 26);
            layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = checkButtonPerson2;
            resources.ApplyResources(layoutControlItem26, "layoutControlItem26");
            layoutControlItem26.Location = new System.Drawing.Point(198, 0);
            layoutControlItem26.Name = "layoutControlItem26";
            layoutControlItem26.Size = new System.Drawing.Size(111, 26);
            layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            layoutControlItem27.Control = checkButtonAbteilung;
            resources.ApplyResources(layoutControlItem27, "layoutControlItem27");
            layoutControlItem27.Location = new System.Drawing.Point(309, 0);
            layoutControlItem27.Name = "layoutControlItem27";
            layoutControlItem27.Size = new System.Drawing.Size(179, 26);
            layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = checkButtonFunktion;
            resources.ApplyResources(layoutControlItem28, "layoutControlItem28");
            layoutControlItem28.Location = new System.Drawing.Point(488, 0);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Size = new System.Drawing.Size(114, 26);
            layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            layoutControlItem34.Control = checkButtonLand;
            resources.ApplyResources(layoutControlItem34, "layoutControlItem34");
            layoutControlItem34.Location = new System.Drawing.Point(602, 0);
            layoutControlItem34.Name = "layoutControlItem34";
            layoutControlItem34.Size = new System.Drawing.Size(83, 26);
            layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            layoutControlItem39.Control = checkButtonPostfach;
            resources.ApplyResources(layoutControlItem39, "layoutControlItem39");
            layoutControlItem39.Location = new System.Drawing.Point(685, 0);
            layoutControlItem39.Name = "layoutControlItem39";
            layoutControlItem39.Size = new System.Drawing.Size(115, 26);
            layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem39.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem7, "emptySpaceItem7");
            emptySpaceItem7.Location = new System.Drawing.Point(0, 195);
            emptySpaceItem7.MaxSize = new System.Drawing.Size(75, 0);
            emptySpaceItem7.MinSize = new System.Drawing.Size(75, 24);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new System.Drawing.Size(75, 132);
            emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem40
            // 
            layoutControlItem40.Control = buttonTelefonbuchSuche;
            resources.ApplyResources(layoutControlItem40, "layoutControlItem40");
            layoutControlItem40.Location = new System.Drawing.Point(786, 26);
            layoutControlItem40.Name = "layoutControlItem40";
            layoutControlItem40.Size = new System.Drawing.Size(14, 65);
            layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem40.TextVisible = false;
            // 
            // layoutControlItemKurzname
            // 
            layoutControlItemKurzname.Control = textEditKurzname;
            resources.ApplyResources(layoutControlItemKurzname, "layoutControlItemKurzname");
            layoutControlItemKurzname.Location = new System.Drawing.Point(0, 43);
            layoutControlItemKurzname.Name = "layoutControlItemKurzname";
            layoutControlItemKurzname.Size = new System.Drawing.Size(236, 24);
            layoutControlItemKurzname.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemAnrede
            // 
            layoutControlItemAnrede.Control = textEditAnrede;
            resources.ApplyResources(layoutControlItemAnrede, "layoutControlItemAnrede");
            layoutControlItemAnrede.Location = new System.Drawing.Point(0, 67);
            layoutControlItemAnrede.Name = "layoutControlItemAnrede";
            layoutControlItemAnrede.Size = new System.Drawing.Size(236, 24);
            layoutControlItemAnrede.TextSize = new System.Drawing.Size(89, 13);
            layoutControlItemAnrede.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemFirma
            // 
            layoutControlItemFirma.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItemFirma.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            layoutControlItemFirma.Control = memoEditFirma;
            resources.ApplyResources(layoutControlItemFirma, "layoutControlItemFirma");
            layoutControlItemFirma.Location = new System.Drawing.Point(0, 91);
            layoutControlItemFirma.MaxSize = new System.Drawing.Size(0, 80);
            layoutControlItemFirma.MinSize = new System.Drawing.Size(115, 80);
            layoutControlItemFirma.Name = "layoutControlItemFirma";
            layoutControlItemFirma.Size = new System.Drawing.Size(800, 80);
            layoutControlItemFirma.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItemFirma.TextSize = new System.Drawing.Size(89, 13);
            layoutControlItemFirma.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemAbteilung
            // 
            layoutControlItemAbteilung.Control = textEditAbteilung;
            resources.ApplyResources(layoutControlItemAbteilung, "layoutControlItemAbteilung");
            layoutControlItemAbteilung.Location = new System.Drawing.Point(0, 171);
            layoutControlItemAbteilung.Name = "layoutControlItemAbteilung";
            layoutControlItemAbteilung.Size = new System.Drawing.Size(800, 24);
            layoutControlItemAbteilung.TextSize = new System.Drawing.Size(89, 13);
            layoutControlItemAbteilung.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlGroupStraße
            // 
            resources.ApplyResources(layoutControlGroupStraße, "layoutControlGroupStraße");
            layoutControlGroupStraße.GroupBordersVisible = false;
            layoutControlGroupStraße.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem37, layoutControlItemHausnr, layoutControlItem42 });
            layoutControlGroupStraße.Location = new System.Drawing.Point(0, 439);
            layoutControlGroupStraße.Name = "layoutControlGroupStraße";
            layoutControlGroupStraße.Size = new System.Drawing.Size(800, 24);
            // 
            // layoutControlItem37
            // 
            layoutControlItem37.Control = textEditStraße;
            resources.ApplyResources(layoutControlItem37, "layoutControlItem37");
            layoutControlItem37.Location = new System.Drawing.Point(0, 0);
            layoutControlItem37.Name = "layoutControlItem37";
            layoutControlItem37.Size = new System.Drawing.Size(714, 24);
            layoutControlItem37.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemHausnr
            // 
            layoutControlItemHausnr.Control = textEditHausnr;
            resources.ApplyResources(layoutControlItemHausnr, "layoutControlItemHausnr");
            layoutControlItemHausnr.Location = new System.Drawing.Point(714, 0);
            layoutControlItemHausnr.Name = "layoutControlItemHausnr";
            layoutControlItemHausnr.Size = new System.Drawing.Size(56, 24);
            layoutControlItemHausnr.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItemHausnr.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            layoutControlItem42.Control = googleDropDownButton1;
            resources.ApplyResources(layoutControlItem42, "layoutControlItem42");
            layoutControlItem42.Location = new System.Drawing.Point(770, 0);
            layoutControlItem42.Name = "layoutControlItem42";
            layoutControlItem42.Size = new System.Drawing.Size(30, 24);
            layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem42.TextVisible = false;
            // 
            // layoutControlItemBriefanrede
            // 
            layoutControlItemBriefanrede.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItemBriefanrede.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            layoutControlItemBriefanrede.Control = memoEditBriefanrede;
            resources.ApplyResources(layoutControlItemBriefanrede, "layoutControlItemBriefanrede");
            layoutControlItemBriefanrede.Location = new System.Drawing.Point(0, 531);
            layoutControlItemBriefanrede.Name = "layoutControlItemBriefanrede";
            layoutControlItemBriefanrede.Size = new System.Drawing.Size(800, 60);
            layoutControlItemBriefanrede.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            layoutControlItemBriefanrede.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItemBriefanrede.TextSize = new System.Drawing.Size(89, 13);
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem9, "emptySpaceItem9");
            emptySpaceItem9.Location = new System.Drawing.Point(0, 591);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new System.Drawing.Size(800, 12);
            emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemFunktion
            // 
            layoutControlItemFunktion.Control = editorWrapperControlFunktion;
            resources.ApplyResources(layoutControlItemFunktion, "layoutControlItemFunktion");
            layoutControlItemFunktion.Location = new System.Drawing.Point(0, 351);
            layoutControlItemFunktion.Name = "layoutControlItemFunktion";
            layoutControlItemFunktion.Size = new System.Drawing.Size(800, 88);
            layoutControlItemFunktion.TextSize = new System.Drawing.Size(89, 13);
            layoutControlItemFunktion.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemKonfiguration
            // 
            layoutControlItemKonfiguration.Control = editorWrapperControlVorlage;
            resources.ApplyResources(layoutControlItemKonfiguration, "layoutControlItemKonfiguration");
            layoutControlItemKonfiguration.Location = new System.Drawing.Point(0, 26);
            layoutControlItemKonfiguration.Name = "layoutControlItemKonfiguration";
            layoutControlItemKonfiguration.Size = new System.Drawing.Size(772, 17);
            layoutControlItemKonfiguration.TextSize = new System.Drawing.Size(89, 13);
            layoutControlItemKonfiguration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemZusatz
            // 
            layoutControlItemZusatz.Control = textEditZusatz;
            resources.ApplyResources(layoutControlItemZusatz, "layoutControlItemZusatz");
            layoutControlItemZusatz.Location = new System.Drawing.Point(0, 327);
            layoutControlItemZusatz.Name = "layoutControlItemZusatz";
            layoutControlItemZusatz.Size = new System.Drawing.Size(800, 24);
            layoutControlItemZusatz.TextSize = new System.Drawing.Size(89, 13);
            layoutControlItemZusatz.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem49
            // 
            layoutControlItem49.Control = simpleButtonAnonymisieren;
            layoutControlItem49.Location = new System.Drawing.Point(772, 26);
            layoutControlItem49.Name = "layoutControlItem49";
            layoutControlItem49.Size = new System.Drawing.Size(14, 65);
            layoutControlItem49.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem49.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem8, "emptySpaceItem8");
            emptySpaceItem8.Location = new System.Drawing.Point(236, 43);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new System.Drawing.Size(536, 48);
            emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // panelContainer2
            // 
            panelContainer2.ActiveChild = dockPanelKontaktdaten;
            panelContainer2.Controls.Add(dockPanelKontaktdaten);
            panelContainer2.Controls.Add(dockPanel1);
            panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            panelContainer2.ID = new System.Guid("ce94b82c-7a86-43df-883e-fcc7a82d1b7b");
            resources.ApplyResources(panelContainer2, "panelContainer2");
            panelContainer2.Name = "panelContainer2";
            panelContainer2.OriginalSize = new System.Drawing.Size(168, 200);
            panelContainer2.Tabbed = true;
            // 
            // dockPanelKontaktdaten
            // 
            dockPanelKontaktdaten.Controls.Add(controlContainer1);
            dockPanelKontaktdaten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelKontaktdaten.ID = new System.Guid("c59d2d44-3ea4-4ada-a46c-eccded7d66f2");
            resources.ApplyResources(dockPanelKontaktdaten, "dockPanelKontaktdaten");
            dockPanelKontaktdaten.Name = "dockPanelKontaktdaten";
            dockPanelKontaktdaten.OriginalSize = new System.Drawing.Size(159, 289);
            // 
            // controlContainer1
            // 
            controlContainer1.Controls.Add(adresseKommunikationListe);
            resources.ApplyResources(controlContainer1, "controlContainer1");
            controlContainer1.Name = "controlContainer1";
            // 
            // adresseKommunikationListe
            // 
            resources.ApplyResources(adresseKommunikationListe, "adresseKommunikationListe");
            adresseKommunikationListe.EnableAnsichten = false;
            adresseKommunikationListe.Name = "adresseKommunikationListe";
            adresseKommunikationListe.Order = "Sortierung";
            // 
            // dockPanel1
            // 
            dockPanel1.Controls.Add(dockPanel1_Container);
            dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanel1.FloatVertical = true;
            dockPanel1.ID = new System.Guid("a42ed534-2b21-4b38-bd6f-d177dae667bf");
            resources.ApplyResources(dockPanel1, "dockPanel1");
            dockPanel1.Name = "dockPanel1";
            dockPanel1.OriginalSize = new System.Drawing.Size(159, 289);
            // 
            // dockPanel1_Container
            // 
            dockPanel1_Container.Controls.Add(layoutControl5);
            resources.ApplyResources(dockPanel1_Container, "dockPanel1_Container");
            dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // layoutControl5
            // 
            layoutControl5.Controls.Add(propertyGridControlXRechnung);
            resources.ApplyResources(layoutControl5, "layoutControl5");
            layoutControl5.Name = "layoutControl5";
            layoutControl5.Root = Root;
            // 
            // propertyGridControlXRechnung
            // 
            propertyGridControlXRechnung.Cursor = System.Windows.Forms.Cursors.Default;
            propertyGridControlXRechnung.CustomSortingActive = false;
            resources.ApplyResources(propertyGridControlXRechnung, "propertyGridControlXRechnung");
            propertyGridControlXRechnung.Name = "propertyGridControlXRechnung";
            propertyGridControlXRechnung.OptionsBehavior.ResizeRowHeaders = false;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem61 });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(161, 580);
            Root.TextVisible = false;
            // 
            // layoutControlItem61
            // 
            layoutControlItem61.Control = propertyGridControlXRechnung;
            layoutControlItem61.Location = new System.Drawing.Point(0, 0);
            layoutControlItem61.Name = "layoutControlItem61";
            layoutControlItem61.Size = new System.Drawing.Size(141, 560);
            layoutControlItem61.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem61.TextVisible = false;
            // 
            // panelContainer1
            // 
            panelContainer1.Controls.Add(dockPanelNotizen);
            panelContainer1.Controls.Add(dockPanelAdresseUserdaten);
            panelContainer1.Controls.Add(dockPanelInfos);
            panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            panelContainer1.FloatVertical = true;
            panelContainer1.ID = new System.Guid("7f95fa16-c3ea-4dba-bb93-f84fdd2ecce4");
            resources.ApplyResources(panelContainer1, "panelContainer1");
            panelContainer1.Name = "panelContainer1";
            panelContainer1.OriginalSize = new System.Drawing.Size(200, 177);
            // 
            // dockPanelNotizen
            // 
            dockPanelNotizen.Controls.Add(controlContainer3);
            dockPanelNotizen.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelNotizen.ID = new System.Guid("632d8567-7adb-4502-8cac-53ea0ee7edf2");
            resources.ApplyResources(dockPanelNotizen, "dockPanelNotizen");
            dockPanelNotizen.Name = "dockPanelNotizen";
            dockPanelNotizen.OriginalSize = new System.Drawing.Size(159, 177);
            // 
            // controlContainer3
            // 
            controlContainer3.Controls.Add(Notizen);
            resources.ApplyResources(controlContainer3, "controlContainer3");
            controlContainer3.Name = "controlContainer3";
            // 
            // Notizen
            // 
            resources.ApplyResources(Notizen, "Notizen");
            Notizen.EditValue = "";
            Notizen.ForwardPaste = false;
            Notizen.Name = "Notizen";
            Notizen.PlainTextOnly = false;
            Notizen.ShowToolbarOnEnter = true;
            Notizen.TextbausteinPfad = null;
            // 
            // dockPanelAdresseUserdaten
            // 
            dockPanelAdresseUserdaten.Controls.Add(controlContainer4);
            dockPanelAdresseUserdaten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelAdresseUserdaten.ID = new System.Guid("2dff67df-0e45-4fe2-8fa8-191b3b9cf814");
            resources.ApplyResources(dockPanelAdresseUserdaten, "dockPanelAdresseUserdaten");
            dockPanelAdresseUserdaten.Name = "dockPanelAdresseUserdaten";
            dockPanelAdresseUserdaten.OriginalSize = new System.Drawing.Size(179, 177);
            // 
            // controlContainer4
            // 
            controlContainer4.Controls.Add(AdresseUserdaten);
            resources.ApplyResources(controlContainer4, "controlContainer4");
            controlContainer4.Name = "controlContainer4";
            // 
            // AdresseUserdaten
            // 
            resources.ApplyResources(AdresseUserdaten, "AdresseUserdaten");
            AdresseUserdaten.Name = "AdresseUserdaten";
            // 
            // dockPanelInfos
            // 
            resources.ApplyResources(dockPanelInfos, "dockPanelInfos");
            dockPanelInfos.Controls.Add(controlContainer2);
            dockPanelInfos.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelInfos.ID = new System.Guid("8fb95040-869f-4334-b44b-eed67c9beebe");
            dockPanelInfos.Name = "dockPanelInfos";
            dockPanelInfos.OriginalSize = new System.Drawing.Size(243, 177);
            // 
            // controlContainer2
            // 
            controlContainer2.Controls.Add(layoutControl2);
            resources.ApplyResources(controlContainer2, "controlContainer2");
            controlContainer2.Name = "controlContainer2";
            // 
            // layoutControl2
            // 
            layoutControl2.AllowCustomization = false;
            layoutControl2.Controls.Add(editorWrapperControlAnonymisiertDurch);
            layoutControl2.Controls.Add(Datum_anonymisiert);
            layoutControl2.Controls.Add(editorWrapperControlBenutzerGeändert);
            layoutControl2.Controls.Add(editorWrapperControlBenutzerAngelegt);
            layoutControl2.Controls.Add(Datum_geändert);
            layoutControl2.Controls.Add(Datum_angelegt);
            layoutControl2.Controls.Add(Datum_archiviert);
            layoutControl2.Controls.Add(dauernd);
            layoutControl2.Controls.Add(Archiviert);
            resources.ApplyResources(layoutControl2, "layoutControl2");
            layoutControl2.Name = "layoutControl2";
            layoutControl2.OptionsFocus.EnableAutoTabOrder = false;
            layoutControl2.OptionsSerialization.DiscardOldItems = true;
            layoutControl2.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            layoutControl2.OptionsSerialization.RestoreLayoutItemText = false;
            layoutControl2.Root = layoutControlGroup2;
            // 
            // editorWrapperControlAnonymisiertDurch
            // 
            resources.ApplyResources(editorWrapperControlAnonymisiertDurch, "editorWrapperControlAnonymisiertDurch");
            editorWrapperControlAnonymisiertDurch.Name = "editorWrapperControlAnonymisiertDurch";
            editorWrapperControlAnonymisiertDurch.ReadOnly = true;
            editorWrapperControlAnonymisiertDurch.TabellenName = "GBBenutzer";
            editorWrapperControlAnonymisiertDurch.TabStop = false;
            // 
            // Datum_anonymisiert
            // 
            resources.ApplyResources(Datum_anonymisiert, "Datum_anonymisiert");
            Datum_anonymisiert.Name = "Datum_anonymisiert";
            Datum_anonymisiert.Properties.ReadOnly = true;
            Datum_anonymisiert.StyleController = layoutControl2;
            Datum_anonymisiert.TabStop = false;
            // 
            // editorWrapperControlBenutzerGeändert
            // 
            resources.ApplyResources(editorWrapperControlBenutzerGeändert, "editorWrapperControlBenutzerGeändert");
            editorWrapperControlBenutzerGeändert.Name = "editorWrapperControlBenutzerGeändert";
            editorWrapperControlBenutzerGeändert.ReadOnly = true;
            editorWrapperControlBenutzerGeändert.TabellenName = "GBBenutzer";
            editorWrapperControlBenutzerGeändert.TabStop = false;
            // 
            // editorWrapperControlBenutzerAngelegt
            // 
            resources.ApplyResources(editorWrapperControlBenutzerAngelegt, "editorWrapperControlBenutzerAngelegt");
            editorWrapperControlBenutzerAngelegt.Name = "editorWrapperControlBenutzerAngelegt";
            editorWrapperControlBenutzerAngelegt.ReadOnly = true;
            editorWrapperControlBenutzerAngelegt.TabellenName = "GBBenutzer";
            editorWrapperControlBenutzerAngelegt.TabStop = false;
            // 
            // Datum_geändert
            // 
            resources.ApplyResources(Datum_geändert, "Datum_geändert");
            Datum_geändert.Name = "Datum_geändert";
            Datum_geändert.Properties.ReadOnly = true;
            Datum_geändert.StyleController = layoutControl2;
            Datum_geändert.TabStop = false;
            // 
            // Datum_angelegt
            // 
            resources.ApplyResources(Datum_angelegt, "Datum_angelegt");
            Datum_angelegt.Name = "Datum_angelegt";
            Datum_angelegt.Properties.ReadOnly = true;
            Datum_angelegt.StyleController = layoutControl2;
            Datum_angelegt.TabStop = false;
            // 
            // Datum_archiviert
            // 
            resources.ApplyResources(Datum_archiviert, "Datum_archiviert");
            Datum_archiviert.Name = "Datum_archiviert";
            Datum_archiviert.Properties.ReadOnly = true;
            Datum_archiviert.StyleController = layoutControl2;
            Datum_archiviert.TabStop = false;
            // 
            // dauernd
            // 
            dauernd.AutoSizeInLayoutControl = true;
            dauernd.Checked = false;
            resources.ApplyResources(dauernd, "dauernd");
            dauernd.Name = "dauernd";
            dauernd.Properties.Appearance.Options.UseTextOptions = true;
            dauernd.Properties.Caption = resources.GetString("dauernd.Properties.Caption");
            dauernd.Properties.ValueGrayed = false;
            dauernd.StyleController = layoutControl2;
            dauernd.ThreeState = false;
            dauernd.UseVisualStyleBackColor = false;
            // 
            // Archiviert
            // 
            Archiviert.AutoSizeInLayoutControl = true;
            Archiviert.Checked = false;
            resources.ApplyResources(Archiviert, "Archiviert");
            Archiviert.Name = "Archiviert";
            Archiviert.Properties.Appearance.Options.UseTextOptions = true;
            Archiviert.Properties.Caption = resources.GetString("Archiviert.Properties.Caption");
            Archiviert.Properties.ValueGrayed = false;
            Archiviert.StyleController = layoutControl2;
            Archiviert.ThreeState = false;
            Archiviert.UseVisualStyleBackColor = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
            layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem15, layoutControlItem16, layoutControlItem10, layoutControlItem17, layoutControlItem18, layoutControlItem20, layoutControlItem19, emptySpaceItem10, layoutControlItemAnonymisiertAm, layoutControlItemAnonymisiertDurch });
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(395, 201);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = dauernd;
            resources.ApplyResources(layoutControlItem15, "layoutControlItem15");
            layoutControlItem15.Location = new System.Drawing.Point(0, 0);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Size = new System.Drawing.Size(375, 24);
            layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = Archiviert;
            resources.ApplyResources(layoutControlItem16, "layoutControlItem16");
            layoutControlItem16.Location = new System.Drawing.Point(0, 24);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new System.Drawing.Size(93, 24);
            layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = Datum_archiviert;
            resources.ApplyResources(layoutControlItem10, "layoutControlItem10");
            layoutControlItem10.Location = new System.Drawing.Point(93, 24);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(282, 24);
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = Datum_angelegt;
            resources.ApplyResources(layoutControlItem17, "layoutControlItem17");
            layoutControlItem17.Location = new System.Drawing.Point(0, 48);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Size = new System.Drawing.Size(375, 24);
            layoutControlItem17.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = Datum_geändert;
            resources.ApplyResources(layoutControlItem18, "layoutControlItem18");
            layoutControlItem18.Location = new System.Drawing.Point(0, 89);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Size = new System.Drawing.Size(375, 24);
            layoutControlItem18.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = editorWrapperControlBenutzerAngelegt;
            resources.ApplyResources(layoutControlItem20, "layoutControlItem20");
            layoutControlItem20.Location = new System.Drawing.Point(0, 72);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Size = new System.Drawing.Size(375, 17);
            layoutControlItem20.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = editorWrapperControlBenutzerGeändert;
            resources.ApplyResources(layoutControlItem19, "layoutControlItem19");
            layoutControlItem19.Location = new System.Drawing.Point(0, 113);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Size = new System.Drawing.Size(375, 17);
            layoutControlItem19.TextSize = new System.Drawing.Size(82, 13);
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem10, "emptySpaceItem10");
            emptySpaceItem10.Location = new System.Drawing.Point(0, 171);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new System.Drawing.Size(375, 10);
            emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemAnonymisiertAm
            // 
            layoutControlItemAnonymisiertAm.Control = Datum_anonymisiert;
            layoutControlItemAnonymisiertAm.Location = new System.Drawing.Point(0, 130);
            layoutControlItemAnonymisiertAm.Name = "layoutControlItemAnonymisiertAm";
            layoutControlItemAnonymisiertAm.Size = new System.Drawing.Size(375, 24);
            resources.ApplyResources(layoutControlItemAnonymisiertAm, "layoutControlItemAnonymisiertAm");
            layoutControlItemAnonymisiertAm.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItemAnonymisiertDurch
            // 
            layoutControlItemAnonymisiertDurch.Control = editorWrapperControlAnonymisiertDurch;
            layoutControlItemAnonymisiertDurch.Location = new System.Drawing.Point(0, 154);
            layoutControlItemAnonymisiertDurch.Name = "layoutControlItemAnonymisiertDurch";
            layoutControlItemAnonymisiertDurch.Size = new System.Drawing.Size(375, 17);
            resources.ApplyResources(layoutControlItemAnonymisiertDurch, "layoutControlItemAnonymisiertDurch");
            layoutControlItemAnonymisiertDurch.TextSize = new System.Drawing.Size(82, 13);
            // 
            // groupInfo
            // 
            groupInfo.Controls.Add(layoutControl3);
            resources.ApplyResources(groupInfo, "groupInfo");
            groupInfo.Name = "groupInfo";
            groupInfo.ShowCaption = false;
            // 
            // layoutControl3
            // 
            layoutControl3.AllowCustomization = false;
            layoutControl3.Controls.Add(AnzAufträge);
            layoutControl3.Controls.Add(AnzRechnungen);
            resources.ApplyResources(layoutControl3, "layoutControl3");
            layoutControl3.Name = "layoutControl3";
            layoutControl3.OptionsFocus.EnableAutoTabOrder = false;
            layoutControl3.OptionsSerialization.DiscardOldItems = true;
            layoutControl3.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            layoutControl3.OptionsSerialization.RestoreLayoutItemText = false;
            layoutControl3.Root = layoutControlGroup3;
            // 
            // AnzAufträge
            // 
            resources.ApplyResources(AnzAufträge, "AnzAufträge");
            AnzAufträge.Name = "AnzAufträge";
            AnzAufträge.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            AnzAufträge.ReadOnly = true;
            AnzAufträge.TabStop = false;
            // 
            // AnzRechnungen
            // 
            resources.ApplyResources(AnzRechnungen, "AnzRechnungen");
            AnzRechnungen.Cursor = System.Windows.Forms.Cursors.Hand;
            AnzRechnungen.Name = "AnzRechnungen";
            AnzRechnungen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            AnzRechnungen.ReadOnly = true;
            AnzRechnungen.TabStop = false;
            AnzRechnungen.Click += new System.EventHandler(AnzRechnungen_Click);
            AnzRechnungen.DoubleClick += new System.EventHandler(AnzRechnungen_DoubleClick);
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(layoutControlGroup3, "layoutControlGroup3");
            layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem22, layoutControlItem23, emptySpaceItem2 });
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup3.Size = new System.Drawing.Size(996, 26);
            layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = AnzAufträge;
            resources.ApplyResources(layoutControlItem22, "layoutControlItem22");
            layoutControlItem22.Location = new System.Drawing.Point(0, 0);
            layoutControlItem22.MaxSize = new System.Drawing.Size(257, 24);
            layoutControlItem22.MinSize = new System.Drawing.Size(257, 24);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Size = new System.Drawing.Size(257, 26);
            layoutControlItem22.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem22.TextSize = new System.Drawing.Size(99, 13);
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = AnzRechnungen;
            resources.ApplyResources(layoutControlItem23, "layoutControlItem23");
            layoutControlItem23.Location = new System.Drawing.Point(769, 0);
            layoutControlItem23.MaxSize = new System.Drawing.Size(227, 24);
            layoutControlItem23.MinSize = new System.Drawing.Size(227, 24);
            layoutControlItem23.Name = "layoutControlItem23";
            layoutControlItem23.Size = new System.Drawing.Size(227, 26);
            layoutControlItem23.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem23.TextSize = new System.Drawing.Size(99, 13);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem2, "emptySpaceItem2");
            emptySpaceItem2.Location = new System.Drawing.Point(257, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(512, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { tab, layoutControlItemZusammenfassung, emptySpaceItem5, layoutControlItem60, splitterItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(1313, 941);
            layoutControlGroup1.TextVisible = false;
            // 
            // tab
            // 
            resources.ApplyResources(tab, "tab");
            tab.Location = new System.Drawing.Point(261, 24);
            tab.Name = "tab";
            tab.SelectedTabPage = this.Adresse;
            tab.Size = new System.Drawing.Size(1032, 897);
            tab.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.Adresse, Extras, this.Vorgang, this.AuftragAdresse, AdresseAdressliste, AuftragGemarkung, Umsätze });
            // 
            // Adresse
            // 
            resources.ApplyResources(this.Adresse, ClipboardTableName);
            this.Adresse.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2 });
            this.Adresse.Location = new System.Drawing.Point(0, 0);
            this.Adresse.Name = ClipboardTableName;
            this.Adresse.Size = new System.Drawing.Size(1008, 850);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = panel1;
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(1008, 850);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // Extras
            // 
            resources.ApplyResources(Extras, "Extras");
            Extras.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem63 });
            Extras.Location = new System.Drawing.Point(0, 0);
            Extras.Name = "Extras";
            Extras.Size = new System.Drawing.Size(1008, 850);
            // 
            // layoutControlItem63
            // 
            layoutControlItem63.Control = panelControl1;
            layoutControlItem63.Location = new System.Drawing.Point(0, 0);
            layoutControlItem63.MinSize = new System.Drawing.Size(572, 1);
            layoutControlItem63.Name = "layoutControlItem63";
            layoutControlItem63.Size = new System.Drawing.Size(1008, 850);
            layoutControlItem63.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem63.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem63.TextVisible = false;
            // 
            // Vorgang
            // 
            resources.ApplyResources(this.Vorgang, "Vorgang");
            this.Vorgang.Location = new System.Drawing.Point(0, 0);
            this.Vorgang.Name = "Vorgang";
            this.Vorgang.Size = new System.Drawing.Size(1008, 850);
            // 
            // AuftragAdresse
            // 
            resources.ApplyResources(this.AuftragAdresse, "AuftragAdresse");
            this.AuftragAdresse.Location = new System.Drawing.Point(0, 0);
            this.AuftragAdresse.Name = "AuftragAdresse";
            this.AuftragAdresse.Size = new System.Drawing.Size(1008, 850);
            // 
            // AdresseAdressliste
            // 
            resources.ApplyResources(AdresseAdressliste, "AdresseAdressliste");
            AdresseAdressliste.Location = new System.Drawing.Point(0, 0);
            AdresseAdressliste.Name = "AdresseAdressliste";
            AdresseAdressliste.Size = new System.Drawing.Size(1008, 850);
            // 
            // AuftragGemarkung
            // 
            resources.ApplyResources(AuftragGemarkung, "AuftragGemarkung");
            AuftragGemarkung.Location = new System.Drawing.Point(0, 0);
            AuftragGemarkung.Name = "AuftragGemarkung";
            AuftragGemarkung.Size = new System.Drawing.Size(1008, 850);
            // 
            // Umsätze
            // 
            resources.ApplyResources(Umsätze, "Umsätze");
            Umsätze.Location = new System.Drawing.Point(0, 0);
            Umsätze.Name = "Umsätze";
            Umsätze.Size = new System.Drawing.Size(1008, 850);
            // 
            // layoutControlItemZusammenfassung
            // 
            layoutControlItemZusammenfassung.Control = gbCheckBox1;
            resources.ApplyResources(layoutControlItemZusammenfassung, "layoutControlItemZusammenfassung");
            layoutControlItemZusammenfassung.Location = new System.Drawing.Point(1159, 0);
            layoutControlItemZusammenfassung.Name = "layoutControlItemZusammenfassung";
            layoutControlItemZusammenfassung.Size = new System.Drawing.Size(134, 24);
            layoutControlItemZusammenfassung.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItemZusammenfassung.TextVisible = false;
            layoutControlItemZusammenfassung.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem5, "emptySpaceItem5");
            emptySpaceItem5.Location = new System.Drawing.Point(261, 0);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(898, 24);
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem60
            // 
            layoutControlItem60.Control = adressTree;
            layoutControlItem60.Location = new System.Drawing.Point(0, 0);
            layoutControlItem60.Name = "layoutControlItem60";
            layoutControlItem60.Size = new System.Drawing.Size(251, 921);
            layoutControlItem60.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem60.TextVisible = false;
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            splitterItem1.Location = new System.Drawing.Point(251, 0);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.AllSiblings;
            splitterItem1.Size = new System.Drawing.Size(10, 921);
            // 
            // contextMenu1
            // 
            contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { menuPLZAutomatik });
            // 
            // menuPLZAutomatik
            // 
            menuPLZAutomatik.Checked = true;
            menuPLZAutomatik.Index = 0;
            resources.ApplyResources(menuPLZAutomatik, "menuPLZAutomatik");
            menuPLZAutomatik.Click += new System.EventHandler(menuPLZAutomatik_Click);
            // 
            // dockManager
            // 
            dockManager.DockingOptions.HidePanelsImmediately = DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode.Always;
            dockManager.DockingOptions.ShowCloseButton = false;
            dockManager.Form = panel2;
            dockManager.LayoutVersion = "4";
            dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { panelContainer1, panelContainer2 });
            dockManager.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "System.Windows.Forms.StatusBar", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl", "DevExpress.XtraBars.PanelControl" });
            // 
            // contextMenuStripPlzCheck
            // 
            contextMenuStripPlzCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { pLZAutomatikToolStripMenuItem });
            contextMenuStripPlzCheck.Name = "contextMenuStripPlzCheck";
            resources.ApplyResources(contextMenuStripPlzCheck, "contextMenuStripPlzCheck");
            // 
            // pLZAutomatikToolStripMenuItem
            // 
            pLZAutomatikToolStripMenuItem.Name = "pLZAutomatikToolStripMenuItem";
            resources.ApplyResources(pLZAutomatikToolStripMenuItem, "pLZAutomatikToolStripMenuItem");
            // 
            // dockPanelKeyboardNavigator1
            // 
            dockPanelKeyboardNavigator1.DockManager = dockManager;
            // 
            // controlPathProvider1
            // 
            controlPathProvider1.PrefixName = ClipboardTableName;
            // 
            // GBAdresse
            // 
            base.Controls.Add(layoutControl1);
            base.Name = "GBAdresse";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl6).EndInit();
            layoutControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)textEditGeburtsName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditGeburtsOrt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKontoNummer.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)B2B.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKundenNummer.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEdiKreditrahmen.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoEditBemerkung.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup12).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup13).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem47).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup14).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup15).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem24).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup9).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gbCheckBox1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panel1).EndInit();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl3).EndInit();
            panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl4).EndInit();
            layoutControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)textEditZusatz.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoEditBriefanrede.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditPostfachOrt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditPostfachPlz.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditPostfach.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditOrt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditPlz.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditHausnr.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditStraße.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonEditNachname2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditVorname2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonEditNachname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditVorname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAbteilung.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoEditFirma.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAnrede.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKurzname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem44).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupPerson2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem33).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem32).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem31).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem30).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupOrt).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem38).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem41).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem45).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupLand).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem35).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemBundesland).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupPostfach).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem51).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem43).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem46).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem48).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupPerson).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem29).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemTitel).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem36).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnredeCheck).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem25).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem26).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem27).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem28).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem34).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem39).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem40).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemKurzname).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnrede).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemFirma).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAbteilung).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupStraße).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem37).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemHausnr).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem42).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemBriefanrede).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemFunktion).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemKonfiguration).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemZusatz).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem49).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).EndInit();
            panelContainer2.ResumeLayout(false);
            dockPanelKontaktdaten.ResumeLayout(false);
            controlContainer1.ResumeLayout(false);
            dockPanel1.ResumeLayout(false);
            dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl5).EndInit();
            layoutControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)propertyGridControlXRechnung).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem61).EndInit();
            panelContainer1.ResumeLayout(false);
            dockPanelNotizen.ResumeLayout(false);
            controlContainer3.ResumeLayout(false);
            dockPanelAdresseUserdaten.ResumeLayout(false);
            controlContainer4.ResumeLayout(false);
            dockPanelInfos.ResumeLayout(false);
            controlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl2).EndInit();
            layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Datum_anonymisiert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Datum_geändert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Datum_angelegt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Datum_archiviert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dauernd.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Archiviert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnonymisiertAm).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemAnonymisiertDurch).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupInfo).EndInit();
            groupInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl3).EndInit();
            layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem23).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)tab).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.Adresse).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)Extras).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem63).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.Vorgang).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.AuftragAdresse).EndInit();
            ((System.ComponentModel.ISupportInitialize)AdresseAdressliste).EndInit();
            ((System.ComponentModel.ISupportInitialize)AuftragGemarkung).EndInit();
            ((System.ComponentModel.ISupportInitialize)Umsätze).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemZusammenfassung).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem60).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)dockManager).EndInit();
            contextMenuStripPlzCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).EndInit();
            base.ResumeLayout(false);
        }
    }
}
