/*
 * Writes a DataTable to an XML file together with its schema and reads such a file back into a new
 * table, so column names and types survive the round trip.
 */
using System.Data;
using System.IO;
using System.Xml;
namespace CommLibrary
{
    
    public class SerializeDataTable
    {
        public static DataTable LoadDataTable(string path)
        {
            DataTable dt = new DataTable();
            Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document type declaration makes ReadXml throw, and with no resolver no external
            // resource is fetched.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(stream, settings);
           
            try
            {
                dt.ReadXml(reader);
            }
            finally
            {
                reader.Close();
                stream.Close();
            }
            return dt;
        }

        public static void SaveDataTable(DataTable dt,string path)
        {
            DataTable source = dt;
            // WriteXml refuses a table without a name, so an unnamed table is copied and the copy
            // is named Table, leaving the caller's table unchanged.
            if (string.IsNullOrEmpty(source.TableName))
            {
                source = dt.Copy();
                source.TableName = "Table";
            }
            Stream stream = new FileStream(path, FileMode.Create);
            try
            {
                source.WriteXml(stream, XmlWriteMode.WriteSchema);
            }
            finally
            {
                stream.Close();
            }
        }
    }
}
