using System;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.IO;

namespace VELVORA.GEObüro.GeldTransfer
{
    /// <summary>
    /// What the transfer list does with its rows: fill empty fields from the addresses, check the
    /// rows, and write the transfer files for the rows due up to a date.
    /// </summary>
    internal class GeldTransferController
    {
        private readonly SepaAutoCompleter autoCompleter;
        private readonly GeldTransferValidator validator;
        private readonly GeldTransferExport export;

        public GeldTransferController(SepaAutoCompleter autoCompleter, GeldTransferValidator validator, GeldTransferExport export)
        {
            this.autoCompleter = autoCompleter;
            this.validator = validator;
            this.export = export;
        }

        /// <summary>
        /// True when rows were filled in.
        /// </summary>
        public bool AutoComplete()
        {
            return autoCompleter.AutoComplete();
        }

        /// <summary>
        /// True when a row has an error; the rows carry their messages.
        /// </summary>
        public bool Validate()
        {
            return validator.ValidateRows();
        }

        public void Export(DateTime exportBis)
        {
            export.Export(exportBis);
        }
    }
}
