/*
 * Appends quoted field comparisons into one DataTable filter string; Add("RegNo","=","P1001","")
 * yields RegNo = 'P1001'.
 */
namespace Cylaza.Sysatro.CAS.Core
{
    public class Criteria
    {
        private string mFilter = "";

        public void Add(string field, string operation, string value, string join)
        {
            // Doubled quotes keep a value like O'Brien inside the literal.
            mFilter += " " + join + " " + field + " " + operation + " '" + (value ?? "").Replace("'", "''") + "'";
        }

        public override string ToString()
        {
            return mFilter;
        }
    }
}
