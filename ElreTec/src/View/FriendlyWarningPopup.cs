/*
 * The warning the main window hands the settings page: the program's message box with OK only.
 */
namespace ElreTec.View
{
    public class FriendlyWarningPopup : SEdialog
    {
        public FriendlyWarningPopup()
        {
            ShowCancel = false;
            Title = "Warning";
        }
    }
}
