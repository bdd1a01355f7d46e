/*
 * Authentication reply with only the Response members Code, Token, Data and Msg.
 */
namespace PortalAPI.Models.API
{
    public class AuthenticateResponse : Response
    {
    }
}
