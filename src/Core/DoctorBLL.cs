/*
 * Reads doctor rows from the clinic data and reshapes them, either into DoctorDto objects or into
 * a flat team table. Every lookup goes through Find, which builds a one-condition Criteria and
 * runs DataTable.Select, so values are compared as quoted strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cylaza.Sysatro.CAS.Domain;

namespace Cylaza.Sysatro.CAS.Core
{
    public class DoctorBLL
    {
        private static DataRow[] Find(DataTable dtDoctor, string field, object value)
        {
            Criteria crit = new Criteria();
            crit.Add(field, "=", Convert.ToString(value), "");
            return dtDoctor.Select(crit.ToString());
        }

        public object Retrieve(Criteria crit)
        {
            List<DoctorDto> dtoList = new List<DoctorDto>();
            // GetTable reloads the XML on each call; null cells become empty strings through
            // ToString.
            foreach (DataRow dr in new GenFunction().GetTable("Doctor").Select(crit.ToString()))
            {
                dtoList.Add(new DoctorDto { Salutation = dr["Salutation"].ToString(), DocName = dr["DocName"].ToString(), DocQualification = dr["DocQualification"].ToString(), DocPhone = dr["DocPhone"].ToString() });
            }
            return dtoList;
        }

        public DataTable GetDeptDoctors(string docode, string filter, string flag)
        {
            DataTable dtDoctor = new GenFunction().GetTable("Doctor");
            DataTable dtable = new DataTable();
            foreach (string column in "DO_CODE,ASSTDOC_NAME,DOC_QUAL,DTC_DESC,MAINDOC_CODE,MAINDOC_NAME,MAINDOC_QUAL".Split(','))
            {
                dtable.Columns.Add(column);
            }
            // Adds one output row per team member for every doctor matching docode; the main
            // doctor's code, name and qualification repeat on each row.
            foreach (DataRow drDoc in Find(dtDoctor, "DoCode", docode))
            {
                // Takes the first row whose DoCode equals this doctor's MainDocCode; with no such
                // row the indexer throws.
                DataRow drMain = Find(dtDoctor, "DoCode", drDoc["MainDocCode"])[0];
                foreach (DataRow dr in Find(dtDoctor, "MainDocCode", drDoc["MainDocCode"]))
                {
                    dtable.Rows.Add(dr["DoCode"], dr["DocName"], dr["DocQualification"], dr["Designation"], drMain["DoCode"], drMain["DocName"], drMain["DocQualification"]);
                }
            }
            return dtable;
        }
    }
}
