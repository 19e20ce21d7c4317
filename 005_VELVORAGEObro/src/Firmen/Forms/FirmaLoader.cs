/*
 * Feeds company items into lookup editors through one BindingList, which is refilled whenever the
 * FirmaModel finishes loading. Editors bound to that list see the new items without being rebound.
 * Reload invalidates the model and forces a fresh load.
 */
using System;
using System.ComponentModel;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Firmen.Models;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Firmen.Forms
{
    public class FirmaLoader : RepositoryItemLoader
    {
        private BindingList<FirmaItem> List = new BindingList<FirmaItem>();

        public FirmaLoader(FirmaModel model)
            : base(model)
        {
            model.Loaded += new EventHandler(model_Loaded);
        }

        private void model_Loaded(object sender, EventArgs e)
        {
            var model = (FirmaModel)Model;

            // Clearing the same instance and adding to it keeps existing DataSource bindings
            // intact, and each Add raises a list change.
            List.Clear();

            foreach (var item in model.Items)
            {
                List.Add(item);
            }
        }

        public void Reload()
        {            
            Model.Invalidate();
            ((FilterModel)Model).Load(true);
        }

        protected override object GetDataSource()
        {
            return List;
        }

        public override void AddEdit(RepositoryItem editor)
        {
            base.AddEdit(editor);

            // The editor must be a lookup edit, otherwise the cast throws. Its value member is the
            // item Id, and its display column comes from DisplayMember.
            var combo = (RepositoryItemLookUpEditBase)editor;

            combo.Name = ((FilterModel)Model).QueryBuilder.Query.TabellenName;
            combo.DataSource = List;
            combo.DisplayMember = this.DisplayMember;
            combo.ValueMember = "Id";
            combo.NullText = ml.ml_string(1694, "<alle>");
        }
    }
}
