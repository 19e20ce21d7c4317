/*
 * Finds groups of possibly duplicate addresses and merges a chosen group into one surviving
 * address. A search loads a normalized address table, sorts it by the ticked address columns and
 * collects runs of equal rows into clusters. Each cluster is then split by shared name words, at
 * the percentage set on the slider, into sub-clusters. Sub-clusters whose addresses all lie under
 * the same top-level address are dropped. The cluster list drives the address tree, and the merge
 * command re-evaluates whenever the tab changes or a tree item is checked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Search-and-merge control. The search tab holds the comparison options and the result tab
    /// holds the cluster list and the address tree.
    /// </summary>
    public class GBAdressDubletten : GBControl
    {
        /// <summary>
        /// A set of table rows judged to be duplicates, together with the column names they were
        /// matched on.
        /// </summary>
        public class Cluster
        {
            /// <summary>
            /// Rows of the underlying normalized table. Sub-clusters take theirs from the parent's
            /// array, so a sub-cluster never holds a row the parent lacks.
            /// </summary>
            public readonly DataRow[] Rows;
            public readonly string[] Spalten;
            /// <summary>
            /// Maps each row's ID to the name words that matched. It is null for clusters built
            /// only from address columns.
            /// </summary>
            public readonly Hashtable ÜbereinstimmungsHash;

            public Cluster(DataRow[] rows, string[] spalten) : this(rows, spalten, null)
            { }

            public Cluster(DataRow[] rows, string[] spalten, Hashtable übereinstimmungsHash)
            {
                this.Rows = rows;
                this.Spalten = spalten;
                this.ÜbereinstimmungsHash = übereinstimmungsHash;
            }

            /// <summary>
            /// Number of name words that must match, as a percentage of the word count and never
            /// less than one. Math.Round here rounds half to even: 3 words at 50 gives 1.5, which
            /// becomes 2, while 5 words at 50 gives 2.5, which also becomes 2. With 0 percent the
            /// result would be 0, which is raised to 1.
            /// </summary>
            private int getAnzahlZuErkenenderWörter(string[] namen, int unschärfe)
            {
                int anzahl = (int)Math.Round(namen.Length * unschärfe / 100.0f);
                if (anzahl == 0)
                    anzahl = 1;

                return anzahl;
            }

            /// <summary>
            /// Splits this cluster by name similarity at namensUnschärfe percent. Every row whose
            /// name shares enough words with at least one other row opens a sub-cluster made of
            /// itself and all rows matching it. The same group can therefore appear several times,
            /// which the two clean-up passes at the end reduce.
            /// </summary>
            public Cluster[] CreateUnterCluster(int namensUnschärfe, Hashtable idHash)
            {
                // At 0 percent no name comparison is done, and the address-only cluster is
                // returned as it is, with a null match hash.
                if (namensUnschärfe == 0)
                    return new Cluster[] { this };

                ArrayList unterCluster = new ArrayList();
                ArrayList rows = new ArrayList();
                ArrayList gemeinsamesteWörter = new ArrayList();

                foreach (DataRow row in this.Rows)
                {
                    Hashtable übereinstimmungsHash = new Hashtable();
                    rows.Clear();
                    // Names are split on single spaces and empty entries are dropped. A Name that
                    // is not a string, such as DBNull, fails this cast.
                    string[] nameWörter = ((string)row["Name"]).Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    ArrayList nameWörterList = new ArrayList(nameWörter);

                    int emNameWörterCount = getAnzahlZuErkenenderWörter(nameWörter, namensUnschärfe);
                    foreach (DataRow vergleichRow in this.Rows)
                    {
                        if (row == vergleichRow)
                            continue;

                        string[] vergleichNameWörter = ((string)vergleichRow["Name"]).Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Collects the distinct words of the other name that also occur in this
                        // row's name. Each word is counted only once, even if it repeats.
                        gemeinsamesteWörter.Clear();
                        foreach (string wort in vergleichNameWörter)
                            if (nameWörterList.Contains(wort))
                                if (!gemeinsamesteWörter.Contains(wort))
                                    gemeinsamesteWörter.Add(wort);

                        int anzahlZuErkenndeWörter = getAnzahlZuErkenenderWörter(vergleichNameWörter, namensUnschärfe);
                        // The stricter requirement of the two names wins. For example, with 4
                        // words against 2 words at 50 percent, the counts are 2 and 1, so 2 common
                        // words are needed.
                        if (emNameWörterCount > anzahlZuErkenndeWörter)
                            anzahlZuErkenndeWörter = emNameWörterCount;

                        if (gemeinsamesteWörter.Count >= anzahlZuErkenndeWörter)
                        {
                            // The first match also records the row itself, with its full name as
                            // its matched text, so the opening row always leads its sub-cluster.
                            if (rows.Count == 0)
                            {
                                übereinstimmungsHash.Add(row["ID"], string.Join(" ", (string[])nameWörterList.ToArray(typeof(string))));
                                rows.Add(row);
                            }
                            // Looking up the ID keeps a row from being added twice. This assumes
                            // IDs are unique within the cluster.
                            if (!übereinstimmungsHash.Contains(vergleichRow["ID"]))
                            {
                                übereinstimmungsHash.Add(vergleichRow["ID"], string.Join(" ", (string[])gemeinsamesteWörter.ToArray(typeof(string))));
                                rows.Add(vergleichRow);
                            }
                        }
                    }

                    if (rows.Count > 0)
                    {
                        // Sub-clusters show an "Adresse" column first and a "Name" column last,
                        // around the parent's address columns.
                        ArrayList al = new ArrayList(this.Spalten);
                        al.Insert(0, "Adresse");
                        al.Add("Name");
                        Cluster newCluster
                        = new Cluster((DataRow[])rows.ToArray(typeof(DataRow)),
                                      (string[])al.ToArray(typeof(string)),
                                      übereinstimmungsHash);
                        unterCluster.Add(newCluster);
                    }
                }

                // Duplicates are removed before dependent clusters are, so the database walk runs
                // over fewer clusters.
                removeDoppelteFullRowCluster(unterCluster);
                removeClusterMitAbhängigenAdressen(unterCluster);
                return (Cluster[])unterCluster.ToArray(typeof(Cluster));
            }

            /// <summary>
            /// Removes every sub-cluster whose rows all resolve to the same top-level address, for
            /// example a main address listed together with its own sub-addresses. Resolving rows to
            /// their top-level address goes through fillIdHash, which may query the database.
            /// </summary>
            private void removeClusterMitAbhängigenAdressen(ArrayList clusterList)
            {
                Hashtable idHash = new Hashtable();
                for (int i = 0; i < clusterList.Count; i++)
                {
                    Cluster newCluster = (Cluster)clusterList[i];
                    fillIdHash(idHash, newCluster.Rows);

                    // -1 marks both "no root seen yet" and "mixed roots". Any other value left
                    // after the loop means all rows share one root.
                    int kopfID = -1;
                    foreach (DataRow row in newCluster.Rows)
                    {
                        if (kopfID == -1)
                        {
                            kopfID = (int)idHash[row["ID"]];
                        }
                        else
                        {
                            if (kopfID != (int)idHash[row["ID"]])
                            {
                                kopfID = -1;
                                break;
                            }
                        }
                    }
                    if (kopfID != -1)
                    {
                        clusterList.Remove(newCluster);
                        // Stepping the index back is needed because Remove shifts the following
                        // clusters down by one.
                        i--;
                    }
                }
            }

            /// <summary>
            /// Keeps only the first sub-cluster that contains every row of this cluster and drops
            /// later ones of the same size. Because sub-cluster rows are distinct rows of this
            /// cluster, an equal count means the same set of rows.
            /// </summary>
            private void removeDoppelteFullRowCluster(ArrayList clusterList)
            {
                bool gefunden = false;
                for (int i = 0; i < clusterList.Count; i++)
                {
                    Cluster cluster = (Cluster)clusterList[i];
                    if (cluster.Rows.Length == this.Rows.Length)
                    {
                        if (gefunden)
                        {
                            clusterList.Remove(cluster);
                            i--;
                        }
                        else
                        {
                            gefunden = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Fills idHash with the top-level address ID for each row of this cluster. That set
            /// covers every row of any sub-cluster built from it. Rows that are already known are
            /// skipped, so repeated calls query the database only once per ID.
            /// </summary>
            private void fillIdHash(Hashtable idHash, DataRow[] rows)
            {
                foreach (DataRow row in this.Rows)
                {
                    if (!idHash.Contains(row["ID"]))
                    {
                        // A row with no parent is its own root. Otherwise the chain of parents is
                        // followed in the database.
                        if (row["#Adresse#übergeordnet"] is DBNull)
                            idHash.Add(row["ID"], row["ID"]);
                        else
                            fillIdHash(idHash, (int)row["ID"]);
                    }
                }
            }

            /// <summary>
            /// Walks up the parent chain of adressID and caches the root for every address it
            /// visits, then returns that root. For example, 7 has parent 3, 3 has parent 1, and 1
            /// has none: this adds 1→1, then 3→1, then 7→1, and returns 1.
            /// </summary>
            private int fillIdHash(Hashtable idHash, int adressID)
            {
                string sql = "SELECT #Adresse#übergeordnet FROM gbadresse WHERE ID=" + adressID.ToString();
                object übergeordnetID = System.DBNull.Value;
                using (OleDbDataReader dr = GBDB.Instance.CreateCommand(sql).ExecuteReader())
                {
                    if (dr.Read())
                        übergeordnetID = dr["#Adresse#übergeordnet"];
                }

                // A missing row, or a parent that is not an int such as DBNull, ends the walk with
                // the address as its own root.
                if (übergeordnetID is int)
                {
                    if (idHash.Contains(übergeordnetID))
                        übergeordnetID = idHash[übergeordnetID];
                    else
                        übergeordnetID = fillIdHash(idHash, (int)übergeordnetID);
                }
                else
                    übergeordnetID = adressID;

                idHash.Add(adressID, übergeordnetID);
                return (int)übergeordnetID;
            }

            /// <summary>
            /// Returns the row IDs in row order. The cast requires every ID to be a boxed int.
            /// </summary>
            public int[] GetIDs()
            {
                ArrayList idList = new ArrayList();
                foreach (DataRow row in this.Rows)
                    idList.Add(row["ID"]);
                return (int[])idList.ToArray(typeof(int));
            }

            /// <summary>
            /// Returns true when every ID and every column of the other cluster also occurs in this
            /// one. Objects that are not clusters fall back to reference equality.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is Cluster == false)
                    return base.Equals(obj);

                Cluster otherCluster = (Cluster)obj;
                ArrayList idList = new ArrayList();
                foreach (DataRow row in this.Rows)
                    idList.Add(row["ID"]);
                bool notEqual = false;
                foreach (DataRow row in otherCluster.Rows)
                {
                    if (!idList.Contains(row["ID"]))
                    {
                        notEqual = true;
                        break;
                    }
                }
                if (!notEqual)
                {
                    ArrayList spaltenList = new ArrayList(this.Spalten);
                    foreach (string spalte in otherCluster.Spalten)
                    {
                        if (!spaltenList.Contains(spalte))
                        {
                            notEqual = true;
                            break;
                        }
                    }
                }
                return !notEqual;
            }

            /// <summary>
            /// Combines the hash codes of the two array instances, not their contents.
            /// </summary>
            public override int GetHashCode()
            {
                return this.Rows.GetHashCode() + this.Spalten.GetHashCode();
            }
        }

        private GBComboBoxAdresse comboAdresse;
        private GBLabel gbLabel9;
        private AdressenTreeListView treeListView1;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxNr;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxNurHauptadressen;
        private GBGroupBox groupBox1;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxOrt;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxPlz;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxStrasse;
        private GBLabel label1;
        /// <summary>
        /// The slider and textBoxProzent mirror each other and together hold the name-match
        /// percentage from 0 to 100.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarName;
        private VELVORA.Core.Forms.Controls.GBIntegerTextBox textBoxProzent;
        private GBLabel label2;
        private GBGroupBox groupBox2;
        private GBTabPage tabPageSuche;
        private GBTabPage tabPageErgebnis;
        private System.Windows.Forms.TabControl tabControl;
        private GBGroupBox groupBox3;
        private System.Windows.Forms.TextBox textBoxWortfilter;
        private GBGroupBox groupBox4;
        /// <summary>
        /// Selecting an entry loads that cluster's addresses into treeListView1.
        /// </summary>
        private ClusterListView listBoxCluster;
        private VELVORA.Core.Forms.GBPanel panel1;
        private VELVORA.Core.Forms.Controls.GBSplitterInvisible splitter1;
        private GBLabel label3;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxAuchArchivierte;
        private System.ComponentModel.IContainer components;

        public GBAdressDubletten()
        {
            InitializeComponent();
            // Default name-match percentage.
            this.textBoxProzent.Value = 50;

            // The command binding and help link need FormDetail, so they are set up once the
            // handle exists.
            this.HandleCreated += GBAdressDubletten_HandleCreated_AddCommandBinding;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Reuses the form's refresh button as the search button for this control.
            var barButtonItem = FormDetail.MenuManager.barButtonItemAktualisieren;
            barButtonItem.Caption = "Suchen";
            barButtonItem.ImageOptions.Image = Icons16.Search_16x16;
            barButtonItem.Command = new DefaultCommand((_) => suchen_Click(this, EventArgs.Empty));
        }

        private void GBAdressDubletten_HandleCreated_AddCommandBinding(object sender, EventArgs e)
        {
            // Unsubscribing first means a re-created handle does not bind a second merge command
            // or add a second help handler.
            HandleCreated -= GBAdressDubletten_HandleCreated_AddCommandBinding;

            BindVerschmelzenCommand();

            FormDetail.HelpUri.CustomHelpUri += (_, b) => b.Uri = "AdressDubletten/AdressDubletten.htm";
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdressDubletten));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.gbLabel9 = new GBLabel();
            this.tabPageSuche = new GBTabPage();
            this.groupBox3 = new GBGroupBox();
            this.textBoxWortfilter = new System.Windows.Forms.TextBox();
            this.groupBox2 = new GBGroupBox();
            this.checkBoxNurHauptadressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBoxAuchArchivierte = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.groupBox1 = new GBGroupBox();
            this.label2 = new GBLabel();
            this.textBoxProzent = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.trackBarName = new System.Windows.Forms.TrackBar();
            this.label1 = new GBLabel();
            this.checkBoxOrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBoxPlz = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBoxStrasse = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBoxNr = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.comboAdresse = new GBComboBoxAdresse();
            this.tabPageErgebnis = new GBTabPage();
            this.splitter1 = new VELVORA.Core.Forms.Controls.GBSplitterInvisible();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.label3 = new GBLabel();
            this.treeListView1 = new AdressenTreeListView();
            this.groupBox4 = new GBGroupBox();
            this.listBoxCluster = new ClusterListView();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSuche.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNurHauptadressen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAuchArchivierte.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxOrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxPlz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStrasse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNr.Properties)).BeginInit();
            this.tabPageErgebnis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbLabel9
            // 
            this.gbLabel9.Appearance.Options.UseTextOptions = true;
            this.gbLabel9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel9.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;            
            resources.ApplyResources(this.gbLabel9, "gbLabel9");
            this.gbLabel9.Name = "gbLabel9";
            // 
            // tabPageSuche
            // 
            this.tabPageSuche.Controls.Add(this.groupBox3);
            this.tabPageSuche.Controls.Add(this.groupBox2);
            this.tabPageSuche.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPageSuche, "tabPageSuche");
            this.tabPageSuche.Name = "tabPageSuche";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxWortfilter);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            // 
            // textBoxWortfilter
            // 
            resources.ApplyResources(this.textBoxWortfilter, "textBoxWortfilter");
            this.textBoxWortfilter.Name = "textBoxWortfilter";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxNurHauptadressen);
            this.groupBox2.Controls.Add(this.checkBoxAuchArchivierte);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            // 
            // checkBoxNurHauptadressen
            // 
            this.checkBoxNurHauptadressen.Checked = true;
            resources.ApplyResources(this.checkBoxNurHauptadressen, "checkBoxNurHauptadressen");
            this.checkBoxNurHauptadressen.Name = "checkBoxNurHauptadressen";
            this.checkBoxNurHauptadressen.Properties.Caption = resources.GetString("checkBoxNurHauptadressen.Properties.Caption");
            this.checkBoxNurHauptadressen.Properties.ValueGrayed = false;
            this.checkBoxNurHauptadressen.ThreeState = false;
            this.checkBoxNurHauptadressen.UseVisualStyleBackColor = false;
            // 
            // checkBoxAuchArchivierte
            // 
            this.checkBoxAuchArchivierte.Checked = false;
            resources.ApplyResources(this.checkBoxAuchArchivierte, "checkBoxAuchArchivierte");
            this.checkBoxAuchArchivierte.Name = "checkBoxAuchArchivierte";
            this.checkBoxAuchArchivierte.Properties.Caption = resources.GetString("checkBoxAuchArchivierte.Properties.Caption");
            this.checkBoxAuchArchivierte.Properties.ValueGrayed = false;
            this.checkBoxAuchArchivierte.ThreeState = false;
            this.checkBoxAuchArchivierte.UseVisualStyleBackColor = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxProzent);
            this.groupBox1.Controls.Add(this.trackBarName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.checkBoxOrt);
            this.groupBox1.Controls.Add(this.checkBoxPlz);
            this.groupBox1.Controls.Add(this.checkBoxStrasse);
            this.groupBox1.Controls.Add(this.checkBoxNr);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxProzent
            // 
            resources.ApplyResources(this.textBoxProzent, "textBoxProzent");
            this.textBoxProzent.Name = "textBoxProzent";
            this.textBoxProzent.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.textBoxProzent.TextChanged += new System.EventHandler(this.textBoxProzent_TextChanged);
            // 
            // trackBarName
            // 
            this.trackBarName.LargeChange = 10;
            resources.ApplyResources(this.trackBarName, "trackBarName");
            this.trackBarName.Maximum = 100;
            this.trackBarName.Name = "trackBarName";
            this.trackBarName.TickFrequency = 10;
            this.trackBarName.Scroll += new System.EventHandler(this.trackBarName_Scroll);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxOrt
            // 
            this.checkBoxOrt.Checked = true;
            resources.ApplyResources(this.checkBoxOrt, "checkBoxOrt");
            this.checkBoxOrt.Name = "checkBoxOrt";
            this.checkBoxOrt.Properties.Caption = resources.GetString("checkBoxOrt.Properties.Caption");
            this.checkBoxOrt.Properties.ValueGrayed = false;
            this.checkBoxOrt.ThreeState = false;
            this.checkBoxOrt.UseVisualStyleBackColor = false;
            // 
            // checkBoxPlz
            // 
            this.checkBoxPlz.Checked = false;

            resources.ApplyResources(this.checkBoxPlz, "checkBoxPlz");
            this.checkBoxPlz.Name = "checkBoxPlz";
            this.checkBoxPlz.Properties.Caption = resources.GetString("checkBoxPlz.Properties.Caption");
            this.checkBoxPlz.Properties.ValueGrayed = false;
            this.checkBoxPlz.ThreeState = false;
            this.checkBoxPlz.UseVisualStyleBackColor = false;
            // 
            // checkBoxStrasse
            // 
            this.checkBoxStrasse.Checked = true;
            resources.ApplyResources(this.checkBoxStrasse, "checkBoxStrasse");
            this.checkBoxStrasse.Name = "checkBoxStrasse";
            this.checkBoxStrasse.Properties.Caption = resources.GetString("checkBoxStrasse.Properties.Caption");
            this.checkBoxStrasse.Properties.ValueGrayed = false;
            this.checkBoxStrasse.ThreeState = false;
            this.checkBoxStrasse.UseVisualStyleBackColor = false;
            // 
            // checkBoxNr
            // 
            this.checkBoxNr.Checked = false;
            resources.ApplyResources(this.checkBoxNr, "checkBoxNr");
            this.checkBoxNr.Name = "checkBoxNr";
            this.checkBoxNr.Properties.Caption = resources.GetString("checkBoxNr.Properties.Caption");
            this.checkBoxNr.Properties.ValueGrayed = false;
            this.checkBoxNr.ThreeState = false;
            this.checkBoxNr.UseVisualStyleBackColor = false;
            // 
            // comboAdresse
            // 
            resources.ApplyResources(this.comboAdresse, "comboAdresse");
            this.comboAdresse.BackColor = System.Drawing.SystemColors.Window;
            this.comboAdresse.Name = "comboAdresse";
            // 
            // tabPageErgebnis
            // 
            this.tabPageErgebnis.Controls.Add(this.splitter1);
            this.tabPageErgebnis.Controls.Add(this.panel1);
            this.tabPageErgebnis.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.tabPageErgebnis, "tabPageErgebnis");
            this.tabPageErgebnis.Name = "tabPageErgebnis";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.treeListView1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label3
            // 
            this.label3.Appearance.Options.UseTextOptions = true;
            this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // treeListView1
            // 
            resources.ApplyResources(this.treeListView1, "treeListView1");
            this.treeListView1.CheckBoxes = VELVORA.Core.Forms.CheckBoxesTypes.UncheckedOnly;
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListView1.Comparer = treeListViewItemCollectionComparer1;
            this.treeListView1.ExpandMethod = VELVORA.Core.Forms.TreeListViewExpandMethod.ExpandAll;
            this.treeListView1.HideSelection = false;
            this.treeListView1.MultiSelect = false;
            this.treeListView1.Name = "treeListView1";
            this.treeListView1.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.listBoxCluster);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            // 
            // listBoxCluster
            // 
            resources.ApplyResources(this.listBoxCluster, "listBoxCluster");
            this.listBoxCluster.FullRowSelect = true;
            this.listBoxCluster.HideSelection = false;
            this.listBoxCluster.MultiSelect = false;
            this.listBoxCluster.Name = "listBoxCluster";
            this.listBoxCluster.UseCompatibleStateImageBehavior = false;
            this.listBoxCluster.View = System.Windows.Forms.View.Details;
            this.listBoxCluster.SelectedIndexChanged += new System.EventHandler(this.listBoxCluster_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSuche);
            this.tabControl.Controls.Add(this.tabPageErgebnis);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // GBAdressDubletten
            // 
            this.Controls.Add(this.tabControl);
            this.Name = "GBAdressDubletten";
            resources.ApplyResources(this, "$this");
            this.tabPageSuche.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNurHauptadressen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAuchArchivierte.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxOrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxPlz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStrasse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxNr.Properties)).EndInit();
            this.tabPageErgebnis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Events

        /// <summary>
        /// Runs the whole search: it normalizes the addresses, builds address clusters, splits them
        /// by name, and shows the result. The wait dialog is hidden in finally, even when a step
        /// throws.
        /// </summary>
        private void suchen_Click(object sender, System.EventArgs e)
        {
            // With no column ticked there would be nothing to group by, so the search stops before
            // the wait dialog appears.
            if (checkBoxNr.CheckState == CheckState.Unchecked &&
                checkBoxOrt.CheckState == CheckState.Unchecked &&
                checkBoxStrasse.CheckState == CheckState.Unchecked &&
                checkBoxPlz.CheckState == CheckState.Unchecked)
            {
                ErrorMessage(ml.ml_string(1910, "Wählen Sie bitte die entsprechenden Vergleichsoptionen aus."));
                return;
            }
            try
            {
                WaitController.Show("Adressdubletten", "Suchen..");

                AdressNormalisierer ad = new AdressNormalisierer();
                ds = new DataSet();

                bool stammdatenbestand = checkBoxNurHauptadressen.CheckState == CheckState.Checked;
                // The state of the Nr check box is passed as the ohneHausnummer argument.
                bool ohneHausnummer = checkBoxNr.CheckState == CheckState.Checked;

                var table = ad.GetNormalizedTable(
                    textBoxWortfilter.Text,
                    stammdatenbestand,
                    ohneHausnummer,
                    checkBoxAuchArchivierte.CheckState == CheckState.Checked,
                    row => AdressDataManager.GetAdressName(row, null));

                table.Columns.Add("Übereinstimmungen", typeof(string));

                ArrayList newClusterListe = createClusterList(table);

                Cluster[] clusterArr = (Cluster[])newClusterListe.ToArray(typeof(Cluster));

                newClusterListe.Clear();
                Hashtable übereinstimmungsHash = new Hashtable();
                // A single hash is passed to every cluster's split.
                foreach (Cluster cluster in clusterArr)
                {
                    Cluster[] unterCluster = cluster.CreateUnterCluster(trackBarName.Value, übereinstimmungsHash);
                    newClusterListe.AddRange(unterCluster);
                }
                treeListView1.Items.Clear();
                listBoxCluster.Items.Clear();
                listBoxCluster.SetCluster((Cluster[])newClusterListe.ToArray(typeof(Cluster)));

                // Selecting the first entry raises SelectedIndexChanged, which fills the address
                // tree.
                if (listBoxCluster.Items.Count != 0)
                    listBoxCluster.Items[0].Selected = true;

                // Switching tabs also raises the tab's SelectedIndexChanged, which makes the merge
                // command re-check whether it can run.
                tabControl.SelectedTab = tabPageErgebnis;
                listBoxCluster.Focus();
            }
            finally
            {
                WaitController.Hide();
            }
        }

        /// <summary>
        /// The merge button is enabled only when the form's own merge command allows it and
        /// CanVerschmelzen holds. Because CanVerschmelzen depends on the current tab and the
        /// checked items, both events re-raise CanExecuteChanged.
        /// </summary>
        private void BindVerschmelzenCommand()
        {
            var formDetail = FormDetail;
            var command = new DefaultCommand(
                (o) => AdressenVerschmelzen(),
                (o) => formDetail.MergeCommand.CanExecute(o) &&
                                                 CanVerschmelzen());
            tabControl.SelectedIndexChanged += (_, __) => command.RaiseCanExecuteChanged();
            formDetail.MenuManager.barButtonItemVerschmelzen.Command = command;
            treeListView1.ItemChecked += (_, __) => command.RaiseCanExecuteChanged();
        }

        bool CanVerschmelzen()
        {
            if (tabControl.SelectedTab != tabPageErgebnis)
                return false;
            var checkedItems = treeListView1.CheckedItems;
            // At least two addresses must be checked before there is anything to merge.
            return checkedItems is object && checkedItems.Length > 1;
        }

        /// <summary>
        /// Merges the checked addresses into the selected one. On success, the current cluster
        /// entry is removed from the list and the next one is selected.
        /// </summary>
        void AdressenVerschmelzen()
        {
            var checkedItems = treeListView1.CheckedItems;

            if (checkedItems == null || checkedItems.Length == 0)
            {
                ErrorMessage(ml.ml_string(1913, "Bitte wählen Sie die zu verschmelzenden Adressen (rotes Kreuz) aus."));
                return;
            }
            if (treeListView1.SelectedItems.Count == 0)
            {
                ErrorMessage(ml.ml_string(1915, "Bitte selektieren Sie (grünes Häkchen) die bleibende Adresse."));
                return;
            }
            AdressTreeListViewItem selItem = treeListView1.SelectedItems[0] as AdressTreeListViewItem;
            ArrayList verschmelzenAdressen = new ArrayList();
            int adressID = selItem.ID;

            // The selected address may also be checked. verschmelzeAdressen skips it.
            foreach (AdressTreeListViewItem item in checkedItems)
            {
                verschmelzenAdressen.Add(item.ID);
            }

            if (verschmelzeAdressen(selItem.ID, verschmelzenAdressen))
            {
                int selIndex = -1;
                foreach (int index in listBoxCluster.SelectedIndices)
                {
                    selIndex = index;
                    listBoxCluster.Items.RemoveAt(index);
                }
                // Moves the selection to the entry that slid into the removed slot, or to the new
                // last entry. For example, removing index 4 of 5 leaves 4 entries, so index 3 is
                // selected. With MultiSelect off, at most one index is removed.
                if (selIndex == listBoxCluster.Items.Count)
                    selIndex--;

                if (selIndex >= 0)
                    listBoxCluster.Items[selIndex].Selected = true;
            }
        }

        /// <summary>
        /// Scroll fires only when the user moves the slider, so writing the value back from the
        /// text box does not loop.
        /// </summary>
        private void trackBarName_Scroll(object sender, System.EventArgs e)
        {
            textBoxProzent.Value = trackBarName.Value;
        }

        private void listBoxCluster_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // When the selection is cleared, the tree keeps showing the previous cluster.
            if (listBoxCluster.SelectedItems.Count == 1)
            {
                Cluster cluster = listBoxCluster.SelectedItems[0].Tag as Cluster;
                if (cluster != null)
                {
                    int[] ids = cluster.GetIDs();
                    // For address-only clusters the match hash is null.
                    treeListView1.SetAdressIDs(ids, cluster.ÜbereinstimmungsHash);
                }
            }
        }

        #endregion

        #region privat

        private int[] getIDs(System.Data.DataTable table)
        {
            ArrayList id = new ArrayList();
            if (table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    id.Add(row["ID"]);
                }
            }
            return (int[])id.ToArray(typeof(int));
        }

        /// <summary>
        /// Asks for confirmation, then merges each ID into adressID, one at a time. It stops and
        /// returns false at the first failed merge or if the question is declined. Merges that
        /// already ran stay done in this method.
        /// </summary>
        private bool verschmelzeAdressen(int adressID, ArrayList meltIDs)
        {
            if (!CoreFactory.CreateUserCommunicator(null).Question((base.Name), ml.ml_string(1916, "Adressen wirklich verschmelzen?"),
                true, null))
                return false;

            try
            {
                WaitController.Show("Adressdubletten", "Verschmelzen..");
                foreach (int id in meltIDs)
                {
                    if (id == adressID)
                        continue;

                    MergeObjekt merge = new MergeObjekt("Adresse", id, null, this.DbConnector);
                    if (!merge.executeMerge(adressID, false, false))
                        return false;
                }
            }
            finally
            {
                WaitController.Hide();
            }
            return true;
        }

        /// <summary>
        /// Appends a column to the view's sort expression. For example, "Strasse" followed by "Plz"
        /// becomes "Strasse, Plz".
        /// </summary>
        private void addViewSort(System.Data.DataView view, string spaltenName)
        {
            if (view.Sort.Length == 0)
                view.Sort = spaltenName;
            else
                view.Sort = view.Sort + ", " + spaltenName;
        }

        /// <summary>
        /// True when every listed column holds equal values, compared with Equals. DBNull equals
        /// DBNull, so two empty fields count as a match.
        /// </summary>
        private bool vergleicheClusterSpalten(DataRow row, DataRow aktuelleRow, string[] clusterSpalten)
        {
            int gleich = 0;
            foreach (string sp in clusterSpalten)
            {
                if (row[sp].Equals(aktuelleRow[sp]))
                    gleich++;
            }
            return gleich == clusterSpalten.Length;
        }

        /// <summary>
        /// Sorts the view by the ticked columns, in the order Strasse, Hausnummer, Plz, Ort, so
        /// that equal rows lie next to each other. It then scans the view once and turns each run
        /// of two or more equal rows into a cluster. For example, sorted values A, A, B, C, C, C
        /// give [A, A] and [C, C, C], and B is dropped.
        /// </summary>
        private ArrayList createClusterList(System.Data.DataTable table)
        {
            System.Data.DataView dataView = new System.Data.DataView(table);
            ArrayList clusterSpalten = new ArrayList();

            bool clusterStrasse = this.checkBoxStrasse.CheckState == CheckState.Checked;
            bool clusterNr = this.checkBoxNr.CheckState == CheckState.Checked;
            bool clusterPlz = this.checkBoxPlz.CheckState == CheckState.Checked;
            bool clusterOrt = this.checkBoxOrt.CheckState == CheckState.Checked;
            string strasseSpalte = "Strasse";
            string nrSpalte = "Hausnummer";
            string plzSpalte = "Plz";
            string ortSpalte = "Ort";

            if (clusterStrasse)
                clusterSpalten.Add(strasseSpalte);
            if (clusterNr)
                clusterSpalten.Add(nrSpalte);
            if (clusterPlz)
                clusterSpalten.Add(plzSpalte);
            if (clusterOrt)
                clusterSpalten.Add(ortSpalte);

            foreach (string spalte in clusterSpalten)
                addViewSort(dataView, spalte);

            string[] clusterSpaltenArr = (string[])clusterSpalten.ToArray(typeof(string));

            DataRowView aktuelleRow = null;
            ArrayList datensatz = new ArrayList();
            ArrayList clusterList = new ArrayList();
            for (int i = 0; i < dataView.Count; i++)
            {
                DataRowView row = dataView[i];
                if (aktuelleRow != null && vergleicheClusterSpalten(row.Row, aktuelleRow.Row, clusterSpaltenArr))
                {
                    datensatz.Add(row.Row);
                }
                else
                {
                    // A row that differs from the run closes it, and a run of length one is
                    // discarded.
                    if (datensatz.Count > 1)
                    {
                        Cluster newCluster = new Cluster((DataRow[])datensatz.ToArray(typeof(DataRow)),
                            clusterSpaltenArr);
                        clusterList.Add(newCluster);
                    }
                    datensatz.Clear();

                    aktuelleRow = row;
                    datensatz.Add(aktuelleRow.Row);
                }
            }
            // Flushes the last run, which the loop never closes itself.
            if (datensatz.Count > 1)
            {
                Cluster newCluster = new Cluster((DataRow[])datensatz.ToArray(typeof(DataRow)),
                    clusterSpaltenArr);
                clusterList.Add(newCluster);
            }

            return clusterList;
        }


        /// <summary>
        /// Keeps the text box within 0 to 100 and copies valid values to the slider. The slider's
        /// Maximum is 100 and its Minimum is the default of 0, so setting Value never goes out of
        /// range.
        /// </summary>
        private void textBoxProzent_TextChanged(object sender, System.EventArgs e)
        {
            // A lone minus sign is an incomplete number and is left alone until more is typed.
            if ("-".Equals(textBoxProzent.Text))
                return;

            int value = textBoxProzent.Value;
            // Out-of-range values are clamped and the method returns without touching the slider
            // in this call.
            if (value > 100)
            {
                textBoxProzent.Value = 100;
                return;
            }

            if (value < 0)
            {
                textBoxProzent.Value = 0;
                return;
            }

            trackBarName.Value = textBoxProzent.Value;
        }

        #endregion
    }
}
