/*
 * Provides a toolbar button that launches a configured external program. The constructor picks the
 * button image: the configured icon file if it exists, otherwise an image derived from the command
 * through the shared image list or the system icon of the file. A click resolves a relative
 * command against the application directory and replaces placeholders in the parameter string
 * using the most recent order ID. For two console tools it also re-encodes the parameters, and
 * then it starts the process through the shell.
 */
using System;
using VELVORA.GEObüro;
using DevExpress.XtraBars;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using VELVORA.Core;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class ExternProgrammMenuItem : BarButtonItem
    {
        /// <summary>
        /// The configuration this button was built from; it is set once in the constructor and read
        /// on every click.
        /// </summary>
        public ExternesProgramm ExternesProgramm { get; }

        public ExternProgrammMenuItem(ExternesProgramm programm)
            : base(GEObüroMain.gbform.barManager1, programm.MenuName)
        {
            ExternesProgramm = programm;

            // Any error while choosing the icon is swallowed, so a bad icon does not prevent the
            // menu entry from being created.
            try
            {
                // An empty icon path, or one that points to no file, falls back to the icon
                // derived from the command.
                if (string.IsNullOrEmpty(programm.IconPath) || !File.Exists(programm.IconPath))
                {
                    setIconFromBefehl(programm.Befehl);
                }
                else
                {
                    SetIcon(programm.IconPath);
                }
            }
            catch
            { }

            this.ItemClick += new ItemClickEventHandler(ExternProgrammMenuItem_ItemClick);
        }


        private void SetIcon(string path)
        {
            this.Glyph = ImageConverter.ConvertToIcon(new System.Drawing.Bitmap(path), 16).ToBitmap();
        }

        private void setIconFromBefehl(string befehl)
        {
            // Reset first so that an exception below leaves the button without an image-list
            // image.
            this.ImageIndex = -1;

            try
            {
                if (befehl != null && befehl.Length > 0)
                {
                    // A command that does not start with a backslash and has no colon in second
                    // position counts as relative. For example, "bsalb\bsalb.exe" is combined with
                    // the application directory, while "C:\x.exe" is kept.
                    if (befehl[0] != '\\' && befehl[1] != ':')
                    {
                        befehl = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, befehl);
                    }
                    // Only the file name is used for the image-list lookup, so commands with the
                    // same name in different folders get the same image.
                    string filename = Path.GetFileName(befehl);
                    this.ImageIndex = ImageListManager.GetImageIndex(filename, 0);
                    //wenn bildindex -1 dann versuche das system-Icon zu laden
                    if (this.ImageIndex == -1)
                    {
                        // The small and the large system icon are looked up separately; only the
                        // ones found are applied.
                        System.Drawing.Icon icon = GEObüroMain.gbform.GetSystemIcon(befehl);
                        System.Drawing.Icon largeIcon = GEObüroMain.gbform.GetSystemLargeIcon(befehl);
                        if (icon != null)
                        {
                            this.Glyph = icon.ToBitmap();
                        }
                        if (largeIcon != null)
                        {
                            this.LargeGlyph = largeIcon.ToBitmap();
                        }
                    }
                }
            }
            catch
            {
                // Shows a localized error naming the command; the menu entry still exists, just
                // without an image.
                GBControl.ShowErrorMessage(GEObüroMain.gbform, string.Format(ML.ml.ml_string(2667, "Das Icon für '{0}' konnte nicht geladen werden."), befehl),
                    ML.ml.ml_string(1283, "Externe Programme"));
            }
        }

        private void ExternProgrammMenuItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnClick(e.Link);
        }

        protected virtual void OnClick(BarItemLink link)
        {
            // Nothing happens when the command is null or empty.
            if (ExternesProgramm.Befehl != null && ExternesProgramm.Befehl.Length > 0)
            {
                Process prozess = new Process();
                prozess.StartInfo.RedirectStandardOutput = false;
                // The raw command is the default file name, so absolute paths and names the shell
                // can resolve are started as given.
                prozess.StartInfo.FileName = ExternesProgramm.Befehl;

                string befehl = ExternesProgramm.Befehl;
                if (befehl[0] != '\\' && befehl[1] != ':')
                {
                    befehl = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, befehl);
                    // The combined path replaces the file name only when a file exists there;
                    // otherwise the raw command is left for the shell.
                    if (File.Exists(befehl))
                    {
                        prozess.StartInfo.FileName = befehl;
                    }
                }

                // Placeholders in the configured parameter string are replaced using the last
                // order ID, so the program receives the current order context.
                int auftragsid =  AuftragsMenuItem.GetLastAuftragsID();
                string parameter = TechnischeDatenWrapper.ersetzer.Konvertiere(
                    ExternesProgramm.Parameter, auftragsid);

                // The match is a case-insensitive substring test on the raw command, so any path
                // containing either name gets the code-page conversion.
                if (ExternesProgramm.Befehl.ToLower().IndexOf("bsalb") >= 0 || ExternesProgramm.Befehl.ToLower().IndexOf("bsnas") >= 0)
                {
                    //bei bsalb.exe muss die EXE im OEM-Modus arbeiten (und die kann kein Unicode)
                    //weitere bekannte Parameterkonsolenprogramme die Unicode nicht unterstützen
                    parameter = ConvertToOEM(parameter);
                }

                prozess.StartInfo.Arguments = parameter;
                // Shell execution lets the command name a document or script as well as an
                // executable.
                prozess.StartInfo.UseShellExecute = true;
                try
                {
                    prozess.Start();
                }
                catch (Exception ex)
                {
                    // The message repeats the file name and arguments that failed, followed by the
                    // exception text.
                    string message = prozess.StartInfo.FileName + " " + prozess.StartInfo.Arguments + "\n" + ex.Message;
                    MessageBox.Show(GEObüroMain.gbform, message,
                        ML.ml.ml_string(2210, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Disposing releases only this Process object; the started program keeps running.
                prozess.Dispose();
            }
        }

        /// <summary>
        /// Encodes the string as code page 850 and reinterprets those bytes as ANSI, so the target program reads the umlauts
        /// correctly.
        /// </summary>
        private string ConvertToOEM(string s)
        {
            // A null parameter string is passed through unchanged.
            if (s == null)
            {
                return null;
            }
            Encoding oem = Encoding.GetEncoding(850);
            byte[] bytes = oem.GetBytes(s);

            return Encoding.Default.GetString(bytes);
        }
    }
}
