/*
 * Deletes or opens the files behind IDateiInfo items, and asks the user before deleting. Both
 * services are Lazy, so they are resolved only when a question is asked or a path is started.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using System.IO;
using System.Linq;

namespace VELVORA.Core.IO
{
    public class DateiInfoOperations
    {
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly Lazy<IProcessService> processService;

        public DateiInfoOperations(Lazy<IUserCommunicator> userCommunicator, Lazy<IProcessService> processService)
        {
            this.processService = processService;
            this.userCommunicator = userCommunicator;
        }

        public bool DeleteFiles(IEnumerable<IDateiInfo> dateien)
        {
            // The query is lazy, so Count, First and the foreach each re-run it and re-check
            // existence. Null items and blank paths are filtered out.
            var pfade = dateien.Where(d => ExistPath(d?.Pfad)).Select(d => d.Pfad);
            if (!QuestionFileDelete(pfade))
                return false;
            foreach (var path in pfade)
                File.Delete(path);
            return true;
        }
        private bool QuestionFileDelete(IEnumerable<string> pfade)
        {
            // A single file is named in the question; otherwise the count is shown.
            var question = pfade.Count() == 1 ? $"Möchten Sie die Datei \"{pfade.First()}\" wirklich löschen?" : $"Möchten Sie die {pfade.Count()} ausgewählten Dateien wirklich löschen?";
            // Only an explicit true counts as consent; false or null (cancel) aborts.
            return userCommunicator.Value.QuestionCancel("Dateien löschen", question) == true;
        }
        /// <summary>
        /// True for an existing file or an existing directory.
        /// </summary>
        public static bool ExistPath(string path) => !string.IsNullOrWhiteSpace(path) && (Directory.Exists(path) || File.Exists(path));
        public bool Execute(IDateiInfo dateiInfo)
        {
            if (!ExistPath(dateiInfo?.Pfad))
                return false;
            ExecutePath(dateiInfo);
            return true;
        }
        private void ExecutePath(IDateiInfo datei)
        {
            // Starts the path itself, with no arguments and no working directory.
            processService.Value.Start(datei.Pfad, null, null);
        }
    }
}
