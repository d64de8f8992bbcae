/*
 * Image reads and writes the base response's raw ResponseString.
 */
namespace ZenneNor.Public.Ajax.Image
{
    public class ImageGetResponse : BaseResponse
    {
        public string Image { get { return ResponseString; } set { ResponseString = value; } }
    }
}
