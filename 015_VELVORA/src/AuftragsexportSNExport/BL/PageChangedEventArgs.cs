/*
 * Event data naming the wizard page that was left and the page shown after a page change has
 * happened.
 */
using System;
using VELVORA.AuftragsexportSNExport.Model.Enums;

namespace VELVORA.AuftragsexportSNExport.BL
{
    public class PageChangedEventArgs : EventArgs
    {
        public PageChangedEventArgs(WizardPage from, WizardPage to)
        {
            To = to;
            From = from;
        }

        public WizardPage From { get; set; }

        public WizardPage To { get; set; }
    }
}
