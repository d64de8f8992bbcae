namespace ZenneNor.Public.Ajax.MailFilter
{
    /// <summary>
    /// Result is a single string.
    /// </summary>
	public class MailFilterScriptGetResponse : BaseResponse
	{

	}
}
