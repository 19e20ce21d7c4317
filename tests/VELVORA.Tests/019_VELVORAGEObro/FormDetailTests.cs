using System;
using System.Reflection;
using System.Runtime.Serialization;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Windows.Forms;
using Xunit;

namespace VELVORA.Tests.GEObuero.Windows
{
    /// <summary>
    /// Which views of a detail window may be shared or copied into a new window. The window's
    /// constructor opens the database, so its helpers are called on a window whose view the test
    /// sets.
    /// </summary>
    public class FormDetailTests
    {
        private const BindingFlags Alle = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static FormDetail Fenster(string objektName)
        {
            var fenster = (FormDetail)FormatterServices.GetUninitializedObject(typeof(FormDetail));
            GC.SuppressFinalize(fenster);
            fenster.ObjektControl = new XtraUserControl { Name = objektName };
            return fenster;
        }

        [Fact]
        public void TheSearchAndVisualisationViewsOfferNoSharing()
        {
            var getFormName = typeof(FormDetail).GetMethod("GetFormName", Alle);

            Assert.Null(getFormName.Invoke(Fenster("ObjektSuche"), null));
            Assert.Null(getFormName.Invoke(Fenster("ObjektVisualisieren"), null));
            Assert.Equal("Auftrag", getFormName.Invoke(Fenster("ObjektAuftrag"), null));
        }
    }
}
