/*
 * Declares two contracts with no implementation here: one prepares a DevExpress GridControl by
 * adding settings and creating a GridViewModel, and the other keeps grid layouts as byte arrays,
 * both as current settings and in a dictionary keyed by layout name.
 */
namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    using System;
    using System.Windows.Forms;
    
    using VELVORA.Core.Contracts;
    using VELVORA.Core.Contracts.Settings;
    using VELVORA.GEObüro.ViewModels;
    using DevExpress.XtraGrid;
    using System.Collections.Generic;


    public interface IGridControlViewInitializer
    {
        string SchreibschutzTabellenName { get; }
        void AddSettings(ISettingItemProvider settingItemProvider, GridControl gridControl);
        /// <summary>
        /// The user communicator is passed as Lazy, so an implementation can put off creating it
        /// until it is first used.
        /// </summary>
        GridViewModel CreateModel(Lazy<IUserCommunicator> user, IReportGenerator reportGenerator, Control gridControl);
    }

    public interface ILayoutSettingsManager
    {
        void SaveDefaultLayout();

        byte[] CurrentSettings { get; set; }

        Dictionary<string, byte[]> LayoutSettings { get; set; }

        string SelectedLayout { get; }

        void LoadDefaultLayout();

        void LoadLayout(string name);

        void SaveLayout(string name);

        void DeleteLayout(string name);
    }
}
