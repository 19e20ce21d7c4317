using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Lists the files that match Suchmuster ("*.rtf", several joined by ';') in the folders of Pfad (joined by
    /// ';'). Where folders hold files of the same name, the one in the earlier folder is listed. The list is read
    /// when the control is created and again whenever Pfad or Suchmuster changes after that.
    /// </summary>
    public class FileListComboBox : TextCompletionComboBox
    {
        /// <summary>
        /// An item of the list: the file's full path, shown by its name.
        /// </summary>
        public class DateiInformation
        {
            public DateiInformation(string datei)
            {
                Datei = datei;
            }

            public string Datei { get; }

            public override string ToString() => Path.GetFileName(Datei);
        }

        private string pfad = "";
        private string suchmuster = "*.*";

        [DefaultValue("")]
        public virtual string Pfad
        {
            get => pfad;
            set
            {
                pfad = value ?? "";
                if (Created)
                    Einlesen();
            }
        }

        [DefaultValue("*.*")]
        public string Suchmuster
        {
            get => suchmuster;
            set
            {
                suchmuster = string.IsNullOrEmpty(value) ? "*.*" : value;
                if (Created)
                    Einlesen();
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Einlesen();
        }

        private void Einlesen()
        {
            HashSet<string> namen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<DateiInformation> dateien = new List<DateiInformation>();
            foreach (string verzeichnis in pfad.Split(';').Where(v => v.Trim().Length > 0))
            {
                if (!Directory.Exists(verzeichnis))
                    continue;
                foreach (string muster in suchmuster.Split(';').Where(m => m.Trim().Length > 0))
                {
                    foreach (string datei in Directory.GetFiles(verzeichnis, muster.Trim()).OrderBy(d => d, StringComparer.CurrentCultureIgnoreCase))
                    {
                        if (namen.Add(Path.GetFileName(datei)))
                            dateien.Add(new DateiInformation(datei));
                    }
                }
            }

            BeginUpdate();
            try
            {
                Items.Clear();
                Items.AddRange(dateien.ToArray());
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
