/*
 * Exposes the base type's raw response string as Image.
 */
namespace ZenneNor.Public.Ajax.Image {
    public class ImageGetResponse : BaseResponse {
        public string Image { get { return ResponseString; } set { ResponseString = value; } }
    }
}
