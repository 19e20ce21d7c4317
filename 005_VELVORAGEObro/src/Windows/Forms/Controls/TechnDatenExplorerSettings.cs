/*
 * Serializable holder for the technical-data explorer's saved state: three layout strings and two
 * flags for which files to show, with a public parameterless constructor.
 */
using System;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    [Serializable]
    public class TechnDatenExplorerSettings
    {
        public string LayoutSettings { get; set; }
        public string BarLayoutSettings { get; set; }
        public string TechnischeProgrammDateienGridLayout { get; set; }
        public bool AlleDateienAnzeigen { get; set; }
        public bool DateienRekursivAnzeigen { get; set; }

        /// <summary>
        /// Kept public and parameterless because XmlSerializer needs one to create instances.
        /// </summary>
        public TechnDatenExplorerSettings()
        {
        }
    }
}
