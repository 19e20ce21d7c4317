/*
 * Drives a multi-page wizard for changing VAT rates and, optionally, account numbers, exposing
 * every input as a property with change notification. Each setter ignores an unchanged value and
 * funnels into OnPropertyChanged. That method revalidates the current page into IsValidPage,
 * refreshes the offset command's can-execute state when the offset changes, and then raises
 * PropertyChanged. Commands forward the real work to the injected IUmsatzsteuerController:
 * initialisation, rate change, account number verification and renumbering by offset. They copy
 * the returned error count back into the warning text. Back navigation pops a page history, and
 * entering the summary page rebuilds the summary text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts;
using JetBrains.Annotations;

namespace VELVORA.GEObüro.BL.ViewModel;

public partial class UmsatzsteuerWizardViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Format slots are {0} for the error count and {1} and {2} for surrounding markup. For
    /// example, 3 errors give "&lt;color=red&gt;&lt;B&gt;Es sind 3 Kontennummernfehler
    /// enthalten.&lt;/B&gt;&lt;/color&gt;", while 0 errors give the bare sentence.
    /// </summary>
    private const string WarnungKontenFehlerText = "{1}Es sind {0} Kontennummernfehler enthalten.{2}";
    private readonly IUmsatzsteuerController umsatzsteuerController;
    /// <summary>
    /// Pages to return to. PrevPage pops from this, so it must hold an entry whenever back
    /// navigation is triggered.
    /// </summary>
    private readonly Stack<UmsatzstauerWizardPages> pageHistory = new();
    private bool showOnlyRowErrors;
    private DefaultCommand verifyKontonummernCommand;
    private DefaultCommand processOffsetCommand;
    private DefaultCommand initCommand;
    private UmsatzstauerWizardPages currentPage;
    private bool isValidPage;
    private bool confirm;
    private string kontonummernWarnungText;
    private string zusammenfassungText;
    private float umsatzsteuer;
    private float umsatzsteuerErmäßigt;
    private float umsatzsteuerAlt;
    private float umsatzsteuerErmäßigtAlt;
    private float umsatzsteuerNeu;
    private float umsatzsteuerErmäßigtNeu;
    private bool changeKontonummern;
    private bool newKontonummern;
    private bool switchKontonummern;
    /// <summary>
    /// Null until an offset is entered, and ProcessOffsetCommand can execute only once it has a
    /// value.
    /// </summary>
    private int? offsetNewKontonummer;
    private DataTable dataSourceKontonummern;
    /// <summary>
    /// Error count last returned by VerifyKontonummern. It drives the warning text and the validity
    /// of the offset page.
    /// </summary>
    private int kontennummernFehler;

    /// <summary>
    /// Start is 0, so a new instance begins on Start through the field default of currentPage.
    /// </summary>
    public enum UmsatzstauerWizardPages
    {
        Start = 0,
        ChangeUmsatzsteuer = 1,
        ChooseKontenänderung = 2,
        ChooseKontennummernÄnderungsArt = 3,
        ChooseKontennummerOffsetChange = 4,
        ProcessZusammenfassung = 5
    }

    public UmsatzsteuerWizardViewModel([NotNull] IUmsatzsteuerController umsatzsteuerController)
    {
        this.umsatzsteuerController = umsatzsteuerController;
        // Runs before any command exists, while KontennummernFehler is still 0, so the text starts
        // without markup. The resulting notification validates Start, which is always valid.
        SetFehlerMeldungForKontennummern();

        InitCommand = new DefaultCommand(o =>
        {
            this.umsatzsteuerController.Init();
        });

        ProcessCommand = new DefaultCommand(o =>
        {
            this.umsatzsteuerController.ChangeUmsatzsteuer();
        });
        // Of the commands created here, only ProcessCommand gets an exception handler, and it
        // passes the exception on to the controller.
        ProcessCommand.ExecuteExceptionHandler = ex =>
        {
            this.umsatzsteuerController.HandleExexption(ex);
        };

        ProcessOffsetCommand = new DefaultCommand(o =>
        {
            // The command parameter must be the array of rows to renumber, because any other type
            // fails this cast.
            DataRow[] kontenToChange = (DataRow[])o;

            // Errors are cleared before renumbering so that VerifyKontonummern starts from a clean
            // error state. The count it returns then sets both the warning and, via notification,
            // the offset page's validity.
            this.umsatzsteuerController.ClearErrors();
            // The can-execute predicate below requires an offset, which is what guards this
            // .Value.
            this.umsatzsteuerController.ChangeKontonummer(OffsetNewKontonummer.Value, kontenToChange);
            KontennummernFehler = this.umsatzsteuerController.VerifyKontonummern();

            SetFehlerMeldungForKontennummern();
        }, o => OffsetNewKontonummer.HasValue);

        NextCommand = new DefaultCommand(o => NextPage());
        PrevCommand = new DefaultCommand(o => PrevPage());

        // Same clear, verify and report sequence as the offset command, but without renumbering
        // first.
        VerifyKontonummernCommand = new DefaultCommand(o =>
        {
            this.umsatzsteuerController.ClearErrors();
            KontennummernFehler = this.umsatzsteuerController.VerifyKontonummern();
            SetFehlerMeldungForKontennummern();
        });
    }

    /// <summary>
    /// Rebuilds the warning from KontennummernFehler and adds red bold markup only when the count
    /// is above 0.
    /// </summary>
    private void SetFehlerMeldungForKontennummern()
    {
        bool fehler = KontennummernFehler > 0;

        string pre = fehler ? "<color=red><B>" : string.Empty;
        string post = fehler ? "</B></color>" : string.Empty;

        KontonummernWarnungText = string.Format(WarnungKontenFehlerText, KontennummernFehler, pre, post);
    }

    /// <summary>
    /// Every setter below follows this shape: an equal value returns without notification, and
    /// otherwise the old and new values go to OnPropertyChanged, which also revalidates the page.
    /// </summary>
    public bool ShowOnlyRowErrors
    {
        get => showOnlyRowErrors;
        set
        {
            if (showOnlyRowErrors == value)
            {
                return;
            }

            var prevShowOnlyRowErrors = ShowOnlyRowErrors;
            showOnlyRowErrors = value;
            var currentShowOnlyRowErrors = ShowOnlyRowErrors;

            OnPropertyChanged("ShowOnlyRowErrors", prevShowOnlyRowErrors, currentShowOnlyRowErrors);
        }
    }

    public DefaultCommand VerifyKontonummernCommand
    {
        get => verifyKontonummernCommand;
        set
        {
            if (Equals(verifyKontonummernCommand, value))
            {
                return;
            }

            var prevVerifyKontonummernCommand = VerifyKontonummernCommand;
            verifyKontonummernCommand = value;
            var currentVerifyKontonummernCommand = VerifyKontonummernCommand;

            OnPropertyChanged("VerifyKontonummernCommand", prevVerifyKontonummernCommand, currentVerifyKontonummernCommand);
        }
    }

    public DefaultCommand ProcessOffsetCommand
    {
        get => processOffsetCommand;
        set
        {
            if (Equals(processOffsetCommand, value))
            {
                return;
            }

            var prevProcessOffsetCommand = ProcessOffsetCommand;
            processOffsetCommand = value;
            var currentProcessOffsetCommand = ProcessOffsetCommand;

            OnPropertyChanged("ProcessOffsetCommand", prevProcessOffsetCommand, currentProcessOffsetCommand);
        }
    }

    public DefaultCommand InitCommand
    {
        get => initCommand;
        set
        {
            if (Equals(initCommand, value))
            {
                return;
            }

            var prevInitCommand = InitCommand;
            initCommand = value;
            var currentInitCommand = InitCommand;

            OnPropertyChanged("InitCommand", prevInitCommand, currentInitCommand);
        }
    }

    /// <summary>
    /// These are get-only, so the three commands are fixed at construction and never raise a change
    /// notification.
    /// </summary>
    public DefaultCommand ProcessCommand { get; }
    public DefaultCommand PrevCommand { get; }
    public DefaultCommand NextCommand { get; }

    public UmsatzstauerWizardPages CurrentPage
    {
        get => currentPage;
        set
        {
            if (currentPage == value)
            {
                return;
            }
            var prevCurrentPage = CurrentPage;
            currentPage = value;
            // Runs after the field changes but before CurrentPage's own notification, so the
            // summary text is already rebuilt when listeners see the new page.
            OnCurrentPageChanged();
            var currentCurrentPage = CurrentPage;

            OnPropertyChanged("CurrentPage", prevCurrentPage, currentCurrentPage);
        }
    }

    /// <summary>
    /// Output of Validate. OnPropertyChanged skips revalidation for this name, which stops Validate
    /// from re-entering itself through this setter.
    /// </summary>
    public bool IsValidPage
    {
        get => isValidPage;
        set
        {
            if (isValidPage == value)
            {
                return;
            }

            var prevIsValidPage = IsValidPage;
            isValidPage = value;
            var currentIsValidPage = IsValidPage;

            OnPropertyChanged("IsValidPage", prevIsValidPage, currentIsValidPage);
        }
    }

    /// <summary>
    /// Checked only on the summary page, where it alone decides validity.
    /// </summary>
    public bool Confirm
    {
        get => confirm;
        set
        {
            if (confirm == value)
            {
                return;
            }

            var prevConfirm = Confirm;
            confirm = value;
            var currentConfirm = Confirm;

            OnPropertyChanged("Confirm", prevConfirm, currentConfirm);
        }
    }

    public string KontonummernWarnungText
    {
        get => kontonummernWarnungText;
        set
        {
            // Ordinal comparison, so texts that differ only in case count as a change.
            if (string.Equals(kontonummernWarnungText, value, StringComparison.Ordinal))
            {
                return;
            }

            var prevKontonummernWarnungText = KontonummernWarnungText;
            kontonummernWarnungText = value;
            var currentKontonummernWarnungText = KontonummernWarnungText;

            OnPropertyChanged("KontonummernWarnungText", prevKontonummernWarnungText, currentKontonummernWarnungText);
        }
    }

    public string ZusammenfassungText
    {
        get => zusammenfassungText;
        set
        {
            if (string.Equals(zusammenfassungText, value, StringComparison.Ordinal))
            {
                return;
            }

            var prevZusammenfassungText = ZusammenfassungText;
            zusammenfassungText = value;
            var currentZusammenfassungText = ZusammenfassungText;

            OnPropertyChanged("ZusammenfassungText", prevZusammenfassungText, currentZusammenfassungText);
        }
    }

    /// <summary>
    /// Current rates. They appear in the summary step that keeps the existing account numbers for
    /// them.
    /// </summary>
    public float Umsatzsteuer
    {
        get => umsatzsteuer;
        set
        {
            // Exact float comparison, so any difference at all raises a notification.
            if (umsatzsteuer == value)
            {
                return;
            }

            var prevUmsatzsteuer = Umsatzsteuer;
            umsatzsteuer = value;
            var currentUmsatzsteuer = Umsatzsteuer;

            OnPropertyChanged("Umsatzsteuer", prevUmsatzsteuer, currentUmsatzsteuer);
        }
    }

    public float UmsatzsteuerErmäßigt
    {
        get => umsatzsteuerErmäßigt;
        set
        {
            if (umsatzsteuerErmäßigt == value)
            {
                return;
            }

            var prevUmsatzsteuerErmäßigt = UmsatzsteuerErmäßigt;
            umsatzsteuerErmäßigt = value;
            var currentUmsatzsteuerErmäßigt = UmsatzsteuerErmäßigt;

            OnPropertyChanged("UmsatzsteuerErmäßigt", prevUmsatzsteuerErmäßigt, currentUmsatzsteuerErmäßigt);
        }
    }

    public float UmsatzsteuerAlt
    {
        get => umsatzsteuerAlt;
        set
        {
            if (umsatzsteuerAlt == value)
            {
                return;
            }

            var prevUmsatzsteuerAlt = UmsatzsteuerAlt;
            umsatzsteuerAlt = value;
            var currentUmsatzsteuerAlt = UmsatzsteuerAlt;

            OnPropertyChanged("UmsatzsteuerAlt", prevUmsatzsteuerAlt, currentUmsatzsteuerAlt);
        }
    }

    public float UmsatzsteuerErmäßigtAlt
    {
        get => umsatzsteuerErmäßigtAlt;
        set
        {
            if (umsatzsteuerErmäßigtAlt == value)
            {
                return;
            }

            var prevUmsatzsteuerErmäßigtAlt = UmsatzsteuerErmäßigtAlt;
            umsatzsteuerErmäßigtAlt = value;
            var currentUmsatzsteuerErmäßigtAlt = UmsatzsteuerErmäßigtAlt;

            OnPropertyChanged("UmsatzsteuerErmäßigtAlt", prevUmsatzsteuerErmäßigtAlt, currentUmsatzsteuerErmäßigtAlt);
        }
    }

    /// <summary>
    /// New rates. Both must be above 0 for the ChangeUmsatzsteuer page to be valid, and they head
    /// the summary.
    /// </summary>
    public float UmsatzsteuerNeu
    {
        get => umsatzsteuerNeu;
        set
        {
            if (umsatzsteuerNeu == value)
            {
                return;
            }

            var prevUmsatzsteuerNeu = UmsatzsteuerNeu;
            umsatzsteuerNeu = value;
            var currentUmsatzsteuerNeu = UmsatzsteuerNeu;

            OnPropertyChanged("UmsatzsteuerNeu", prevUmsatzsteuerNeu, currentUmsatzsteuerNeu);
        }
    }

    public float UmsatzsteuerErmäßigtNeu
    {
        get => umsatzsteuerErmäßigtNeu;
        set
        {
            if (umsatzsteuerErmäßigtNeu == value)
            {
                return;
            }

            var prevUmsatzsteuerErmäßigtNeu = UmsatzsteuerErmäßigtNeu;
            umsatzsteuerErmäßigtNeu = value;
            var currentUmsatzsteuerErmäßigtNeu = UmsatzsteuerErmäßigtNeu;

            OnPropertyChanged("UmsatzsteuerErmäßigtNeu", prevUmsatzsteuerErmäßigtNeu, currentUmsatzsteuerErmäßigtNeu);
        }
    }

    /// <summary>
    /// When true, the summary lists renumbering steps; when false, it lists copying the account
    /// numbers instead.
    /// </summary>
    public bool ChangeKontonummern
    {
        get => changeKontonummern;
        set
        {
            if (changeKontonummern == value)
            {
                return;
            }

            var prevChangeKontonummern = ChangeKontonummern;
            changeKontonummern = value;
            var currentChangeKontonummern = ChangeKontonummern;

            OnPropertyChanged("ChangeKontonummern", prevChangeKontonummern, currentChangeKontonummern);
        }
    }

    public bool NewKontonummern
    {
        get => newKontonummern;
        set
        {
            if (newKontonummern == value)
            {
                return;
            }

            var prevNewKontonummern = NewKontonummern;
            newKontonummern = value;
            var currentNewKontonummern = NewKontonummern;

            OnPropertyChanged("NewKontonummern", prevNewKontonummern, currentNewKontonummern);
        }
    }

    /// <summary>
    /// When this is false, the summary describes creating new numbers, whatever NewKontonummern
    /// holds.
    /// </summary>
    public bool SwitchKontonummern
    {
        get => switchKontonummern;
        set
        {
            if (switchKontonummern == value)
            {
                return;
            }

            var prevSwitchKontonummern = SwitchKontonummern;
            switchKontonummern = value;
            var currentSwitchKontonummern = SwitchKontonummern;

            OnPropertyChanged("SwitchKontonummern", prevSwitchKontonummern, currentSwitchKontonummern);
        }
    }

    public int? OffsetNewKontonummer
    {
        get => offsetNewKontonummer;
        set
        {
            // Nullable.Equals treats two nulls as equal, and null against any number counts as a
            // change.
            if (Nullable.Equals(offsetNewKontonummer, value))
            {
                return;
            }

            var prevKontonummerOffset = OffsetNewKontonummer;
            offsetNewKontonummer = value;
            var currentKontonummerOffset = OffsetNewKontonummer;

            OnPropertyChanged("OffsetNewKontonummer", prevKontonummerOffset, currentKontonummerOffset);
        }
    }

    public DataTable DataSourceKontonummern
    {
        get => dataSourceKontonummern;
        set
        {
            // Equals on the table, so reassigning the same instance is ignored.
            if (Equals(dataSourceKontonummern, value))
            {
                return;
            }

            var prevDataSourceKontonummern = DataSourceKontonummern;
            dataSourceKontonummern = value;
            var currentDataSourceKontonummern = DataSourceKontonummern;

            OnPropertyChanged("DataSourceKontonummern", prevDataSourceKontonummern, currentDataSourceKontonummern);
        }
    }

    public int KontennummernFehler
    {
        get => kontennummernFehler;
        set
        {
            if (kontennummernFehler == value)
            {
                return;
            }

            var prevKontennummernFehler = KontennummernFehler;
            kontennummernFehler = value;
            var currentKontennummernFehler = KontennummernFehler;

            OnPropertyChanged("KontennummernFehler", prevKontennummernFehler, currentKontennummernFehler);
        }
    }

    /// <summary>
    /// Only the summary page has entry work, and revisiting it regenerates the text from the
    /// current inputs.
    /// </summary>
    private void OnCurrentPageChanged()
    {
        if (CurrentPage == UmsatzstauerWizardPages.ProcessZusammenfassung)
        {
            ZusammenfassungText = GenerateZusammenfassung();
        }
    }

    /// <summary>
    /// Assigns CurrentPage, so the restored page gets the usual page-change handling and
    /// revalidation. Stack.Pop throws InvalidOperationException if no page was recorded.
    /// </summary>
    private void PrevPage()
    {
        CurrentPage = pageHistory.Pop();
    }

    /// <summary>
    /// Maps the current page to its completion rule. Start and ChooseKontenänderung fall to the
    /// default and are always valid.
    /// </summary>
    private void Validate()
    {
        switch (CurrentPage)
        {
            case UmsatzstauerWizardPages.ChangeUmsatzsteuer:
                // For example, new rates of 19 and 7 pass, while 19 and 0 fail.
                IsValidPage = UmsatzsteuerNeu > 0 && UmsatzsteuerErmäßigtNeu > 0;
                break;

            case UmsatzstauerWizardPages.ChooseKontennummernÄnderungsArt:
                IsValidPage = SwitchKontonummern || NewKontonummern;
                break;

            case UmsatzstauerWizardPages.ChooseKontennummerOffsetChange:
                // Any remaining error blocks this page, for example a count of 2 from the last
                // verification.
                IsValidPage = KontennummernFehler == 0;
                break;

            case UmsatzstauerWizardPages.ProcessZusammenfassung:
                IsValidPage = Confirm;
                break;

            default:
                IsValidPage = true;
                break;
        }
    }

    /// <summary>
    /// Called by every setter, but only the name reaches PropertyChanged. Validation runs first, so
    /// by the time a listener gets a property's event, IsValidPage is updated and its own event has
    /// already fired.
    /// </summary>
    public void OnPropertyChanged([NotNull] string propertyName, object before, object after)
    {
        // IsValidPage is excluded because Validate writes it, and revalidating on its change would
        // recurse.
        if (propertyName != "IsValidPage")
        {
            Validate();
        }

        if (propertyName == "OffsetNewKontonummer")
        {
            // Makes bound controls re-query the offset command's predicate, which depends on this
            // property.
            ProcessOffsetCommand.RaiseCanExecuteChanged();
        }

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Builds a numbered step list with blank lines between steps, where count numbers them. For
    /// example, ChangeKontonummern true and SwitchKontonummern false give three steps: new rates,
    /// current numbers kept for the current rates, and new numbers for the new rates.
    /// ChangeKontonummern false gives two steps, the second being a copy.
    /// </summary>
    private string GenerateZusammenfassung()
    {
        int count = 0;
        System.Text.StringBuilder t = new();
        // The prefix is appended without a line break, so each number shares a line with its step
        // text.
        t.Append($"({++count}) ");
        t.AppendLine($"Neuer Umsatzsteuersatz {UmsatzsteuerNeu} % | {UmsatzsteuerErmäßigtNeu} %");

        if (ChangeKontonummern)
        {
            if (SwitchKontonummern)
            {
                t.AppendLine();
                t.Append($"({++count}) ");
                t.AppendLine("Tausche die bereits im Kontenplan definierten Kontonummern.");
            }
            else
            {
                t.AppendLine();
                t.Append($"({++count}) ");
                t.AppendLine($"Verwende die aktuellen Kontonummern als Kontonummer für den USt-Satz {Umsatzsteuer} % | {UmsatzsteuerErmäßigt} %");

                t.AppendLine();
                t.Append($"({++count}) ");
                t.AppendLine($"Erzeuge neue Kontonummern für den USt-Satz {UmsatzsteuerNeu} % | {UmsatzsteuerErmäßigtNeu} %");
            }
        }
        else
        {
            t.AppendLine();
            t.Append($"({++count}) ");
            t.AppendLine("Kontonummern kopieren");
        }

        return t.ToString();
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
