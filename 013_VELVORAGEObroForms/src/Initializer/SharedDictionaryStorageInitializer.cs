/*
 * Registers spell-check dictionaries in the shared storage passed to the constructor, using a
 * dictionary folder under the application base directory. The constructor first makes sure that
 * folder and its Custom subfolder exist. It then adds one custom dictionary backed by files in
 * Custom, followed by one OpenOffice-style dictionary for each other subfolder that holds a .dic
 * or .aff file. Each such subfolder's name is used as its culture name. A subfolder that fails to
 * load is reported to the user and skipped, so the remaining ones still load.
 */
using VELVORA.Core.Contracts;

using System;
using System.Globalization;
using System.IO;
using System.Linq;

using DevExpress.XtraSpellChecker;

namespace VELVORA.GEObüro.Forms.Initializer {
    public class SharedDictionaryStorageInitializer {
        public SharedDictionaryStorageInitializer(SharedDictionaryStorage sharedDictionaryStorage, IServiceCreator<IUserCommunicator> user) {
            string dictionariesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wörterbücher");
            string customDictionariesPath = Path.Combine(dictionariesPath, "Custom");
            DirectoryInfo dictionariesDir = new DirectoryInfo(dictionariesPath);
            DirectoryInfo customDictionaryDir = new DirectoryInfo(customDictionariesPath);

            if (!dictionariesDir.Exists) {
                CreateDictionaryDir(dictionariesDir);
            }
            if (!customDictionaryDir.Exists) {
                customDictionaryDir.Create();
            }


            // The custom dictionary is added before the folder scan, so it comes first in the
            // storage's dictionary list.
            CreateCustomDictionary(sharedDictionaryStorage, customDictionaryDir);
            LoadOpenOfficeDictionaries(sharedDictionaryStorage, user, customDictionariesPath, dictionariesDir);
        }

        private void LoadOpenOfficeDictionaries(SharedDictionaryStorage sharedDictionaryStorage, IServiceCreator<IUserCommunicator> user, string customDictionaryPath, DirectoryInfo dictionariesDir) {
            // Custom is excluded by comparing full path strings, because it holds the custom
            // dictionary's files rather than an OpenOffice pair.
            foreach (string dictionaryPath in dictionariesDir.GetDirectories().Select(o => o.FullName).Where(o => o != customDictionaryPath)) {
                try {
                    // Only the first match of each pattern is used, and a folder with neither file
                    // is passed over without a message.
                    string dictFilePath = Directory.GetFiles(dictionaryPath, "*.dic").FirstOrDefault();
                    string affFilePath = Directory.GetFiles(dictionaryPath, "*.aff").FirstOrDefault();

                    if (!string.IsNullOrEmpty(affFilePath) || !string.IsNullOrEmpty(dictFilePath)) {
                        SpellCheckerOpenOfficeDictionary dictionary = new SpellCheckerOpenOfficeDictionary();
                        if (!string.IsNullOrEmpty(dictFilePath)) {
                            dictionary.DictionaryPath = dictFilePath;
                        }
                        if (!string.IsNullOrEmpty(affFilePath)) {
                            dictionary.GrammarPath = affFilePath;
                        }

                        string dictionaryName = Path.GetFileName(dictionaryPath);
                        // The folder name must be a valid culture name such as "de-DE"; otherwise
                        // the CultureInfo constructor throws and the catch below reports it.
                        dictionary.Culture = new CultureInfo(dictionaryName);
                        dictionary.CaseSensitive = true;
                        sharedDictionaryStorage.Dictionaries.Add(dictionary);
                    }
                } catch (Exception ex) {
                    // A communicator is created for each failure and shows the exception message
                    // under the caption "Wörterbuch".
                    user.Create().Error("Wörterbuch", ex.Message);
                    continue;
                }
            }
        }

        private void CreateCustomDictionary(SharedDictionaryStorage sharedDictionaryStorage, DirectoryInfo customDictionaryDir) {
            SpellCheckerCustomDictionary customDictionary = new SpellCheckerCustomDictionary();
            // Both paths point into Custom, but the files themselves are not created here.
            customDictionary.AlphabetPath = Path.Combine(customDictionaryDir.FullName, "Alphabet.txt");
            customDictionary.DictionaryPath = Path.Combine(customDictionaryDir.FullName, "Custom.dic");
            customDictionary.Culture = CultureInfo.InvariantCulture;
            customDictionary.CaseSensitive = true;
            sharedDictionaryStorage.Dictionaries.Add(customDictionary);
        }

        private void CreateDictionaryDir(DirectoryInfo dictionariesDir) {
            try {
                dictionariesDir.Create();
                // Any failure while setting up the folder is swallowed, so the constructor
                // continues and a later step may fail instead.
                dictionariesDir.Attributes = FileAttributes.ReadOnly;

                // The de-DE subfolder is created empty, so the folder scan skips it until
                // dictionary files are placed there.
                Directory.CreateDirectory(Path.Combine(dictionariesDir.FullName, "de-DE"));
            } catch (Exception) {
            }
        }
    }
}
