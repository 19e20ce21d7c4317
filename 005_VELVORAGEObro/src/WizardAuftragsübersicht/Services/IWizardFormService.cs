namespace VELVORA.GEObüro.WizardAuftragsübersicht.Services
{
    /// <summary>
    /// Provides an interface for the Wizard form controller.
    /// </summary>
    public interface IWizardFormService
    {
        /// <summary>
        /// Opens the form.
        /// </summary>
        void Open();
    }
}
