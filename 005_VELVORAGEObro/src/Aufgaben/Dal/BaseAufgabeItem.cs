/*
 * Base for task rows that turns a due date and a reference date into day counts, a German status
 * text and a background colour. Subclasses supply the dates and the wording flags through
 * GetDatum, GetFälligDatum, ShowErstellt and ShowAlt. A due date, when present, takes precedence:
 * FälligInTagen feeds Tage, TageText and TageColor, which fall back to the age from GetDatum only
 * without one. Day counts compare calendar dates against DateTime.Today, so the time of day is
 * ignored.
 */
using VELVORA.Core.Data;
using System;
using System.Drawing;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
    public abstract class BaseAufgabeItem : DataRowItem, IBaseAufgabeItem
    {
        #region Private Fields

        /// <summary>
        /// Light pastel backgrounds returned by TageColor.
        /// </summary>
        private Color green = Color.FromArgb(186, 255, 186);
        private Color yellow = Color.FromArgb(255, 255, 161);
        private Color red = Color.FromArgb(255, 201, 201);

        #endregion Private Fields

        #region Public Constructors

        public BaseAufgabeItem(System.Data.DataRow row) : base(row) { }

        public int ID
        {
            get { return GetValue<int>(null, null, "ID"); }
        }

        public virtual string Beschreibung
        {
            get { return GetValue<string>(null, null, "Beschreibung"); }
            set
            {
                if (Beschreibung == value)
                    return;

                SetValue(value, null, "Beschreibung");
                OnPropertyChanged("Beschreibung");
            }
        }
        #endregion Public Constructors

        public int? BearbeiterId
        {
            // Same '#Benutzer#Bearbeiter' key that AufgabenQuery joins GBBenutzer on.
            get { return GetValue<int?>("#Benutzer#Bearbeiter", null, "BearbeiterId"); }
            set
            {
                if (BearbeiterId == value)
                    return;

                SetValue("#Benutzer#Bearbeiter", value, null, "BearbeiterId");
                OnPropertyChanged("BearbeiterId");
            }
        }

        public int? BenutzerFarbe
        {
            // AufgabenQuery supplies this column as an alias of GBBenutzer.Farbe.
            get { return GetValue<int?>(null, null, "BenutzerFarbe"); }
            set
            {
                if (BenutzerFarbe == value)
                    return;

                SetValue(value, null, "BenutzerFarbe");
                OnPropertyChanged("BenutzerFarbe");
            }
        }

        public string TableName
        {
            get { return GetValue<string>(null, null, "TableName"); }
            set
            {
                if (string.Equals(TableName, value, StringComparison.Ordinal))
                    return;

                SetValue(value, null, "TableName");
                OnPropertyChanged("TableName");
            }
        }

        public int? TableId
        {
            get { return GetValue<int?>(null, null, "TableId"); }
            set
            {
                if (TableId == value)
                    return;

                SetValue(value, null, "TableId");
                OnPropertyChanged("TableId");
            }
        }

        public string Parameter
        {
            get { return GetValue<string>(null, null, "Parameter"); }
            set
            {
                if (string.Equals(this.Parameter, value, StringComparison.Ordinal))
                    return;

                SetValue(value, null, "Parameter");
                OnPropertyChanged("Parameter");
            }
        }

        public DateTime? Fällig_am
        {
            get { return GetValue<DateTime?>(null, null, "Fällig_am"); }
            set
            {
                if (Fällig_am == value)
                    return;

                SetValue(value, null, "Fällig_am");
                OnPropertyChanged("Fällig_am");
            }
        }

        public int AlterInTagen
        {
            // Days since GetDatum, positive for past dates and 0 when there is no date.
            get
            {
                var date = GetDatum();
                return GetDiffInDays(date);
            }
        }

        public int Tage
        {
            // A single sortable number: days until due when a due date exists, otherwise the
            // negated age. For example, a task created 5 days ago with no due date gives -5.
            get
            {
                var diff = FälligInTagen;
                return diff ?? -AlterInTagen;
            }
        }

        public string TageText
        {
            get
            {
                // Due-date branch. Due in 3 days gives 'In 3 Tagen fällig', and due 2 days ago
                // gives -2 and '2 Tage überfällig'. A value of -1 gives '1 Tag überfällig'.
                var fälligInTagen = FälligInTagen;
                if (fälligInTagen != null)
                {
                    if (fälligInTagen == 0)
                        return "Heute fällig";
                    else if (fälligInTagen == 1)
                        return "Morgen fällig";
                    else if (fälligInTagen > 1)
                        return $"In {fälligInTagen} {GetTageText((int)fälligInTagen, true)} fällig";
                    else
                        return $"{-fälligInTagen} {GetTageText((int)fälligInTagen)} überfällig";
                }
                // Without a due date, the wording comes from age. With both flags true, age 0
                // gives 'Heute erstellt' and 8 gives '8 Tage alt'. An age of -3, meaning a future
                // reference date, gives 'In 3 Tagen'.
                var alterInTagen = AlterInTagen;
                var erstellt = ShowErstellt() ? "erstellt" : "fällig";
                var alt = ShowAlt() ? "alt" : "überfällig";

                if (alterInTagen == 0)
                    return $"Heute {erstellt}";
                else if (alterInTagen == 1)
                    return $"Gestern {erstellt}";
                else if (alterInTagen == -1)
                    return $"Morgen {erstellt}";
                else if (alterInTagen < -1)
                    return $"In {-alterInTagen} {GetTageText(-alterInTagen, true)}";
                else
                    return $"{alterInTagen} {GetTageText(alterInTagen)} {alt}";

            }
        }

        /// <summary>
        /// The sign is ignored, so ±1 gives the singular 'Tag', and tagen picks the 'Tagen' form
        /// used after 'In'.
        /// </summary>
        private string GetTageText(int tageAnzahl, bool tagen = false)
        {
            if (Math.Abs(tageAnzahl) == 1)
                return "Tag";

            return !tagen ? "Tage" : "Tagen";
        }

        private int GetDiffInDays(DateTime? dateTime)
        {
            // A missing date counts as today.
            if (!dateTime.HasValue) return 0;

            var date = dateTime.Value.Date;

            // Both sides are midnight dates, so ts.Days is a whole calendar-day difference,
            // positive when the date lies in the past.
            TimeSpan ts = DateTime.Today.Subtract(date);
            return ts.Days;
        }

        protected abstract DateTime? GetDatum();

        protected abstract bool ShowErstellt();

        protected abstract bool ShowAlt();

        public int? FälligInTagen
        {
            get
            {
                var fällig = GetFälligDatum();
                // Negated so that future due dates are positive: due tomorrow gives 1 and
                // yesterday gives -1. The result is null when there is no due date.
                return fällig.HasValue ? -GetDiffInDays(fällig) : (int?)null;
            }
        }

        public Color TageColor
        {
            get
            {
                var fälligInTagen = FälligInTagen;
                // Lifted comparisons on a null FälligInTagen are all false, so without a due date,
                // control reaches the age checks. More than 4 days left is green, 1 to 4 is
                // yellow, and due today or overdue is red.
                if (fälligInTagen > 4)
                    return green;

                if (fälligInTagen <= 4 && fälligInTagen > 0)
                    return yellow;

                if (fälligInTagen <= 0)
                    return red;

                // Age thresholds: over 10 days is red, 6 to 10 is yellow, and up to 5 or a future
                // date is green.
                var alterInTage = AlterInTagen;
                if (alterInTage > 10)
                    return red;
                else if (alterInTage > 5)
                    return yellow;
                else
                    return green;
            }
        }

        protected abstract DateTime? GetFälligDatum();


    }
}
