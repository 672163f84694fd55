// Stand-in for MahApps.Metro (no NuGet version is served here): dialog settings (this stand-in does not animate).
namespace MahApps.Metro.Controls.Dialogs
{
    /// <summary>
    /// Both default to false here; MahApps.Metro sets them true.
    /// </summary>
    public class MetroDialogSettings
    {
        public bool AnimateShow { get; set; }

        public bool AnimateHide { get; set; }
    }
}
