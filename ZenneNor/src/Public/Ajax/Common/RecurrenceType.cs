/*
 * Integer recurrence codes: None is 0, and Daily through Yearly run 1 to 4.
 */
namespace ZenneNor.Public.Ajax.Common
{
    public enum RecurrenceType : int
    {
        None = 0,
        Daily,
        Weekly,
        Monthly,
        Yearly,
    }
}
