// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): the interfaces with
// the members the add-in calls, nothing more. The host stand-in implements them in memory.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface NameSpace
    {
        Folders Folders { get; }
    }

    public interface Folders : IEnumerable
    {
        int Count { get; }

        MAPIFolder this[object Index] { get; }
    }

    public interface MAPIFolder
    {
        string EntryID { get; }

        object MAPIOBJECT { get; }
    }
}
