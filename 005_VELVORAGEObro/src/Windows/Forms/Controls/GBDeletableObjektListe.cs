/*
 * Extends the base list so that one row at a time can be deleted. The first selection records the
 * element type. Delete then checks how many rows are selected. For a single row with an ID column,
 * it points the current element at that row, runs the base delete, restores the previous element
 * and reloads the list. In the other cases, it shows an error or falls back to the plain base
 * delete.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDeletableObjektListe : GBBasisListe
    {
        #region private
        private System.ComponentModel.Container components = null;
        string _elementTyp = null;
        #endregion
        #region Konstruktor
        public GBDeletableObjektListe()
            :
            base()
        {
            InitializeComponent();
            deleteable = true;
        }
        #endregion Konstruktor

        #region destruktor
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion destruktor

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBDeletableObjektListe));
            ((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(GBControlConvertedLayout)).BeginInit();
            GBControlConvertedLayout.SuspendLayout();
            SuspendLayout();
            // 
            // Grid
            // 
            resources.ApplyResources(Grid, "Grid");
            // 
            // GBControlConvertedLayout
            // 
            GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            resources.ApplyResources(GBControlConvertedLayout, "GBControlConvertedLayout");
            GBControlConvertedLayout.Controls.SetChildIndex(ansicht, 0);
            GBControlConvertedLayout.Controls.SetChildIndex(Grid, 0);
            // 
            // GBDeletableObjektListe
            // 
            Name = "GBDeletableObjektListe";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(GBControlConvertedLayout)).EndInit();
            GBControlConvertedLayout.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion Vom Komponenten-Designer generierter Code

        #region overwrites
        public override void SetSelect(Core.Forms.Controls.SelectEventArgs e)
        {
            // Only the first selection sets the type; later selections of other types leave it
            // unchanged.
            _elementTyp ??= e.ElementTyp;  // init _elementTyp
            base.SetSelect(e);
        }

        // if selection is not of the same type, then do not use selection
        protected override bool Delete()
        {
            if (_elementTyp != null)
            {
                var rows = getSelectedRows();
                switch (rows.Length)
                {
                    // With zero rows or with two or more rows, an error message is shown and false
                    // is returned without deleting anything.
                    case 0:
                        ErrorMessage(ML.ml.ml_string(2295, "Bitte wählen Sie ein Objekt aus, das gelöscht werden soll."));
                        return false;
                    case 1:
                        if (rows[0].Table.Columns.Contains("ID"))
                        {
                            var previousElem = _currentelem;
                            // The ID value must be stored as an int, since the unboxing cast
                            // throws for any other type.
                            _currentelem = new(_elementTyp, (int)rows[0]["ID"]);
                            var r = base.Delete(); // try to delete
                            // The previous element is restored so that the delete does not change
                            // which element the control treats as current.
                            _currentelem = previousElem;
                            // The list is reloaded whether the base delete returned true or false.
                            Requery();  // refresh anyway
                            return r;
                        }
                        break;
                    default:
                        ErrorMessage(ML.ml.ml_string(2296, "Sie dürfen nur ein Objekt zum Löschen auswählen."));
                        return false;
                }
            }
            // Reached when no type is known or a single row has no ID column, so the base delete
            // runs then.
            return base.Delete();
        }
        #endregion overwrites
    }
}
