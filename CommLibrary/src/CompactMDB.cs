/*
 * Compacts a Jet database file in place through the JRO.JetEngine COM object, which is bound late
 * through reflection. CompactDatabase writes a compacted copy to a new GUID-named .mdb in the same
 * folder. The original is then deleted and the copy is renamed to the original name. The COM
 * object is released in the finally block even when compaction or a file step throws.
 */
using System;
using System.IO;
using System.Reflection;

namespace CommLibrary
{
    public static class CompactMDB
    {
        /// COMPACT  MDB
        /// <param name="connectionString">資料庫連線字串</param>  
        /// <param name="mdwfilename">資料庫檔案名</param>  
        public static void doCompact(string connectionString, string mdwfilename)
        {
            object[] CDBargs;
            object jro = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
            try
            {
                // The "N" format gives 32 hex digits without hyphens, so the temporary name cannot
                // clash with an existing file.
                string newfilename = Path.Combine(Path.GetDirectoryName(mdwfilename), Guid.NewGuid().ToString("N") + ".mdb");
                CDBargs = new object[] { connectionString, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + newfilename + ";Jet OLEDB:Engine Type=5" };
                // CompactDatabase takes the source and target connection strings; if it throws,
                // the original file is left untouched.
                jro.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, jro, CDBargs);
                // Delete comes first because File.Move does not overwrite an existing file.
                File.Delete(mdwfilename);
                File.Move(newfilename, mdwfilename);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(jro);
                jro = null;
            }
        } //end
    }  
}
