/*
 * A GBBasisListe that sets showId and drops the "#Firma" column style when the main form has no
 * FirmaFilterCombobox. On first load it subscribes to the hosting detail form's help event. For
 * the objekt control names listed in customHelpUris, that handler replaces the help URI with a
 * fixed page; for any other name the URI is left unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Layout;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBIDBasisListe : GBBasisListe
	{
        /// <summary>
        /// Maps an ObjektControl name to a relative help page with an anchor; lookups are exact and
        /// case-sensitive.
        /// </summary>
        private readonly Dictionary<string, string> customHelpUris =
                    new Dictionary<string, string>
                        {
                            { "ObjektAufgabenStatus", @"Aufgabenübersicht\Aufgabenübersicht.htm#Vorbereitung" },
                            { "ObjektAufgabenGruppe", @"Aufgabenübersicht\Aufgabenübersicht.htm#Vorbereitung" },
                            { "ObjektAuftragsübersichtAnsicht", @"Auftragsübersicht\Auftragsübersicht.htm#Vorberei" }

                        };
        /// <summary>
        /// Initializes a new instance of the <see cref="GBIDBasisListe"/> class.
        /// </summary>
		public GBIDBasisListe()
		{
			InitializeComponent();
            this.showId = true;
		}


        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) {
            // Returns null instead of a style for "#Firma" only when no FirmaFilterCombobox
            // exists; every other column goes to the base class.
            if (GEObüroMain.gbform.FirmaFilterCombobox == null && c.ColumnName.Equals("#Firma")) {
                return null;
            }
            return base.CreateColumnStyle(c, cs);
        }

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            // The control must sit on a FormDetail, because the cast throws for any other form and
            // a null form fails at the HelpUri access below.
            var form = (FormDetail) FindForm();
            // The name is read once here, and the handler keeps using this captured value.
            var objektName = GetObjektName(form);
            form.HelpUri.CustomHelpUri += (_, e) =>
                                              {
                                                  SetCustomHelpUri(e ,objektName);
                                              };

        }

        /// <summary>
        /// Returns null when the form or its ObjektControl is missing, and ExistsCustomUri then
        /// rejects that value.
        /// </summary>
        string GetObjektName(FormDetail form) => form?.ObjektControl?.Name;

        /// <summary>
        /// Changes e.Uri only for listed names, so other handlers' or default URIs stay in place.
        /// </summary>
        void SetCustomHelpUri(HelpUriEventArgs e, string objektName) {
            if (!ExistsCustomUri(objektName)) {
                return;
            }
            var customUri = GetCustomHelpUri(objektName);
            e.Uri = customUri;
        }

        bool ExistsCustomUri(string objektName) {
            return !string.IsNullOrEmpty(objektName) && customHelpUris.ContainsKey(objektName);
        }

        string GetCustomHelpUri(string objektName) {
            return customHelpUris[objektName];
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Designer-Unterstützung - Ändern Sie nicht die Methode.
        /// Der Inhalt der Methode wird mit dem Code-Editor nicht geändert.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // GBIDBasisListe
            // 
            this.Name = "GBIDBasisListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
