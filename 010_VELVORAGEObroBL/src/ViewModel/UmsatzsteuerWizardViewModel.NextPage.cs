namespace VELVORA.GEObüro.BL.ViewModel;

public partial class UmsatzsteuerWizardViewModel
{
    /// <summary>
    /// Goes one page on and keeps the page left in pageHistory for PrevPage. The account pages are
    /// only passed when the account numbers change, the offset page only for new numbers; the
    /// summary is the last page.
    /// </summary>
    private void NextPage()
    {
        if (CurrentPage == UmsatzstauerWizardPages.ProcessZusammenfassung)
            return;

        pageHistory.Push(CurrentPage);
        CurrentPage = CurrentPage switch
        {
            UmsatzstauerWizardPages.Start => UmsatzstauerWizardPages.ChangeUmsatzsteuer,
            UmsatzstauerWizardPages.ChangeUmsatzsteuer => UmsatzstauerWizardPages.ChooseKontenänderung,
            UmsatzstauerWizardPages.ChooseKontenänderung when ChangeKontonummern => UmsatzstauerWizardPages.ChooseKontennummernÄnderungsArt,
            UmsatzstauerWizardPages.ChooseKontennummernÄnderungsArt when !SwitchKontonummern => UmsatzstauerWizardPages.ChooseKontennummerOffsetChange,
            _ => UmsatzstauerWizardPages.ProcessZusammenfassung
        };
    }
}
