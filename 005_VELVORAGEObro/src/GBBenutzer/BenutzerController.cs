/*
 * Extends the generic item controller for users with two jobs: a licence check after each save,
 * and a sync with Active Directory. The save handler counts web-app users that are not blocked and
 * warns when that count is above the licence count returned by a delegate. The sync detaches the
 * repository's data source and reads the directory's user accounts. It creates rows for account
 * names not yet present as a Name, then blocks every row whose Name is not among the account
 * names. The data source is reattached even if a step throws.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerController : VELVORA.Core.BL.ItemController<VELVORA.GEObüro.DAL.BenutzerItem, IBenutzerItem, int>
    {
        /// <summary>
        /// Resolved only when a message has to be shown.
        /// </summary>
        private readonly Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Called on every save, so the licence count is read fresh each time.
        /// </summary>
        private readonly Func<int> getAnzahlMobileLizenzen;
        /// <summary>
        /// Unwraps the repository given to the constructor; the cast throws if it does not wrap a
        /// BenutzerRepository.
        /// </summary>
        public BenutzerRepository BenutzerRepository => (BenutzerRepository)((ItemRepository<IBenutzerItem>)Repository).Repository;

        public BenutzerController(
            ItemRepository<IBenutzerItem> repository,
            Lazy<IUserCommunicator> userCommunicator,
            BenutzerVerifier verifier,
            Func<int> getAnzahlMobileLizenzen)
            : base(repository, -1)
        {
            this.getAnzahlMobileLizenzen = getAnzahlMobileLizenzen;
            this.userCommunicator = userCommunicator;
            Verifier = verifier;
            // Hooks the licence check to every completed save.
            Saved += BenutzerController_Saved;
        }

        private void BenutzerController_Saved(object sender, EventArgs e)
        {
            var anzahlMobileBenutzer = BenutzerRepository.GetAnzahlMobileBenutzer();
            var anzahlMobileLizenzen = getAnzahlMobileLizenzen();

            // Example: 5 active mobile users and 3 licences give fehlendeLizenzen = 2. Equal
            // counts show nothing.
            if (anzahlMobileBenutzer > anzahlMobileLizenzen)
            {
                var fehlendeLizenzen = anzahlMobileBenutzer - anzahlMobileLizenzen;
                ShowMobileLizenzError(fehlendeLizenzen, anzahlMobileLizenzen);
            }
        }

        private void ShowMobileLizenzError(int fehlendeLizenzen, int anzahlMobileLizenzen)
        {
            // Exactly one missing licence gets singular wording; any other count is put into the
            // plural text.
            var fehlendeLizenzenMessage = fehlendeLizenzen == 1
                ? "Es fehlt eine GEObüro Mobile Lizenz!"
                : $"Es fehlen {fehlendeLizenzen} GEObüro Mobile Lizenzen!";

            userCommunicator.Value.Hand("Lizenz",
                $"{fehlendeLizenzenMessage}\r\n" +
                $"Sie haben mehr Benutzer für GEObüro Mobile freigeschaltet\r\n" +
                $"als Lizenzen ({anzahlMobileLizenzen}) verfügbar sind.\r\n");
        }

        public void AbgleichActiveDirectory()
        {
            // Paired with the finally block, so the data source is restored even when the
            // directory query or a row change fails.
            BenutzerRepository.BeginActiveDirectoryExchange();
            try
            {
                var results = GetActiveDirectoryUsers();
                // Both lists hold upper-cased distinct values. The helpers below add to them as
                // users are created, so later directory entries in the same run see those
                // additions.
                var kurznamen = BenutzerRepository.GetDistinctKurznamen();
                var namen = BenutzerRepository.GetDistinctNamen();
                // Returns every account name found, existing or new. The next step therefore
                // blocks only users that are absent from the directory.
                var adBenutzer = CreateActiceDirectoryUsersThatDoesNotExist(results, kurznamen, namen);
                BenutzerRepository.SetNotActiveDirectoryUsersAsGesperrt(adBenutzer);
            }
            finally
            {
                BenutzerRepository.EndActiveDirectoryExchange();
            }
        }

        private List<string> CreateActiceDirectoryUsersThatDoesNotExist(SearchResultCollection results, List<string> kurznamen, List<string> namen)
        {
            var activeDirectoryUserList = new List<string>();

            foreach (SearchResult res in results)
            {
                // Entries without a samaccountname are skipped. They are neither created nor
                // counted as present, so a matching user would be blocked.
                var samName = res.Properties["samaccountname"];
                if (samName.Count == 0)
                    continue;
                var nameInAd = samName[0].ToString();

                if (!activeDirectoryUserList.Contains(nameInAd))
                    activeDirectoryUserList.Add(nameInAd);

                // The account name is upper-cased before the lookup, so an existing Name matches
                // regardless of case.
                if (IsNewUser(namen, nameInAd))
                    CreateNewUser(kurznamen, namen, res, nameInAd);
            }

            return activeDirectoryUserList;
        }

        private void CreateNewUser(List<string> kurznamen, List<string> namen, SearchResult res, string nameInAD)
        {
            var kurzname = GetNewKurzname(kurznamen, nameInAD);
            var name = GetNewName(namen, nameInAD);
            var unterschrift = GetNewUnterschrift(res);

            // Passes 0 as the Rechtegruppe for each created user.
            BenutzerRepository.CreateNewUser(kurzname, name, unterschrift, 0);
        }

        private string GetNewKurzname(List<string> kurznamen, string nameInAD)
        {
            // Example with a maximum of 4: "mmueller" becomes "MMUE". If "MMUE" is already taken,
            // an empty Kurzname is returned, which the verifier later reports as missing.
            var maxKurznamenLength = BenutzerRepository.GetMaxKurznamenLength();
            var kurzname = nameInAD.Length > maxKurznamenLength
                ? nameInAD.Substring(0, maxKurznamenLength).ToUpper()
                : nameInAD.ToUpper();
            if (kurznamen.Contains(kurzname))
                kurzname = string.Empty;
            else
                kurznamen.Add(kurzname);

            return kurzname;
        }

        private string GetNewName(List<string> namen, string nameInAD)
        {
            // Keeps the directory's original case for the stored Name. The upper-cased form is
            // added to the list so that a later entry differing only in case counts as existing.
            var name = nameInAD;
            if (namen.Contains(nameInAD.ToUpper()))
                name = string.Empty;
            else
                namen.Add(nameInAD.ToUpper());

            return name;
        }

        private string? GetNewUnterschrift(SearchResult res)
        {
            // Uses the first displayname value, cut to the column's maximum length. It stays null
            // when the attribute is absent, and the repository then leaves Unterschrift unset.
            string? unterschrift = null;
            var displayname = res.Properties["displayname"];
            if (displayname.Count > 0)
            {
                unterschrift = displayname[0].ToString();
                var maxUnterschriftLength = BenutzerRepository.GetMaxUnterschriftLength();
                if (unterschrift.Length > maxUnterschriftLength)
                    unterschrift = unterschrift.Substring(0, maxUnterschriftLength);
            }

            return unterschrift;
        }

        private bool IsNewUser(List<string> namen, string nameInAD) => !namen.Contains(nameInAD.ToUpper());

        private SearchResultCollection GetActiveDirectoryUsers()
        {
            // A parameterless DirectoryEntry binds to the current default domain. The filter
            // selects person objects of class user that have any givenname.
            var directoryEntry = new DirectoryEntry();
            var searcher = new DirectorySearcher(directoryEntry)
            {
                Filter = "(&(objectCategory=Person)(objectClass=User)(givenname=*))"
            };
            var results = searcher.FindAll();
            return results;
        }

        public void ResetPasswords(object[] rows)
        {
            // The returned count is the number of rows passed in, so a message appears whenever at
            // least one row was given.
            var changedCount = BenutzerRepository.ResetPasswords(rows);
            if (changedCount > 0)
                ShowPasswordMessage(changedCount);
        }

        private void ShowPasswordMessage(int anzahl)
        {
            string title, message;

            // One row gets singular wording and more than one gets plural. The message says the
            // change still has to be saved.
            if (anzahl > 1)
            {
                title = "Passwörter ";
                message = "Passwörter wurden ";
            }
            else
            {
                title = "Passwort ";
                message = "Passwort wurde ";
            }

            title += "gelöscht";
            message += "gelöscht. Zum Übernehmen der Änderung müssen Sie speichern.";

            userCommunicator.Value.Info(title, message);
        }
    }
}
