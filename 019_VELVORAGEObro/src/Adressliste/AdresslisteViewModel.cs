/*
 * Screen model for editing one address list. The list's own fields (Name, Bemerkung, Farbe) come
 * from AdresslisteController, while the member addresses go through the base view model via
 * AdresseAdresslisteController. Each time the list controller finishes loading, its item is copied
 * into the properties, and later property changes are written back to that item. Saving stores the
 * list first and then stamps the member rows with the list's Id before the base saves them.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresslisteViewModel : GBObjektViewModel
    {
        AdresslisteController adresslisteController;

        AdresseAdresslisteController adresseAdresslisteController;

        string name;

        string bemerkung;

        int? farbe;

        bool readOnly;

        bool nameReadOnly;

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                object before = Name;
                name = value;
                object after = Name;
                OnPropertyChanged(nameof(Name), before, after);
            }
        }

        /// <summary>
        /// This text is shown instead of any name that starts with an underscore. Such a name is
        /// locked and the placeholder is never written back to the item.
        /// </summary>
        readonly string suchergebnisse = "<Suchergebnisse>";

        public string Bemerkung
        {
            get
            {
                return bemerkung;
            }

            set
            {
                if (string.Equals(bemerkung, value, StringComparison.Ordinal))
                {
                    return;
                }

                object before = Bemerkung;
                bemerkung = value;
                object after = Bemerkung;
                OnPropertyChanged(nameof(Bemerkung), before, after);

            }
        }

        public int? Farbe
        {
            get
            {
                return farbe;
            }

            set
            {
                if (farbe == value)
                {
                    return;
                }

                object before = Farbe;
                farbe = value;
                object after = Farbe;
                OnPropertyChanged(nameof(Farbe), before, after);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return readOnly;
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
                OnPropertyChanged(nameof(ReadOnly), before, after);

            }
        }

        public bool NameReadOnly
        {
            get
            {
                return nameReadOnly;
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
                OnPropertyChanged(nameof(NameReadOnly), before, after);
            }
        }

        public AdresslisteViewModel(AdresslisteController adresslisteController, AdresseAdresslisteController adresseAdresslisteController, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.Adressliste_R)] IGBZugriffsrecht zugriffsrecht)
            : base(adresseAdresslisteController, userCommunicator, zugriffsrecht)
        {
            this.adresslisteController = adresslisteController;
            this.adresseAdresslisteController = adresseAdresslisteController;
            // Every load of the list controller refreshes Name, Bemerkung, Farbe and both
            // read-only flags from its item.
            this.adresslisteController.Loaded += (_, __) => ControllerItemToViewModel();
        }

        protected override bool CanPreview(object o)
        {
            // Because of '&& false', preview is never available, whatever the base returns;
            // CanPrint below works the same way.
            return base.CanPreview(o) && false;
        }

        protected override bool CanPrint(object o)
        {
            return base.CanPrint(o) && false;
        }

        void SetDataSource(object dataSource)
        {
            DataSource = null;
            DataSource = dataSource;
        }

        object GetDataSource(object controller)
        {
            return ((AdresseAdresslisteController)controller).DataSource;
        }


        void ControllerItemToViewModel()
        {
            Name = adresslisteController?.Item?.Name;
            Bemerkung = adresslisteController?.Item?.Bemerkung;
            Farbe = adresslisteController?.Item?.Farbe;

            // With no loaded item there is nothing to edit, so the whole screen goes read-only.
            ReadOnly = adresslisteController?.Item == null;

            // Setting Name here also passes through OnPropertyChanged. For example, a stored name
            // '_abc' is displayed as '<Suchergebnisse>', but the item keeps '_abc' because the
            // placeholder is filtered out there.
            if (Name?.StartsWith("_") ?? false)
            {
                Name = suchergebnisse;
            }

            // Name is locked when the screen is read-only or when it is showing the placeholder.
            NameReadOnly = ReadOnly || Name != null && Name == suchergebnisse;
        }

        /// <summary>
        /// The base handles the notification first. Nothing is mirrored to the item while the
        /// base's NoLoading flag is set or while no item is loaded.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            base.OnPropertyChanged(propertyName, before, after);
            if (NoLoading)
            {
                return;
            }

            if (adresslisteController?.Item == null)
            {
                return;
            }

            switch (propertyName)
            {
                case nameof(Name):
                    // A null name and the placeholder are both left out, so the item keeps its
                    // stored name in those cases.
                    if (after is string name && name != suchergebnisse)
                    {
                        adresslisteController.Item.Name = (string)after;
                    }
                    break;
                case nameof(Bemerkung):
                    adresslisteController.Item.Bemerkung = after as string; break;
                case nameof(Farbe):
                    adresslisteController.Item.Farbe = after as int?; break;
                default: break;
            }
        }

        public override bool HasChanges
        {
            get
            {
                // Unsaved changes in either the member rows (counted by the base) or the list
                // record make the screen dirty.
                return base.HasChanges || adresslisteController.HasChanges();
            }
        }

        protected override void RejectChanges()
        {
            // The list repository is rolled back before the base undoes the member rows.
            adresslisteController.Repository.RejectChanges();
            base.RejectChanges();
        }

        public bool CanDeleteAdresseAdressliste()
        {
            // This delegates to the member controller, so the answer is about the address rows,
            // not the list record.
            return adresseAdresslisteController.IsDeletable();
        }

        protected override void Delete(object o)
        {
            // The base deletes first, then the list record is deleted.
            base.Delete(o);
            adresslisteController.Delete();
        }

        bool IsNewCommand(object o)
        {
            // A negative int means a new list. For example, -1 starts a new list, 5 loads list 5,
            // and any non-int argument loads without an id.
            if (o is int result)
            {
                return result < 0;
            }
            return false;
        }

        protected override void Load(object o)
        {
            if (IsNewCommand(o))
            {
                // New already calls base.New, so Load returns here without calling base.Load.
                New(o);
                return;
            }
            else if (o is int value)
            {
                adresslisteController.Load(value);
            }
            else
            {
                adresslisteController.Load();
            }
            base.Load(o);
        }

        protected override void VerifyInputs(object o)
        {
            base.VerifyInputs(o);

            adresslisteController.VerifyInputs();
        }

        protected override void Save(object o)
        {
            // The list is saved first so its Id is available when the member rows are moved to it
            // and saved by the base.
            adresslisteController.Save();

            adresseAdresslisteController.SetAdresslisteId(adresslisteController.Id);

            base.Save(o);
        }

        protected override void New(object o)
        {
            adresslisteController.New();
            base.New(o);
        }
    }
}
