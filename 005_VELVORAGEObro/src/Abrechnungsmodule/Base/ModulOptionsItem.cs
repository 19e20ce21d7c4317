/*
 * Serializable holder that pairs an Ident string with an Xml string and has no logic of its own.
 */
using System;
using VELVORA.GEObüro.Data;
using System.ComponentModel.Design;
using System.Drawing.Design;
using VELVORA.GEObüro.Windows.Forms.Design;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    [Serializable]
    public class ModulOptionsItem
    {
        public string Ident { get; set; }
        public string Xml { get; set; }
    }
}
