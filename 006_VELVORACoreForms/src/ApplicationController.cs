/*
 * Wraps the static WinForms Application behind IApplicationController. Init enables visual styles
 * and pumps pending messages, Exit ends the application, and Exiting re-raises
 * Application.ApplicationExit.
 */
using VELVORA.Core.Contracts;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class ApplicationController : IApplicationController
    {
        public event EventHandler Exiting;

        public ApplicationController()
        {
            // The static event keeps a reference to this instance for the whole life of the
            // process.
            Application.ApplicationExit += (sender, args) => Exiting?.Invoke(sender, args);
        }

        public void Exit()
        {
            Application.Exit();
        }

        public void Init()
        {
            if (Environment.Version.Major > 1)
            {
                Application.EnableVisualStyles();
            }
            Application.DoEvents();
        }
    }
}
