/*
 * Locates files in the App_Data folder beside the application base directory, appending
 * timestamped log lines there and loading named tables from an XML dataset.
 */
using System;
using System.Data;
using System.IO;

namespace Cylaza.Sysatro.CAS.Core
{
    public class GenFunction
    {
        private static string AppDataPath(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", fileName);
        }

        public void AddToLogFile(string message, Exception ex, string module, string user)
        {
            File.AppendAllText(AppDataPath("Log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + " " + ex + " " + module + " " + user + Environment.NewLine);
        }

        public DataTable GetTable(string tableName)
        {
            DataSet dsClinic = new DataSet();
            // Parses Clinic.xml on every call; an unknown table name yields null.
            dsClinic.ReadXml(AppDataPath("Clinic.xml"));
            return dsClinic.Tables[tableName];
        }
    }
}
