/*
 * Adds a "Vorlage bearbeiten" entry to a control's document panel menu, but only when the user's
 * "Vorlagen" access right allows calling. One constructor takes a ready command and parameter. The
 * other builds a DefaultCommand from two delegates that read the template path again on every
 * call. In both cases the entry is added in the control's Load handler rather than in the
 * constructor.
 */
using System;
using System.Diagnostics;

using DevExpress.XtraBars;

using VELVORA.Core.Commands;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Behaviors
{
    internal class AddVorlageBearbeitenToMenu
    {
        /// <summary>
        /// Stays null when the access check fails, so EditTemplateEnabledChanged then does nothing
        /// through its null-conditional call.
        /// </summary>
        private DefaultCommand editTemplateCommand;
        /// <summary>
        /// Handed to the menu entry as its command parameter; the delegate-based constructor never
        /// assigns it, so there it stays null.
        /// </summary>
        private readonly object commandParameter;

        public AddVorlageBearbeitenToMenu(GBControl control, DefaultCommand editTemplateCommand, object commandParameter = null)
        {
            this.commandParameter = commandParameter;
            // Without the right, no Load handler is subscribed and the menu never gets the entry.
            if (!GEObüroMain.getZugriffsRecht("Vorlagen", true).Aufrufen.Erlaubt)
            {
                return;
            }

            this.editTemplateCommand = editTemplateCommand;
            control.Load += this.Control_Load;
        }

        private void Control_Load(object sender, EventArgs e)
        {
            GBControl control = (GBControl)sender;
            // Unsubscribes before anything else so that another Load on the same control cannot
            // add the entry a second time.
            control.Load -= this.Control_Load;

            // A control without a detail form has no menu manager to extend.
            if (control.FormDetail == null)
            {
                return;
            }

            control.FormDetail.MenuManager.AddToDokumentPanel("Vorlage bearbeiten", this.editTemplateCommand, this.commandParameter);
        }

        public void EditTemplateEnabledChanged()
        {
            // Lets callers make the menu entry re-evaluate whether it can execute, e.g. after the
            // template path changed.
            this.editTemplateCommand?.RaiseCanExecuteChanged();
        }

        public AddVorlageBearbeitenToMenu(GBControl control, Func<string, bool> enableVorlage, Func<string> vorlagenDatei)
        {
            if (!GEObüroMain.getZugriffsRecht("Vorlagen", true).Aufrufen.Erlaubt)
            {
                return;
            }

            // The first delegate opens the file and the second decides whether the entry is
            // enabled; both call vorlagenDatei each time, so the current path is used rather than
            // one captured here.
            this.editTemplateCommand = new DefaultCommand(
                _ => this.OpenVorlage(vorlagenDatei()), _ => enableVorlage(vorlagenDatei()));
            control.Load += this.Control_Load;
        }

        protected void OpenVorlage(string vorlagenDatei)
        {
            // A null or empty path starts nothing.
            if (vorlagenDatei == null)
            {
                return;
            }

            if (vorlagenDatei.Length == 0)
            {
                return;
            }
            _ = Process.Start(vorlagenDatei);
        }
    }
}
