/*
 * Base for grid lists that edit a list of objects of one bindingType through an internal
 * DataTable. Subclasses define the columns in AddColumnsToTable and the mapping in SetObjectToRow
 * and SetRowToObject. Setting Liste or BindValue fills the table from the objects. Reading Liste
 * builds a fresh List<bindingType> from the grid's current rows, creating and validating one new
 * object per row. Every row change or delete raises BindValueChanged and copies the validated
 * object's ErrorText to the row's RowError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.BL;
using System.Collections;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class BindingObjectBasisListe : GBBasisListe, IAutoBindControl
    {
        protected DataTable table = new DataTable();
        private Type bindingType;

        /// <summary>
        /// bindingType must derive from BaseBindingObject and have a parameterless constructor,
        /// since instances are made with Activator and cast to that base. Columns are not added in
        /// design mode.
        /// </summary>
        protected BindingObjectBasisListe(Type bindingType)
        {
            this.bindingType = bindingType;
            if (!System.Windows.Forms.Designer.DesignMode)
                AddColumnsToTable();
        }

        protected virtual void AddColumnsToTable()
        {

        }

        /// <summary>
        /// Clears all rows first, so the table mirrors exactly the given list. Each item must be a
        /// BaseBindingObject, or the foreach cast throws.
        /// </summary>
        protected virtual void FillTable(IList value)
        {
            table.Rows.Clear();
            foreach (BaseBindingObject bindingObject in value)
            {
                DataRow row = table.NewRow();
                SetObjectToRow(bindingObject, row);
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Also attached to RowDeleted, where it only raises the event. For rows that still exist
        /// and are not a sum row, the row is turned into a fresh validated object, and that
        /// object's ErrorText becomes the RowError.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            OnBindValueChanged();

            if (e.Row.RowState != DataRowState.Deleted && e.Row.RowState != DataRowState.Detached && !isSummenZeile(e.Row))
            {
                BaseBindingObject obj = CreateBindingObjectInstance(e.Row);
                e.Row.RowError = obj.ErrorText;
            }
        }

        private IList CreateListInstance()
        {
            // Example: bindingType Foo yields a List<Foo>, so callers can cast the result to the
            // typed list.
            Type listType = typeof(List<>).MakeGenericType(bindingType);
            return (IList)Activator.CreateInstance(listType);
        }

        private BaseBindingObject CreateBindingObjectInstance()
        {
            return (BaseBindingObject)Activator.CreateInstance(bindingType);
        }

        protected virtual void SetRowToObject(DataRow row, BaseBindingObject bindingObject)
        {
        }

        protected virtual void SetObjectToRow(BaseBindingObject bindingObject, DataRow row)
        {
            // The base version copies only the error text.
            row.RowError = bindingObject.ErrorText;
        }

        protected BaseBindingObject CreateBindingObjectInstance(DataRow row)
        {
            BaseBindingObject bindingObject = CreateBindingObjectInstance();
            SetRowToObject(row, bindingObject);
            bindingObject.Validate();
            return bindingObject;
        }

        protected void AddRowToList(IList liste, DataRow row)
        {
            BaseBindingObject bindingObject = CreateBindingObjectInstance(row);
            liste.Add(bindingObject);
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public virtual IList Liste
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                    return null;

                IList liste = CreateListInstance();
                // Without a bound CurrencyManager the list stays empty. Deleted, detached and sum
                // rows are skipped, and the order follows the grid's current DataView.
                if (DataGrid.CurrencyManager != null)
                {
                    DataView view = (DataView)DataGrid.CurrencyManager.List;
                    for (int i = 0; i < view.Count; i++)
                    {
                        if (view[i].Row.RowState != DataRowState.Deleted && view[i].Row.RowState != DataRowState.Detached && !isSummenZeile(view[i].Row))
                            AddRowToList(liste, view[i].Row);
                    }
                }
                return liste;
            }
            set
            {
                // The handlers are removed during the fill so the inserts neither raise
                // BindValueChanged nor revalidate each row, and they are re-added afterwards. The
                // table becomes the data source only while no CurrencyManager exists yet.
                table.RowChanged -= table_RowChanged;
                table.RowDeleted -= table_RowChanged;

                FillTable(value);
                if (DataGrid.CurrencyManager == null)
                    setDataSource(table);

                table.RowChanged += table_RowChanged;
                table.RowDeleted += table_RowChanged;
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public object BindValue
        {
            get
            {
                return Liste;
            }
            set
            {
                // blockHeightUpdate stays true during the fill, and autoAdjustHeight then runs
                // once. null or DBNull is replaced by an empty list, and BindValueChanged is
                // raised once after the fill.
                blockHeightUpdate = true;
                if (value == null || value is DBNull)
                    value = CreateListInstance();

                Liste = (IList)value;
                blockHeightUpdate = false;
                OnBindValueChanged();
                autoAdjustHeight();
            }
        }

        public event EventHandler BindValueChanged;

        public void OnBindValueChanged()
        {
            if (BindValueChanged != null)
                BindValueChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)Grid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GBControlConvertedLayout).BeginInit();
            ((System.Windows.Forms.Control)GBControlConvertedLayout).SuspendLayout();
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
            ((System.Windows.Forms.Control)this.GBControlConvertedLayout).Controls.SetChildIndex((System.Windows.Forms.Control)ansicht, 0);
            ((System.Windows.Forms.Control)this.GBControlConvertedLayout).Controls.SetChildIndex((System.Windows.Forms.Control)Grid, 0);
            // 
            // BindingObjectBasisListe
            // 
            this.Name = "BindingObjectBasisListe";
            ((System.ComponentModel.ISupportInitialize)Grid).EndInit();
            ((System.ComponentModel.ISupportInitialize)GBControlConvertedLayout).EndInit();
            ((System.Windows.Forms.Control)GBControlConvertedLayout).ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Base for row objects. Clone is a shallow MemberwiseClone, and ErrorText is excluded from
        /// XML serialization.
        /// </summary>
        [Serializable]
        public abstract class BaseBindingObject : ICloneable
        {
            public abstract void Validate();

            [System.ComponentModel.DefaultValue("")]
            [XmlIgnore]
            public string ErrorText
            {
                get;
                set;
            }

            public object Clone()
            {
                return MemberwiseClone();
            }
        }
    }
}
