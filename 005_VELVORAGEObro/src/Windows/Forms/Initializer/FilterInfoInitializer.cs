/*
 * Fills a filter info panel with five status labels: the Auftrag filter, the archive filter, the
 * Firma filter, the Auftrag rights and whether Mitarbeiter addresses are hidden. The filter
 * button's icon signals whether an Auftrag filter is chosen. Icons for the five picture edits are
 * set once in the constructor. Everything else is recomputed by RefreshFilterView, which runs once
 * immediately and again on every LoadedData event of the FormDetail. The texts therefore reflect
 * the wrapper and rights state at those moments, not live changes in between.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Rechtegruppe.Enums;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Ressource;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	public class FilterInfoInitializer
	{
		private readonly SimpleButton filterInfoButton;
		private readonly AuftragFilterEditWrapper auftragFilterEditWrapper;
		private readonly FirmaFilterEditWrapper firmaFilterEditWrapper;
		private readonly LabelControl labelControlAuftragsfilterStatus;
		private readonly LabelControl labelControlArchivFilterStatus;
		private readonly LabelControl labelControlFirmaFilterStatus;
		private readonly LabelControl labelControlAuftragsrechteStatus;
		private readonly LabelControl labelControlMitarbeiteradressenStatus;


		/// <summary>
		/// Only the button, the two wrappers and the labels are kept; the FormDetail and the
		/// picture edits are used solely here.
		/// </summary>
		public FilterInfoInitializer(SimpleButton filterInfoButton, FormDetail formDetail, AuftragFilterEditWrapper auftragFilterEditWrapper, FirmaFilterEditWrapper firmaFilterEditWrapper, PictureEdit pictureEditAuftragsfilter, PictureEdit pictureEditArchiviertFilter, PictureEdit pictureEditFirmaFilter, PictureEdit pictureEditAuftragsrechte, PictureEdit pictureEditMitarbeiteradressen, LabelControl labelControlAuftragsfilterStatus, LabelControl labelControlArchivFilterStatus, LabelControl labelControlFirmaFilterStatus, LabelControl labelControlAuftragsrechteStatus, LabelControl labelControlMitarbeiteradressenStatus)
		{
			this.filterInfoButton = filterInfoButton;
			this.auftragFilterEditWrapper = auftragFilterEditWrapper;
			this.firmaFilterEditWrapper = firmaFilterEditWrapper;
			this.labelControlAuftragsfilterStatus = labelControlAuftragsfilterStatus;
			this.labelControlArchivFilterStatus = labelControlArchivFilterStatus;
			this.labelControlFirmaFilterStatus = labelControlFirmaFilterStatus;
			this.labelControlAuftragsrechteStatus = labelControlAuftragsrechteStatus;
			this.labelControlMitarbeiteradressenStatus = labelControlMitarbeiteradressenStatus;

			pictureEditAuftragsfilter.Image = Icons16.Folder_Open_16x16;
			pictureEditArchiviertFilter.Image = Icons16.Folder_Open_16x16;
			pictureEditFirmaFilter.Image = Icons16.Firma_16x16;
			pictureEditAuftragsrechte.Image = Icons16.Users_Lock_2_16x16;
			pictureEditMitarbeiteradressen.Image = Icons16.Contact_16x16;

			formDetail.LoadedData += () => { this.RefreshFilterView(); };
			this.RefreshFilterView();
		}

		private void RefreshFilterView()
		{
			this.RefreshFilterStatusTexte();
			this.SetFilterButtonIcon();
		}

		private void RefreshFilterStatusTexte()
		{
			string auftragsfilterStatus = GetAuftragsfilterStatus();
			string archiviertFilterStatus = GetArchiviertFilterStatus();
			string firmaFilterStatus = GetFirmaFilterStatus();
			string auftragsrechtStatus = GetAuftragsrechtStatus();
			string mitarbeiteradressenStatus = GetMitarbeiteradressenStatus();

			this.labelControlAuftragsfilterStatus.Text = auftragsfilterStatus;
			this.labelControlArchivFilterStatus.Text = archiviertFilterStatus;
			this.labelControlFirmaFilterStatus.Text = firmaFilterStatus;
			this.labelControlAuftragsrechteStatus.Text = auftragsrechtStatus;
			this.labelControlMitarbeiteradressenStatus.Text = mitarbeiteradressenStatus;
		}

		/// <summary>
		/// The filter counts as active only when the wrapper's SelectedIndex is above 0, so both
		/// index 0 and -1 show "&lt;nicht gewählt&gt;".
		/// </summary>
		private string GetAuftragsfilterStatus()
		{
			bool auftragslisteFilterAktiv = ExistsAuftragFilterSelection();
			return GetAuftragsfilterStatus(auftragslisteFilterAktiv);
		}

		private string GetAuftragsfilterStatus(bool auftragslisteFilterAktiv)
		{
			return auftragslisteFilterAktiv ? this.auftragFilterEditWrapper.GetSelectedFilterName() : "<nicht gewählt>";
		}

		/// <summary>
		/// Shows "ausblenden" only when ShowAlleAufträge compares equal to false; any other value
		/// gives "anzeigen".
		/// </summary>
		private string GetArchiviertFilterStatus()
		{
			bool archivFilterAktiv = ExistsNurNichtArchivierteFilter();
			return GetArchiviertFilterStatus(archivFilterAktiv);
		}

		private string GetArchiviertFilterStatus(bool archivFilterAktiv)
		{
			return archivFilterAktiv ? "ausblenden" : "anzeigen";
		}

		/// <summary>
		/// A Firma name that is null, empty or only whitespace counts as no selection and shows
		/// "&lt;alle Firmen&gt;".
		/// </summary>
		private string GetFirmaFilterStatus()
		{
			bool firmaFilterAktiv = this.ExistsFirmaSelection();
			return GetFirmaFilterStatus(firmaFilterAktiv);
		}

		private string GetFirmaFilterStatus(bool firmaFilterAktiv)
		{
			return firmaFilterAktiv ? this.firmaFilterEditWrapper.GetSelectedFirmaName() : "<alle Firmen>";
		}

		private string GetAuftragsrechtStatus()
		{
			// Reads the static GEObüroMain.meineRechte, so the text follows whatever rights object
			// is set there when the refresh runs.
			var auftragsrecht = GEObüroMain.meineRechte.AuftragsRechte;
			return ConvertToString(auftragsrecht);
		}

		private static string ConvertToString(Auftrags_Rechte currentAuftragsrecht)
		{
			// TypeDescriptor picks the converter registered for Auftrags_Rechte, so a
			// TypeConverter attribute on the enum decides the text; without one the default
			// EnumConverter yields the member name.
			return TypeDescriptor.GetConverter(currentAuftragsrecht).ConvertToString(currentAuftragsrecht);
		}

		private string GetMitarbeiteradressenStatus()
		{
			return GEObüroMain.meineRechte.Mitarbeiteradressen_sperren ? "ausblenden" : "anzeigen";
		}

		/// <summary>
		/// Uses the same SelectedIndex &gt; 0 test as the Auftrag status, so the red warning icon
		/// appears exactly when that label shows a filter name.
		/// </summary>
		private void SetFilterButtonIcon()
		{
			filterInfoButton.ImageOptions.Image = this.ExistsAuftragFilterSelection()
				? Icons16.Auftrag_Warning_Red_16x16
				: Icons16.Folder_Tick_16x16;
		}

		private bool ExistsFirmaSelection() => !string.IsNullOrWhiteSpace(firmaFilterEditWrapper.GetSelectedFirmaName());
		private bool ExistsAuftragFilterSelection() => auftragFilterEditWrapper.SelectedIndex > 0;
		private bool ExistsNurNichtArchivierteFilter() => auftragFilterEditWrapper.ShowAlleAufträge == false;
	}
}
