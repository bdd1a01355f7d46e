/*
 * Lead payload that holds one Options object whose only member is an integer Type.
 */
using System;

namespace PortalAPI.Models.API.Lead.GetFieldOptions
{
    public class Lead
    {
        public Options Options { get; set; }
    }

    public class Options
    {
        public Int32 Type { get; set; }
    }

}
