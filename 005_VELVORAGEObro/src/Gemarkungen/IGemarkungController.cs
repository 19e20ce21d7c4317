/*
 * Controls the editing of cadastral districts and their addresses through two DataTables. Events
 * announce adding, initialising, showing and reloading. Commands and methods save rows, add rows
 * or delete sub-rows, and a current location drives the district filter. Checks decide whether a
 * district key or name may be inserted, and ErrorMessage carries the related text. HasChanges and
 * IsLoadingData report state, and LastSavedGemarkungId holds the last saved id, typed as object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Input;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Gemarkungen.Data;

namespace VELVORA.GEObüro.Gemarkungen
{
    public interface IGemarkungController
    {
        event EventHandler AddingNew;
        event EventHandler InitializeAdresses;
        event EventHandler InitializeGemarkungen;
        event EventHandler Reloaded;
        /// <summary>
        /// PropertyChanged is declared here directly, and this interface does not extend
        /// INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
        event EventHandler ShowingAdresses;
        event EventHandler ShowingGemarkungen;

        ICommand SaveCommand { get; }
        ICommand AddNewCommand { get; }
        ICommand AddGemarkungCommand { get; }

        bool CanInsertGemarkungsschlüssel(string gemarkungsschlüssel);

        bool CanInsertGemarkungsnamen(string gemarkungsname);

        void ReloadRepositories();

        void Save();

        void ShowAdresses();

        void ShowGemarkungen();

        void InitAdresses();

        void InitGemarkungen();

        void SetDefaultValues(Dictionary<string, int> columnNameIdDict);

        DataRow RecentlyAdded { get; }

        DataRow CurrentLocation { get; set; }

        DataTable DataTableGemarkung { get; }

        DataTable DataTableGemarkungsAdressen { get; }

        void AddToGemarkungen(Gemarkung gemarkung);

        void DeleteSubFrom(DataRow row);

        int? CurrentLocationId { get; }

        int? CurrentLocationType { get; }

        string ErrorMessage { get; set; }

        bool HasChanges();

        bool HasCurrentLocation();

        bool IsGemarkung(DataRow row);

        DataRow[] GetLinkRows(DataRow row);

        string[] ColumnNames { get; }

        void SetGemarkungFilter(DataRow row);

        string GetCurrentLocationFilter();

        string StatusLine { get; }

        bool IsLoadingData { get; }

        object LastSavedGemarkungId { get; set; }
    }
}
