/*
 * Holds the reply to a logout and adds no fields of its own.
 */
namespace ZenneNor.Public.Ajax.Login {
    public class LogoutResponse : BaseResponse {

    }
}
