/*
 * Column names a table column as a table and column pair, parsed from or printed as "table.col",
 * and answers exact, case-sensitive matches against either part or both.
 */
namespace ValrariaTableLibrary.Models
{
    public class Column
    {
        public string name { get; set; }
        public string table { get; set; }
        public string col { get; set; }

        /// <summary>
        /// Splits on every dot and keeps the first two pieces: "Orders.Id" gives table "Orders" and
        /// col "Id", and "a.b.c" gives "a" and "b"; input without a dot has no second piece and
        /// throws.
        /// </summary>
        public Column(string ps_content)
        {
            string[] arrCont = ps_content.Split('.');
            table = arrCont[0];
            col = arrCont[1];
        }
        public Column(string ps_table, string ps_col)
        {
            table = ps_table;
            col = ps_col;
        }

        public bool findTable(string ps_table)
        {
            return table.Equals(ps_table);
        }

        public bool findCol(string ps_col)
        {
            return col.Equals(ps_col);
        }

        public bool findContent(string ps_table, string ps_col)
        {
            if (findTable(ps_table))
            {
                if (findCol(ps_col))
                {
                    return true;
                }
            }
            return false;
        }

        public bool findContent(string ps_content)
        {
            string[] arrCont = ps_content.Split('.');
            if (arrCont.Length > 1)
            {
                return findContent(arrCont[0], arrCont[1]);
            }
            else
                return false;
        }

        public string toString()
        {
            return table + "." + col;
        }
    }
}
