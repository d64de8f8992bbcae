using Microsoft.Office.Interop.Outlook;

namespace ZenneNor.Forms
{
    /// <summary>
    /// The dialog of PSTInfoCommand, with only what that command uses: after the dialog closes it
    /// displays ComposedMail when one was left behind. Nothing here composes one, and nothing
    /// creates the command.
    /// </summary>
    public class PSTInfoDialog : OXDialogBase
    {
        public MailItem ComposedMail { get; private set; }
    }
}
