/*
 * Reply to a rule update, adding no fields to BaseResponse.
 */
namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterUpdateResponse : BaseResponse
	{
	}
}
