namespace RalleLor.GuardTracker.Client.Settings
{
    /// <summary>
    /// A page of the settings dialog. Restore fills the page from the configuration when the dialog
    /// opens, Save writes the page back on OK, and Closing runs when the dialog closes by OK or by
    /// Cancel.
    /// </summary>
    public interface ISettingsControl
    {
        void Restore();

        void Save();

        void Closing();
    }
}
