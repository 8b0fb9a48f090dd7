namespace RalleLor.GuardTracker.Client.Forms
{
    /// <summary>
    /// A screen whose layout is kept in the client config (Config.Layout): the default captured at
    /// load, the user's layout saved and restored, and the default put back on reset.
    /// </summary>
    internal interface ILayoutManager
    {
        void SaveDefaultLayout();

        void SaveLayout();

        void RestoreLayout();

        void ResetLayout();
    }
}
