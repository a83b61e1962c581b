/*
 * Runs SQL queries against VendorServiceDB.mdb in the application's base directory through the Jet
 * OLE DB provider, returning each result as a DataSet.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace MeldeLio
{
    public class AccessDB
    {
        /// <summary>
        /// Computed once per process by appending the file name to the application base directory.
        /// </summary>
        protected static string connectionString =
          "Provider=Microsoft.Jet.OLEDB.4.0;" +
          @"Data Source= "+AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"\\VendorServiceDB.mdb";
        
        public static DataSet Query(string SQLString)
        {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        connection.Open();
                        OleDbDataAdapter command = new OleDbDataAdapter(SQLString, connection);
                        // Rows land in a table named "ds" inside the returned DataSet.
                        command.Fill(ds, "ds");
                    }
                    catch (OleDbException ex)
                    {
                        // Rethrows as a plain Exception with only the message, so callers cannot
                        // catch OleDbException by type.
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }

                    return ds;
                }
        }

    }
}
