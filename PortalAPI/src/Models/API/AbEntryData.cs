using ObviLix.AbEntry.Read;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API.AbEntry;


namespace PortalAPI.Models.API
{
    /// <summary>
    /// Has no members; entry data is held in the Data class.
    /// </summary>
    public class AbEntryData
    {
    }
}
