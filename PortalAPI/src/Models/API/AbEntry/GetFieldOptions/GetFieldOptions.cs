/*
 * An AbEntry payload that holds one Options object with an integer Type; several AbEntry request
 * types carry it.
 */
using System;

namespace PortalAPI.Models.API.AbEntry.GetFieldOptions
{
    public class AbEntry
    {
        public Options Options { get; set; }
    }

    public class Options
    {
        public Int32 Type { get; set; }
    }

}
