namespace ObviLix.Json
{
    /// <summary>
    /// This class turns what would normally be a string into an object. As an
    /// example, the return string normally is similar to {"Types":""} when querying
    /// the "Types" AbEntry defaultfield. Using this class the return string instead
    /// becomes {"Types":{"Items":""}}. Note that ADD the "{Items:""}"  portion. The
    /// reason for this is that all such return values follows this same pattern.
    /// Ie. For "Add" defaultfield the return values are:
    /// {"Add":{
	///			"Add1":"","Add2":"","City":"",
	///			"StateProv":"","ZipCode":"",
	///			"Country":"","Normalized":""
	///		}},
    /// </summary>
    class AbEntryGetFieldInfoData
    {

    }
}
