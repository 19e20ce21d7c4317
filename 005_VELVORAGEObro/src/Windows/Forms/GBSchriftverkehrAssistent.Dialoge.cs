using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SchriftNET;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GBSchriftverkehrAssistent
    {
        /// <summary>
        /// Answers the questions of a template. The answer goes to Result; the return value is 1
        /// for OK or yes, 0 for no and -1 for cancel.
        /// <list type="bullet">
        /// <item>Titel: the title of the letter (window caption),</item>
        /// <item>Hinweis, Fehler: a message,</item>
        /// <item>Frage: yes or no,</item>
        /// <item>Eingabe: a text (Parameter[0] the default),</item>
        /// <item>DatumAuswahl: a date (Parameter[0] the default),</item>
        /// <item>Auswahl, Idauswahl: a row of the table GB + Parameter[0], limited by the where
        /// condition Parameter[1]; the result is its ID,</item>
        /// <item>Adressauswahl: an address, limited by the where condition Parameter[0],</item>
        /// <item>Anlage: files to attach; the result lists their names, one a line.</item>
        /// </list>
        /// </summary>
        public int OnDialog(DialogEventParameters p)
        {
            var parameter = p.Parameter ?? new string[0];
            string Parameter(int i) => parameter.Length > i ? parameter[i] : null;

            switch (p.DialogTyp)
            {
                case DialogEventParameters.DialogTypen.Titel:
                    Text = p.Hinweis;
                    hasTitel = true;
                    return 1;

                case DialogEventParameters.DialogTypen.Hinweis:
                    Hinweis(p.Hinweis);
                    return 1;

                case DialogEventParameters.DialogTypen.Fehler:
                    Protokoll(p.Hinweis);
                    MessageBox.Show(DialogOwner, p.Hinweis, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 1;

                case DialogEventParameters.DialogTypen.Frage:
                    return MessageBox.Show(DialogOwner, p.Hinweis, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? 1 : 0;

                case DialogEventParameters.DialogTypen.DatumAuswahl:
                    return Antwort(p, EingabeDialog.DatumEingabe(DialogOwner, Text, p.Hinweis, Parameter(0)));

                case DialogEventParameters.DialogTypen.Auswahl:
                case DialogEventParameters.DialogTypen.Idauswahl:
                    {
                        var tabelle = LadeAuswahl("GB" + Parameter(0), Parameter(1));
                        return tabelle == null
                            ? Antwort(p, EingabeDialog.TextEingabe(DialogOwner, Text, p.Hinweis, null))
                            : Antwort(p, EingabeDialog.AuswahlEingabe(DialogOwner, Text, p.Hinweis, tabelle));
                    }

                case DialogEventParameters.DialogTypen.Adressauswahl:
                    return Antwort(p, EingabeDialog.AuswahlEingabe(DialogOwner, Text, p.Hinweis, LadeAuswahl("GBAdresse", Parameter(0))));

                case DialogEventParameters.DialogTypen.Anlage:
                    using (var dialog = new OpenFileDialog { Title = p.Hinweis, Multiselect = true, InitialDirectory = Parameter(0) })
                    {
                        if (dialog.ShowDialog(DialogOwner) != DialogResult.OK)
                            return -1;
                        p.Result = string.Join(Environment.NewLine, dialog.FileNames.Select(System.IO.Path.GetFileName));
                        return 1;
                    }

                default:
                    return Antwort(p, EingabeDialog.TextEingabe(DialogOwner, Text, p.Hinweis, Parameter(0)));
            }
        }

        private IWin32Window DialogOwner => Visible ? this : (IWin32Window)Owner;

        private static int Antwort(DialogEventParameters p, string antwort)
        {
            if (antwort == null)
                return -1;
            p.Result = antwort;
            return 1;
        }

        /// <summary>
        /// The rows of an existing table (ID and a display text), or null when there is no such
        /// table. The where condition comes from the template.
        /// </summary>
        private static DataTable LadeAuswahl(string tabelle, string bedingung)
        {
            if (string.IsNullOrEmpty(tabelle) || GBDB.Instance.ExecuteScalar<object>("select object_id(?)", tabelle) is DBNull)
                return null;

            var table = new DataTable();
            var sql = "select * from [" + tabelle.Replace("]", "]]") + "]" + (string.IsNullOrWhiteSpace(bedingung) ? string.Empty : " where " + bedingung);
            using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// The small input dialogs of the assistant: a text, a date, a row of a table.
        /// </summary>
        private class EingabeDialog : OkCancelFormOld
        {
            private EingabeDialog(string titel, string hinweis, Control eingabe)
            {
                Text = titel;
                StartPosition = FormStartPosition.CenterParent;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ClientSize = new Size(420, eingabe is ListBox ? 300 : 110);

                var label = new Label { Text = hinweis, Location = new Point(8, 8), Size = new Size(ClientSize.Width - 16, 32) };
                eingabe.Location = new Point(8, 44);
                eingabe.Size = new Size(ClientSize.Width - 16, eingabe is ListBox ? buttonOk.Top - 52 : eingabe.Height);
                eingabe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | (eingabe is ListBox ? AnchorStyles.Bottom : 0);
                Controls.Add(label);
                Controls.Add(eingabe);
            }

            public static string TextEingabe(IWin32Window owner, string titel, string hinweis, string vorgabe)
            {
                var textBox = new TextBox { Text = vorgabe ?? string.Empty };
                using (var dialog = new EingabeDialog(titel, hinweis, textBox))
                    return dialog.ShowDialog(owner) == DialogResult.OK ? textBox.Text : null;
            }

            public static string DatumEingabe(IWin32Window owner, string titel, string hinweis, string vorgabe)
            {
                var picker = new DateTimePicker { Format = DateTimePickerFormat.Short };
                if (DateTime.TryParse(vorgabe, out var datum))
                    picker.Value = datum;
                using (var dialog = new EingabeDialog(titel, hinweis, picker))
                    return dialog.ShowDialog(owner) == DialogResult.OK ? picker.Value.ToShortDateString() : null;
            }

            /// <summary>
            /// Shows each row by its name (Name, Kurzname or else all its texts) and returns the ID
            /// of the chosen one; a double click chooses as OK does.
            /// </summary>
            public static string AuswahlEingabe(IWin32Window owner, string titel, string hinweis, DataTable tabelle)
            {
                var listBox = new ListBox { IntegralHeight = false };
                foreach (DataRow row in tabelle.Rows)
                    listBox.Items.Add(new Eintrag(row));
                using (var dialog = new EingabeDialog(titel, hinweis, listBox))
                {
                    listBox.DoubleClick += (sender, e) => { if (listBox.SelectedItem != null) dialog.DialogResult = DialogResult.OK; };
                    return dialog.ShowDialog(owner) == DialogResult.OK && listBox.SelectedItem is Eintrag eintrag ? eintrag.Id : null;
                }
            }

            private class Eintrag
            {
                private readonly string text;

                public Eintrag(DataRow row)
                {
                    var table = row.Table;
                    Id = table.Columns.Contains("ID") ? Convert.ToString(row["ID"]) : Convert.ToString(row[0]);
                    var spalte = new[] { "Name", "Kurzname", "Bezeichnung" }.FirstOrDefault(table.Columns.Contains);
                    text = spalte != null
                        ? Convert.ToString(row[spalte])
                        : string.Join(" ", row.ItemArray.OfType<string>().Where(s => s.Length > 0));
                }

                public string Id { get; }

                public override string ToString() => text;
            }
        }
    }
}
