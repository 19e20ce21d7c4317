/*
 * Contract for a data object hosted by the shell. It reports readiness to load and raises
 * ReadyForLoadingChanged. It takes selections through SetSelect and OnSelected while raising
 * Selected. It tracks and rejects unsaved changes and validates and saves through Speichern, with
 * a flag to reload afterwards. It answers the On-prefixed toolbar handlers. IsSpeichernd returns a
 * nullable bool, so callers must handle null as a third outcome.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Contracts
{
    public interface IGBObjekt
    {
        bool? IsSpeichernd();

        IGBZugriffsrecht GetZugriffsrecht();

        event EventHandler ReadyForLoadingChanged;
        void RegisterForNavigatorChange(System.Action action);
        bool ReadyForLoading { get; }
        string TrimbleAnalyticsGroupName { get; set; }
        string Name { get; }
        bool RechteBerücksichtigen { get; }
        SelectEventArgs CurrentElem { get; }
        bool SofortLöschen { get; set; }
        string DruckArt { get; set; }
        bool StandardQuer { get; set; }
        bool AutoOpen { get; }
        INavigator Navigator { get; set; }
        bool SofortLaden { get; }

        bool HasChanges();
        void RejectChanges();
        void SetSelect(SelectEventArgs args);
        void OnSelected(object sender, SelectEventArgs args);
        event SelectEventHandler Selected;
        void OnSaved();
        void InitializeForFirstUsage();
        void SetReadyForLoading();
        void OnVorigerNächster(bool richtung);
        bool IsDeletable();

        bool Validate();
        bool Speichern(bool reloadAfterSave);
        bool OnSpeichern();
        void OnNeu();
        void OnAktualisieren();
        bool OnKopieren();
        bool OnEinfuegen();
        void OnDrucken();
        void OnAnsicht();
        void OnLöschen();
        void OnVerschmelzen();
    }
}
