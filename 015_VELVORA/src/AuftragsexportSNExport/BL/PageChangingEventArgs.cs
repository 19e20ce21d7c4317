/*
 * Event data for a pending wizard page change; the inherited Cancel flag lets a handler stop the
 * move from From to To.
 */
using System.ComponentModel;
using VELVORA.AuftragsexportSNExport.Model.Enums;

namespace VELVORA.AuftragsexportSNExport.BL
{
    public class PageChangingEventArgs : CancelEventArgs
    {
        public PageChangingEventArgs(WizardPage from, WizardPage to)
        {
            To = to;
            From = from;
        }

        public WizardPage From { get; set; }

        public WizardPage To { get; set; }
    }
}
