/*
 * Returns a view of OpConsult rows whose RegNo equals the given number, unsorted, current rows
 * only.
 */
using System.Data;

namespace Cylaza.Sysatro.CAS.Core
{
    public class OpConsultBLL
    {
        public DataView GetConsults(string regNo)
        {
            Criteria crit = new Criteria();
            crit.Add("RegNo", "=", regNo, "");
            return new DataView(new GenFunction().GetTable("OpConsult"), crit.ToString(), "", DataViewRowState.CurrentRows);
        }
    }
}
