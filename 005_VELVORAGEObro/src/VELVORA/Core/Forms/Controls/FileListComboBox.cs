using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Lists the files that match Suchmuster ("*.rtf", several joined by ';') in the folders of Pfad (joined by
    /// ';'), shown by their name (MitEndung: with extension, MitPfad: with folder). Where folders hold files of the
    /// same name, the one in the earlier folder is listed. The list is read when the control is created, again
    /// whenever Pfad or Suchmuster changes after that, and by Requery.
    /// </summary>
    public class FileListComboBox : TextCompletionComboBox
    {
        /// <summary>
        /// An item of the list: the file's full path, shown by its name.
        /// </summary>
        public class DateiInformation
        {
            private readonly string anzeige;

            public DateiInformation(string datei, bool mitPfad, bool mitEndung)
            {
                Datei = datei;
                anzeige = mitEndung ? Path.GetFileName(datei) : Path.GetFileNameWithoutExtension(datei);
                if (mitPfad)
                    anzeige = Path.Combine(Path.GetDirectoryName(datei) ?? "", anzeige);
            }

            public string Datei { get; }

            public override string ToString() => anzeige;
        }

        private string pfad = "";
        private string suchmuster = "*.*";
        private bool mitPfad;
        private bool mitEndung = true;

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

        [DefaultValue(false)]
        public bool MitPfad
        {
            get => mitPfad;
            set
            {
                mitPfad = value;
                if (Created)
                    Einlesen();
            }
        }

        [DefaultValue(true)]
        public bool MitEndung
        {
            get => mitEndung;
            set
            {
                mitEndung = value;
                if (Created)
                    Einlesen();
            }
        }

        /// <summary>
        /// Reads the list of files again.
        /// </summary>
        public void Requery()
        {
            Einlesen();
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
                            dateien.Add(new DateiInformation(datei, mitPfad, mitEndung));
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
