/*
 * Event arguments that carry a repository item and a foreign-key name, both set once in the
 * constructor.
 */
using System;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors {

    public class RepositoryInfoArgs : EventArgs {
        public RepositoryItem Item { get; private set; }
        public string ForeignKey { get; private set; }

        public RepositoryInfoArgs(RepositoryItem item, string foreignKey) {
            Item = item;
            this.ForeignKey = foreignKey;
        }
    }

}
