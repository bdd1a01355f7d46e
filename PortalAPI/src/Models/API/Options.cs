/*
 * Holds a single boolean, Complex; it is unrelated to the nested Options types that hold Type.
 */
namespace PortalAPI.Models.API
{
    public class Options
    {
        public bool Complex { get; set; }
    }
}
