/*
 * Base for loaders that feed lookup editors. It keeps every added editor until that editor is
 * disposed and reads DataSource from the subclass on each access. DisplayMember defaults to
 * "Name", and ValueMember defaults to the last dot-separated part of the query's ID name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Editors
{
    public abstract class RepositoryItemLoader : IRepositoryItemLoader {

        public StringCollection ForeignColumns { get; protected set; }
        protected List<RepositoryItem> editorList = new List<RepositoryItem>();

        protected abstract object GetDataSource();
        
        public object DataSource => GetDataSource();
        public string DisplayMember { get; set; }
        public LoaderModel Model { get; private set; }
        public string ValueMember { get; set; }

        /// <summary>
        /// The model must be a FilterModel whose query builder has a query, because GetValueMember
        /// reads IDName during construction.
        /// </summary>
        protected RepositoryItemLoader(FilterModel model) {
            Model = model;

            ForeignColumns = new StringCollection();
            DisplayMember = "Name";
            ValueMember = GetValueMember();
        }

        /// <summary>
        /// For example, "C.ID" gives "ID", and a name without a dot is used unchanged.
        /// </summary>
        private string GetValueMember() {
            var idName = ((FilterModel)Model).QueryBuilder.Query.IDName;
            var lastIndex = idName.LastIndexOf(".");
            if (lastIndex > -1) {
                idName = idName.Substring(lastIndex + 1);
            }

            return idName;
        }
        
        public virtual void AddEdit(RepositoryItem editor) {
            editorList.Add(editor);
            editor.Disposed += (_, __) => editorList.Remove(editor);
        }
    }

}
