/*
 * Participant kinds as integer codes: zero is Undefined, then 1 to 5.
 */
namespace ZenneNor.Public.Ajax.Common
{
    public enum ParticipantType : int
    {
        Undefined = 0,
        User,
        UserGroup,
        Resource,
        ResourceGroup,
        ExternalUser,
    }
}
