/*
 * Selects the fields a read returns. CustomRead without a scope sends DefaultFields, which sets
 * the inherited Key's ID and Value and every field here to 1.
 */
using ObviLix.Json.Request;

namespace ObviLix.Custom.Read
{
    public class Fields : JSONRequest
    {
        public int ApplicationId { get; set; }

        public int Name { get; set; }

        public int Description { get; set; }

        public int Text1 { get; set; }

        public int Text2 { get; set; }

        public int Text3 { get; set; }

        public int Text4 { get; set; }
        
        /// <summary>
        /// Unlike CustomRequest's default, this one includes Text4 and leaves out LastModifyDate.
        /// </summary>
        public static Fields DefaultFields()
        {
            Fields fields = new Fields();
            fields.Key = new RequestKey
            {
                ID = 1,
                Value = 1
            };
            fields.ApplicationId = 1;
            fields.Name = 1;
            fields.Description = 1;
            fields.Text1 = 1;
            fields.Text2 = 1;
            fields.Text3 = 1;
            fields.Text4 = 1;
            return fields;
        }
    }
}
