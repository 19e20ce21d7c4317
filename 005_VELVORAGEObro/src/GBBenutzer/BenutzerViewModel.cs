/*
 * Grid view model for the user list. It adds two commands and licence saving to the generic grid
 * model. The directory sync command asks for confirmation and then hands the work to the
 * controller. The password reset command casts its parameter to an object array and passes it to
 * the controller. Saving runs the base save and then the licence manager's save.
 */
using System;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Lizenzen;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerViewModel : GridViewModel
    {
        #region Constructor

        private BenutzerLizenzManager benutzerLizenzManager;
        /// <summary>
        /// Backing field of AbgleichActiveDirectoryCommand.
        /// </summary>
        private DefaultCommand cmh;
        /// <summary>
        /// Backing field of ResetPasswordsCommand.
        /// </summary>
        private DefaultCommand cmi;

        /// <summary>
        /// The Autofac KeyFilter attribute injects the access right registered under the key
        /// Zugriffsrechte.Benutzer.
        /// </summary>
        public BenutzerViewModel(
            BenutzerController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Benutzer)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController,
            BenutzerLizenzManager benutzerLizenzManager)
            : base(controller, mergeService, userCommunicator,
                zugriffsrecht, waitController)
        {
            this.benutzerLizenzManager = benutzerLizenzManager;
            AbgleichActiveDirectoryCommand =
                new DefaultCommand((o) => AbgleichActiveDirectory());

            ResetPasswordsCommand =
                new DefaultCommand((o) => ResetPasswords((object[])o));
        }

        protected override void Save()
        {
            // User rows are saved first, then the licence data.
            base.Save();
            benutzerLizenzManager.Save();
        }
        #endregion

        #region Commands
        public DefaultCommand AbgleichActiveDirectoryCommand
        {
            get { return cmh; }
            private set
            {
                // Assigning the same instance raises no change notification.
                if (Equals(cmh, value))
                    return;

                var oldValue = AbgleichActiveDirectoryCommand;
                cmh = value;
                var newValue = AbgleichActiveDirectoryCommand;

                OnPropertyChanged(nameof(AbgleichActiveDirectoryCommand), oldValue, newValue);
            }
        }

        public DefaultCommand ResetPasswordsCommand
        {
            get { return cmi; }
            private set
            {
                if (Equals(cmi, value))
                    return;

                var oldValue = ResetPasswordsCommand;
                cmi = value;
                var newValue = ResetPasswordsCommand;

                OnPropertyChanged(nameof(ResetPasswordsCommand), oldValue, newValue);
            }
        }
        #endregion


        #region CommandMethods

        private bool CanAbgleichActiveDirectory()
        {
            // Returns the user's answer. The sync runs only on true.
            return userCommunicator.Value.Question("Active Directory Abgleich",
                    "Möchten Sie jetzt den Abgleich mit der Active Directory starten?" +
                    "\r\n" +
                    "\r\n* Es werden alle Benutzer aus dem Active Directory nach GEObüro übernommen." +
                    "\r\n* Bei einer großen Anzahl von Benutzern kann dies längere Zeit in Anspruch nehmen." +
                    "\r\n* Alle GEObüro-Benutzer, deren Benutzername nicht im Active Directory vorhanden sind, werden in GEObüro gesperrt." +
                    "\r\n");
        }

        private void AbgleichActiveDirectory()
        {
            if (CanAbgleichActiveDirectory())
                BenutzerController.AbgleichActiveDirectory();
        }

        private void ResetPasswords(object[] o)
        {
            BenutzerController.ResetPasswords(o);
        }

        #endregion

        #region PrivateProperties
        #region Model
        /// <summary>
        /// The constructor passes a BenutzerController to the base class, so this cast holds.
        /// </summary>
        private BenutzerController BenutzerController => (BenutzerController)base.Controller;
        #endregion
        #endregion
    }
}
