/*
 * Details-mode ListView of duplicate-address clusters, with one line per cluster showing address,
 * street, postcode, town and search values.
 */
using System.Windows.Forms;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ClusterListView : ListView
    {
        private System.Windows.Forms.ColumnHeader columnHeaderAdresse;
        private System.Windows.Forms.ColumnHeader columnHeaderStrasse;
        private System.Windows.Forms.ColumnHeader columnHeaderPLZ;
        private System.Windows.Forms.ColumnHeader columnHeaderOrt;
        private System.Windows.Forms.ColumnHeader columnHeaderName;

        public ClusterListView()
        {
            // Single selection with full-row highlight, and the selection stays visible when the
            // list loses focus.
            this.MultiSelect = false;
            this.FullRowSelect = true;
            this.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.LabelEdit = false;
            this.View = View.Details;
            this.HideSelection = false;

            this.columnHeaderAdresse = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStrasse = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPLZ = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrt = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.Columns.Add(columnHeaderAdresse);
            this.Columns.Add(columnHeaderStrasse);
            this.Columns.Add(columnHeaderPLZ);
            this.Columns.Add(columnHeaderOrt);
            this.Columns.Add(columnHeaderName);

            this.columnHeaderAdresse.Text = "Adresse";
            this.columnHeaderStrasse.Text = "Straße";
            this.columnHeaderPLZ.Text = ml.ml_string(1474, "Plz");
            this.columnHeaderOrt.Text = ml.ml_string(494, "Ort");
            this.columnHeaderName.Text = ml.ml_string(2403, "Suchwerte");
        }

        /// <summary>
        /// Replaces all items with one per cluster, taken from that cluster's last row; the item's
        /// Tag keeps the cluster so a selection can be mapped back to it. BeginUpdate and EndUpdate
        /// keep the list from repainting per item. Example: a cluster with three rows shows the
        /// values of Rows[2].
        /// </summary>
        public void SetCluster(GBAdressDubletten.Cluster[] clusters)
        {
            this.BeginUpdate();
            this.Items.Clear();

            int zeilennr;
            foreach (GBAdressDubletten.Cluster cluster in clusters)
            {
                zeilennr = cluster.Rows.Length - 1;
                ListViewItem item =
                        new ListViewItem(cluster.Rows[zeilennr]["Adresse"] as string);
                item.Tag = cluster;
                item.SubItems.Add(cluster.Rows[zeilennr]["Strasse_original"] as string);
                item.SubItems.Add(cluster.Rows[zeilennr]["Plz_original"] as string);
                item.SubItems.Add(cluster.Rows[zeilennr]["Ort_original"] as string);
                item.SubItems.Add(cluster.Rows[zeilennr]["Name"] as string);
                this.Items.Add(item);
            }

            // A width of -1 sizes each column to its longest item text.
            this.columnHeaderAdresse.Width = -1;
            this.columnHeaderStrasse.Width = -1;
            this.columnHeaderPLZ.Width = -1;
            this.columnHeaderOrt.Width = -1;
            this.columnHeaderName.Width = -1;

            this.EndUpdate();
        }
    }
}
