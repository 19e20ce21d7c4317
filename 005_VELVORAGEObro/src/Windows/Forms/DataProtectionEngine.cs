namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Asks for the state of the data protection service, an outside program that guards the
    /// database while it runs. No such service belongs to the program, so it is reported as not
    /// installed, and the main window then measures the database itself.
    /// </summary>
    internal static class DataProtectionEngine
    {
        public static DataProtectionServiceState GetDataProtectionServiceState()
        {
            return new DataProtectionServiceState(DataProtectionServiceState.ServiceStatus.NOT_INSTALLED);
        }
    }

    internal class DataProtectionServiceState
    {
        public enum ServiceStatus
        {
            NOT_INSTALLED,
            STOPPED,
            STARTED
        }

        public DataProtectionServiceState(ServiceStatus status)
        {
            serviceStatus = status;
        }

        public readonly ServiceStatus serviceStatus;
    }
}
