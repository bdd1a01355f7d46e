/*
 * Delete reply with no members beyond Code, Token, Data and Msg.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryDeleteResponse : Response
    {
    }
}
