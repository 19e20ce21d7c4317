/*
 * Holds the editable fields of one order list for the UI and keeps them in step with the
 * AuftragslisteController item. Load runs the base load, then copies Name, Bemerkung, Farbe and
 * the orders data source from the controller. Later edits flow back through the OnPropertyChanged
 * override. Each property setter returns early on an equal value and otherwise reports the old and
 * new values. Lists whose names start with an underscore are shown under a fixed placeholder name
 * that is never written back, and a missing item makes the whole view read-only.
 */
using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragslisteViewModel : GBObjektViewModel
    {
        private AuftragslisteController auftragslisteController;

        private string name;
        public string Name 
        {
            get 
            {
                return this.name;
            }
            set
            {
                // Comparison is ordinal, so a change in letter case counts as a change and is
                // reported.
                if (string.Equals(name, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                object before = Name;
                name = value;
                object after = Name;
                OnPropertyChanged("Name", before, after);
            }
        }

        private string bemerkung;
        public string Bemerkung
        {
            get
            {
                return this.bemerkung;
            }
            set
            {
                if (string.Equals(bemerkung, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                object before = Bemerkung;
                bemerkung = value;
                object after = Bemerkung;
                OnPropertyChanged("Bemerkung", before, after);
            }
        }

        private int? farbe;
        public int? Farbe
        {
            get
            {
                return this.farbe;
            }
            set
            {
                if (Equals(farbe, value))
                {
                    return;
                }
                object before = Farbe;
                farbe = value;
                object after = Farbe;
                OnPropertyChanged("Farbe", before, after);
            }
        }

        /// <summary>
        /// AuftragslistePolicy reads this flag to block editing, deleting and adding rows.
        /// </summary>
        private bool readOnly;
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                if (readOnly == value)
                {
                    return;
                }
                object before = ReadOnly;
                readOnly = value;
                object after = ReadOnly;
                OnPropertyChanged("ReadOnly", before, after);
            }
        }

        private bool nameReadOnly;
        public bool NameReadOnly
        {
            get
            {
                return this.nameReadOnly;
            }
            set
            {
                if (nameReadOnly == value)
                {
                    return;
                }
                object before = NameReadOnly;
                nameReadOnly = value;
                object after = NameReadOnly;
                OnPropertyChanged("NameReadOnly", before, after);
            }
        }

        /// <summary>
        /// Display name substituted for lists whose stored name starts with "_"; it is never stored
        /// in the item.
        /// </summary>
        private readonly string suchergebnisse = "<Suchergebnisse>";
        private object dataSourceAufträge;

        public object DataSourceAufträge
        {
            get
            {
                return this.dataSourceAufträge;
            }
            private set
            {
                if (object.Equals(this.dataSourceAufträge, value))
                {
                    return;
                }
                object before = this.DataSourceAufträge;
                dataSourceAufträge = value;
                object after = this.DataSourceAufträge;
                this.OnPropertyChanged("DataSourceAufträge", before, after);
            }
        }

        /// <summary>
        /// Autofac's KeyFilter selects the access-right registration keyed by
        /// Zugriffsrechte.AuftraglisteLesen.
        /// </summary>
        public AuftragslisteViewModel(AuftragslisteController auftragslisteController, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.AuftraglisteLesen)] IGBZugriffsrecht zugriffsrecht) : base(auftragslisteController, userCommunicator, zugriffsrecht)
        {
            this.auftragslisteController = auftragslisteController;
        }

        protected override bool CanPreview(object o)
        {
            // The "&& false" makes preview always unavailable, although base.CanPreview is still
            // evaluated first.
            return base.CanPreview(o) && false;
        }

        protected override bool CanPrint(object o)
        {
            // Printing is always unavailable in the same way, regardless of what the base check
            // returns.
            return base.CanPrint(o) && false;
        }
       
        protected override void Load(object o)
        {
            // Cleared before the base load so bindings drop the previous list's orders, and a
            // change is raised even if the controller hands back the same object again.
            this.DataSourceAufträge = null;
            base.Load(o);
            this.ControllerItemToViewModel();
        }
        private void ControllerItemToViewModel()
        {
            Name = auftragslisteController?.Item?.Name;
            Bemerkung = auftragslisteController?.Item?.Bemerkung;
            Farbe = auftragslisteController?.Item?.Farbe;
            // With no loaded item, nothing in the view can be edited.
            ReadOnly = auftragslisteController?.Item == null;
            
            // For example, a stored name "_1" is replaced by "<Suchergebnisse>", and
            // OnPropertyChanged then skips writing it back because it equals the placeholder.
            if(Name?.StartsWith("_") == true)
            {
                Name = suchergebnisse;
            }
            // && binds tighter than ||, so the name is locked when the whole view is read-only or
            // the name is the placeholder.
            NameReadOnly = ReadOnly || Name != null && Name == suchergebnisse;
            DataSourceAufträge = auftragslisteController.DataSourceAufträge;
        }
       
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            base.OnPropertyChanged(propertyName, before, after);

            // Write-back runs only when NoLoading is false and an item exists. ReadOnly,
            // NameReadOnly and DataSourceAufträge are never copied into the item.
            if (NoLoading == false && auftragslisteController?.Item != null)
            {
                if (propertyName == "Name") 
                {
                    string name = after as string;
                    // A null name or the placeholder is not stored, so a list shown as search
                    // results keeps its underscore name.
                    if (name != null && name != suchergebnisse)
                    {
                        auftragslisteController.Item.Name = name;
                    }
                }
                else if (propertyName == "Bemerkung")
                {
                    auftragslisteController.Item.Bemerkung = after as string;
                }
                else if (propertyName == "Farbe")
                {
                    auftragslisteController.Item.Farbe = after as int?;
                }
            }
        }
    }
}
