/*
 * Holds nested types and a helper for the search control: a serializable filter entry, an enum
 * choosing which kind of sub-object is listed, and a lazy database query for sub-order IDs. The
 * filter entry is built from an object array of name, value and type code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Controls.ControlTrees;
using VELVORA.Core.Forms.Controls.Operations;
using VELVORA.Core.Forms.Controls.Workflows;
using VELVORA.Core.Forms.Events;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.IO;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Extensions;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.Lizenz;
using SqlKata;
using Trafo;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Read from the global settings on every access, so a changed setting applies without
        /// recreating the control.
        /// </summary>
        public bool ExecuteOnDoubleClick => GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick;

        [Serializable]
        public class SerializableAuftragsfilterItem {
            public string _name;
            public object _wert;
            public int _typ;

            /// <summary>
            /// Lets the type be created without arguments, as serializers such as XmlSerializer
            /// require.
            /// </summary>
            public SerializableAuftragsfilterItem() { }

            /// <summary>
            /// Expects an object array laid out as name, value, int type; a null argument, fewer
            /// than three elements or a wrong element type makes this constructor throw.
            /// </summary>
            public SerializableAuftragsfilterItem(object o) {
                var itemArray = (object[])o;
                this._name = (string)itemArray[0];
                this._wert = itemArray[1];
                this._typ = (int)itemArray[2];
            }
        }

        [TypeConverter(typeof(GenericEnumConverter))]
        public enum UnterobjektArt : int {
            [ml_Description(437, "Adressen")]
            Adressen = 0,
            [ml_Description(159, "Aufträge")]
            Aufträge = 1,
        }
        /// <summary>
        /// Yields the ID of every GBAuftrag row that has an abschnitt and whose
        /// #Auftrag#Hauptauftrag equals auftragId; nothing runs until the caller starts
        /// enumerating.
        /// </summary>
        private static IEnumerable<int> GetSubOrders(int auftragId) {
            var sql = $@"
select ID
from GBAuftrag
where abschnitt is not null and #Auftrag#Hauptauftrag={auftragId}";

            // Command and reader stay open while the caller iterates and are disposed when
            // enumeration finishes or its enumerator is disposed.
            using var cmd = GBDB.Instance.CreateCommand(sql);
            using var reader = cmd.ExecuteReader();
            while (reader.Read()) {
                // The ID column must be an integer column, or GetInt32 throws.
                yield return reader.GetInt32(0);
            }
        }
    }
}
