/*
 * Carries the source and target WizardPage of a page change. The changing variant derives from
 * CancelEventArgs, so a handler can set Cancel to ask that the switch be stopped.
 */
using System;
using System.ComponentModel;
using VELVORA.AuftragsexportSN.Enums;

namespace VELVORA.AuftragsexportSN.Controller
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
