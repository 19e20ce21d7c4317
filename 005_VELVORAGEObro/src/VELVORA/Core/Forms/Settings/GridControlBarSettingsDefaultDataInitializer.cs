using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Settings;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Makes the form's settings store fill a fresh repository from an embedded XML resource
    /// whenever defaults are needed. The control must already sit on a VELVORAForm with a
    /// DetailSettingsStore, or the casts fail.
    /// </summary>
    public class GridControlBarSettingsDefaultDataInitializer
    {
        public GridControlBarSettingsDefaultDataInitializer(Control control, Assembly assembly, string ressourceName)
        {
            var detailSettings = (DetailSettingsStore)((VELVORA.Core.Forms.VELVORAForm)control.FindForm()).SettingsController.Store;
            detailSettings.SetDefaultData = (Func<IDataTableRepository> repositoryFunc) =>
            {
                var repository = repositoryFunc.Invoke();
                using (var xml = new StreamReader(assembly.GetManifestResourceStream(ressourceName), true))
                {
                    repository.DataTable.ReadXml(xml);
                }

                return repository;
            };
        }
    }
}
