/*
 * Menu item that opens a file or directory, either through the shell or with a named program,
 * after making sure the directory and file exist. A click goes through OnItemClick, which raises
 * BeforeExecute, calls the virtual Execute with the stored program, path and file, and raises
 * AfterExecute even on failure. Execute resolves the final directory and offers to create a
 * missing directory, from a template tree when one is configured, or an empty file. It then hands
 * over to execute, which builds and starts the process. Subclasses can override Execute or clear
 * autoExcecuteActive to replace this flow.
 */
using System;
using System.Text;
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class ExecuteMenuItem : SuchPfadMenuItem 
    {
        public event EventHandler AfterExecute;
        public event EventHandler BeforeExecute;

        protected string executeProgrammName = string.Empty;
        protected string executePfad = string.Empty;
        protected string executeDatei = string.Empty;

        /// <summary>
        /// When false, clicks do nothing in OnItemClick.
        /// </summary>
        protected bool autoExcecuteActive = true;

        public ExecuteMenuItem(string text, string programmName, string pfad, string datei)
            : base(text)
        {
            // Path and file name are cleaned once here; invalid path characters become spaces.
            this.executePfad = replaceInvalidPathChars(pfad);
            this.executeDatei = replaceInvalidPathChars(datei);
            this.executeProgrammName = programmName;

            this.ItemClick += this.ExecuteMenuItem_ItemClick;
        }

        /// <summary>
        /// Copies the whole tree recursively. File.Copy is called without overwrite, so an existing
        /// target file throws an IOException, which reaches the message box in OnItemClick.
        /// </summary>
        private void copyDirectory(string source, string dest)
        {
            System.IO.Directory.CreateDirectory(dest);
            foreach (string fi in System.IO.Directory.GetFiles(source))
                System.IO.File.Copy(fi, System.IO.Path.Combine(dest, System.IO.Path.GetFileName(fi)));
            foreach (string subdir in System.IO.Directory.GetDirectories(source))
                copyDirectory(subdir, System.IO.Path.Combine(dest, System.IO.Path.GetFileName(subdir)));
        }

        public virtual void Execute(string executeDatei, string executePfad, string executeProgrammName)
        {
            string techTempl = GEObüroMain.GBEinstellungen.TechPfadVorlage;
            //Existiert der Pfad nicht so pruefen ob es einen Ordner mit kompletten Technischen Dateien gibt
            if (techTempl.Length > 0)
            {
                // Asks before copying the template. Answering No leaves the directory missing, so
                // the check further down asks again whether to create an empty one.
                if (!System.IO.Directory.Exists(executePfad) && System.Windows.Forms.MessageBox.Show(
                            GEObüroMain.gbform,
                            string.Format(ML.ml.ml_string(2755, "Das Datenverzeichnis {0} existiert nicht. Soll dieses angelegt werden?"), executePfad),
                            ML.ml.ml_string(2756, "Verzeichnis existiert nicht"),
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                    copyDirectory(techTempl, executePfad);
            }

            if (executeDatei.Length > 0)
            {
                // Moves any directory part of the file name into the path. Example: path
                // "C:\Daten" and file "Plan\a.dwg" give path "C:\Daten\Plan\" and file "a.dwg". A
                // file without a directory part leaves the path as is, plus a trailing separator.
                executePfad = System.IO.Path.Combine(executePfad, System.IO.Path.GetDirectoryName(executeDatei));
                // The separator is needed because path and file are joined below by plain
                // concatenation, not Path.Combine.
                if (!executePfad.EndsWith(new string(System.IO.Path.DirectorySeparatorChar, 1)))
                    executePfad = executePfad + System.IO.Path.DirectorySeparatorChar;
                executeDatei = System.IO.Path.GetFileName(executeDatei);
            }

            // When no file is given, the path is used exactly as passed and is opened as a
            // directory, so nothing is appended to it.
            if (!System.IO.Directory.Exists(executePfad))
            {
                if (System.Windows.Forms.MessageBox.Show(
                            GEObüroMain.gbform,
                            string.Format(ML.ml.ml_string(2757, "Das Verzeichnis {0} existiert nicht. Soll dieses angelegt werden?"), executePfad),
                            ML.ml.ml_string(2756, "Verzeichnis existiert nicht"),
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    System.IO.Directory.CreateDirectory(executePfad);
                }
            }


            // Declining a creation prompt ends here without starting anything.
            if (System.IO.Directory.Exists(executePfad))
            {
                if (executeDatei.Length > 0)
                {
                    if (System.IO.File.Exists(executePfad + executeDatei))
                    {
                        this.execute(executeDatei, executePfad, executeProgrammName);
                        return;
                    }
                    else
                    {
                        if (System.Windows.Forms.MessageBox.Show(
                            GEObüroMain.gbform,
                            string.Format(ML.ml.ml_string(2758, "Die Datei {0} existiert nicht. Soll diese angelegt werden?"), executeDatei),
                            ML.ml.ml_string(2759, "Datei existiert nicht"),
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Creates an empty file so the program or shell has something to open.
                            System.IO.StreamWriter sw = new System.IO.StreamWriter(executePfad + executeDatei);
                            sw.Close();
                            this.execute(executeDatei, executePfad, executeProgrammName);
                            return;
                        }
                    }

                }
                else
                {
                    // With no file name the directory itself is started, which the shell opens as
                    // a folder.
                    this.execute(executeDatei, executePfad, executeProgrammName);
                }
            }
        }

        /// <summary>
        /// Starts the process with UseShellExecute, so a document path given without a program
        /// opens in its associated application. The path is wrapped in double quotes in both
        /// branches.
        /// </summary>
        protected void execute(string executeDatei, string executePfad, string executeProgrammName)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.RedirectStandardOutput = false;

            string sep = "\"";
            if (executeProgrammName.Length > 0)
            {
                // The program is started with the quoted path as its argument.
                p.StartInfo.FileName = executeProgrammName;
                p.StartInfo.Arguments = sep + executePfad + executeDatei + sep;
            }
            else
                p.StartInfo.FileName = sep + executePfad + executeDatei + sep;
            // When the inherited programm carries parameters, its string converted for the job id
            // replaces any arguments set above, including the quoted path.
            if (programm != null && programm.Parameter.Length > 0)
                p.StartInfo.Arguments = TechnischeDatenWrapper.ersetzer.Konvertiere(programm.Parameter, this.AuftragId);
            p.StartInfo.UseShellExecute = true;
            try
            {
                p.Start();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                string text = p.StartInfo.FileName + "\n" + ex.Message;
                System.Windows.Forms.MessageBox.Show(GEObüroMain.gbform, text,
                   ML.ml.ml_string(2210, "Fehler"),
                   System.Windows.Forms.MessageBoxButtons.OK,
                   System.Windows.Forms.MessageBoxIcon.Error);

            }
            p.Dispose();

        }

        private void ExecuteMenuItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.OnItemClick(e.Link);
        }

        protected virtual void OnItemClick(BarItemLink link)
        {
            if (autoExcecuteActive)
            {
                // Disabled while running, so a second click cannot start it again meanwhile.
                this.Enabled = false;
                try
                {
                    this.OnBeforeExecute();

                    this.Execute(executeDatei, executePfad, executeProgrammName);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message,
                                ML.ml.ml_string(2210, "Fehler"),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                }
                finally
                {
                    // AfterExecute runs whether Execute succeeded, threw, or the user declined a
                    // prompt.
                    OnAfterExecute();
                }
                this.Enabled = true;
            }
        }

        protected virtual void OnAfterExecute()
        {
            if (this.AfterExecute != null)
                this.AfterExecute(this, EventArgs.Empty);
        }

        public virtual void OnBeforeExecute()
        {
            if (this.BeforeExecute != null)
                this.BeforeExecute(this, EventArgs.Empty);
        }

        private string replaceInvalidPathChars(string text)
        {
            // Each character from Path.GetInvalidPathChars becomes a space; for example a tab
            // inside "a\tb" yields "a b".
            StringBuilder sb = new StringBuilder(text);

            foreach (char invalidPathChar in System.IO.Path.GetInvalidPathChars())
            {
                sb.Replace(invalidPathChar, ' ');
            }

            return sb.ToString();
        }
    }
}
