/*
 * Covers the DataTable and DataSet helpers, text and XML export, the XML lookup loaders, card-key
 * and key-type naming, and the CDES and CMD5 helpers. People builds a fresh three-row table in
 * which Emp_Id E2 appears twice, so lookups can show first-match and start-index behaviour. Facts
 * that touch files make their own folder through TestSupport.NewTempDir and delete it at the end.
 * Two facts write static clSelleVelInfo settings, which stay set for the rest of the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using CommLibrary;
using CommonFunction;
using MeldeLio;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Every call builds a new table, so one fact can change its copy without touching another.
    /// </summary>
    private static DataTable People()
    {
        DataTable table = new DataTable("People");
        table.Columns.Add("Emp_Id");
        table.Columns.Add("Name");
        table.Rows.Add("E1", "Ann");
        table.Rows.Add("E2", "Bob");
        table.Rows.Add("E2", "Bea");
        return table;
    }

    [Fact]
    public void FindsSelectsAndComparesTableRows()
    {
        DataTable people = People();
        // Of the two E2 rows, the first, Bob, is returned, and a missing column gives "" instead
        // of throwing.
        Assert.Equal("Bob", new ATTUtility().dataTableFind(people, "Emp_Id", "Name", "E2"));
        Assert.Equal("", new ATTUtility().dataTableFind(people, "Emp_Id", "Missing", "E2"));
        DataSetFunction dsf = new DataSetFunction();
        Assert.Equal("Ann", dsf.dataTableFind(people, "Emp_Id", "Name", "E1"));
        Assert.Equal("", dsf.dataTableFind(null, "Emp_Id", "Name", "E1"));
        // row goes in as a start index and comes out as the matched index or -1: starting at 2
        // finds Bea at index 2, and a search for E1 from 2 finds nothing and sets -1.
        int row = 2;
        Assert.Equal("Bea", dsf.dataTableFind(people, "Emp_Id", "Name", "E2", ref row));
        Assert.Equal(2, row);
        Assert.Equal("", dsf.dataTableFind(people, "Emp_Id", "Name", "E1", ref row));
        Assert.Equal(-1, row);

        DataSet set = new DataSet();
        set.Tables.Add(people);
        // The filter runs over the set's table, and a filter naming an unknown column returns an
        // empty array instead of throwing.
        Assert.Equal(2, dsf.dataTableSelect(set, "Emp_Id = 'E2'").Length);
        Assert.Empty(dsf.dataTableSelect(set, "NoColumn = 1"));

        // other lacks Bob, so the result holds the rows of the first table that the second lacks,
        // which is only Bob.
        DataTable other = People();
        other.Rows.RemoveAt(1);
        DataTable difference = dsf.CompareDataTables(People(), other);
        Assert.Equal(1, difference.Rows.Count);
        Assert.Equal("Bob", difference.Rows[0]["Name"]);

        MemoryStream output = new MemoryStream();
        byte[] data = new byte[5000];
        // A fixed seed gives the same bytes on every run, and the whole stream must arrive
        // unchanged.
        new Random(1).NextBytes(data);
        DataSetFunction.CopyStream(new MemoryStream(data), output);
        Assert.Equal(data, output.ToArray());
    }

    [Fact]
    public void ExportsDataSetsToTextAndXmlAndSerializesTables()
    {
        string dir = TestSupport.NewTempDir();
        DataSet set = new DataSet("Set");
        set.Tables.Add(People());
        string error = "";

        // SaveDataToTextEx adds .txt to the path and, with the flag true, writes a header row and
        // wraps every field in the quote string, using the system default encoding.
        Assert.True(new ATTUtility().SaveDataToTextEx(set, Path.Combine(dir, "att"), ",", "\"", true, ref error));
        Assert.Equal(new[] { "\"Emp_Id\",\"Name\"", "\"E1\",\"Ann\"", "\"E2\",\"Bob\"", "\"E2\",\"Bea\"" },
            File.ReadAllLines(Path.Combine(dir, "att.txt"), Encoding.Default));
        // A DataSet with no tables returns false.
        Assert.False(new ATTUtility().SaveDataToTextEx(new DataSet(), Path.Combine(dir, "none"), ",", "", true, ref error));

        DataSetFunction dsf = new DataSetFunction();
        // SaveToTextEx uses the path as given, writes UTF-16 and, with the flag false, leaves out
        // the header.
        Assert.True(dsf.SaveToTextEx(set, Path.Combine(dir, "dsf.txt"), "\t", "", false, ref error));
        Assert.Equal(new[] { "E1\tAnn", "E2\tBob", "E2\tBea" }, File.ReadAllLines(Path.Combine(dir, "dsf.txt"), Encoding.Unicode));
        // A missing directory makes the call return false and puts a message in error.
        Assert.False(dsf.SaveToTextEx(set, Path.Combine(dir, "no", "such", "dir.txt"), "\t", "", false, ref error));
        Assert.NotEqual("", error);

        Assert.True(dsf.SaveToXmlEx(set, Path.Combine(dir, "set.xml"), ref error));
        // Cleared so that the next assert proves the failing call itself sets error.
        error = "";
        Assert.False(dsf.SaveToXmlEx(set, Path.Combine(dir, "no", "such", "set.xml"), ref error));
        Assert.NotEqual("", error);
        DataSet back = new DataSet();
        back.ReadXml(Path.Combine(dir, "set.xml"));
        Assert.Equal("Bea", back.Tables["People"].Rows[2]["Name"]);

        DataTable unnamed = People();
        unnamed.TableName = "";
        // The table is saved with an empty name, and the check after it shows the name is "" again
        // once saving is done.
        SerializeDataTable.SaveDataTable(unnamed, Path.Combine(dir, "table.xml"));
        Assert.Equal("", unnamed.TableName);
        DataTable loaded = SerializeDataTable.LoadDataTable(Path.Combine(dir, "table.xml"));
        Assert.Equal(3, loaded.Rows.Count);
        Assert.Equal("Bob", loaded.Rows[1]["Name"]);
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Writes three XmlData records in which K1 appears twice, so key filters return two rows.
    /// </summary>
    private static string LookupFile(string dir)
    {
        string file = Path.Combine(dir, "lookup.xml");
        File.WriteAllText(file, "<Root>"
            + "<XmlData><pkey>K1</pkey><subno>1</subno><cht>(a,b,c)</cht><eng>one</eng></XmlData>"
            + "<XmlData><pkey>K2</pkey><subno>2</subno><cht>(d)</cht><eng>two</eng></XmlData>"
            + "<XmlData><pkey>K1</pkey><subno>3</subno><cht>(e,f)</cht><eng>three</eng></XmlData></Root>");
        return file;
    }

    [Fact]
    public void ReadsXmlLookupTables()
    {
        string dir = TestSupport.NewTempDir();
        string file = LookupFile(dir);
        List<string> schema = new List<string> { "pkey,string", "subno,int", "eng,string" };

        // The parenthesised, comma-separated cht text is split into columns: a, b and c fill the
        // first three of eight and the rest are DBNull.
        DataTable split = clTempDataTable.getData(file, "K1");
        Assert.Equal(2, split.Rows.Count);
        Assert.Equal(new object[] { "a", "b", "c", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value }, split.Rows[0].ItemArray);
        // An empty key returns every record.
        Assert.Equal(3, clTempDataTable.getData(file, "").Rows.Count);
        string noCht = Path.Combine(dir, "nocht.xml");
        File.WriteAllText(noCht, "<Root><XmlData><pkey>K3</pkey><subno>4</subno><cht></cht></XmlData></Root>");
        // An empty cht leaves col1 as DBNull.
        Assert.Equal(DBNull.Value, clTempDataTable.getData(noCht, "K3").Rows[0]["col1"]);
        Assert.Equal(3, new clReadXML().ReadXML(file, schema).Rows.Count);

        // Sets the static language path before cXmlDataTable runs, and it stays set for later
        // tests.
        clSelleVelInfo.strXMLLangPath = Path.Combine(dir, "other.xml");
        DataTable rows = cXmlDataTable.getData(file, "K1");
        Assert.Equal(2, rows.Rows.Count);
        Assert.Equal("three", rows.Rows[1]["eng"]);
        Assert.Empty(cXmlDataTable.getData(file, "none").Rows);
        DataTable all = new cReadXML().ReadXML(file, schema);
        // The schema entry subno,int gives a typed column, so the cell holds the integer 3.
        Assert.Equal(3, all.Rows[2]["subno"]);
        // find returns the named column of a row matching the filter, or "" when no row matches.
        Assert.Equal("two", cSearchKeyValue.find("pkey='K2'", "eng", all));
        Assert.Equal("", cSearchKeyValue.find("pkey='K9'", "eng", all));
        // A missing file yields an empty table instead of an exception.
        Assert.Empty(new cReadXML().ReadXML(Path.Combine(dir, "missing.xml"), schema).Rows);

        // Each entry is name,type, and the unknown type Other adds no column, so five columns
        // remain.
        DataTable typed = clCreateDataTable.doNewTable("T", new ArrayList { "Qty,Int32", "Big,Int64", "Name,String", "Price,Decimal", "When,DateTime", "Skip,Other" });
        Assert.Equal(new[] { typeof(int), typeof(long), typeof(string), typeof(decimal), typeof(DateTime) },
            new[] { typed.Columns[0].DataType, typed.Columns[1].DataType, typed.Columns[2].DataType, typed.Columns[3].DataType, typed.Columns[4].DataType });
        Assert.Equal(5, typed.Columns.Count);
        // createDataTable takes plain column names with no types.
        Assert.Equal("B", new clCreateDataTable().createDataTable(new ArrayList { "A", "B" }).Columns[1].ColumnName);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void IM1100UReadsXmlLookupTables()
    {
        string dir = TestSupport.NewTempDir();
        // The same loader in the IM1100U namespace gives the same typed columns and an empty table
        // for a missing file.
        DataTable table = new IM1100U.cReadXML().ReadXML(LookupFile(dir), new List<string> { "pkey,string", "subno,int" });
        Assert.Equal(3, table.Rows.Count);
        Assert.Equal(2, table.Rows[1]["subno"]);
        Assert.Empty(new IM1100U.cReadXML().ReadXML(Path.Combine(dir, "missing.xml"), new List<string> { "pkey,string" }).Rows);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SplitsCardKeysAndNamesKeyTypes()
    {
        // doExplot returns the text inside each pair of square brackets, in order, and nothing
        // when there are none.
        Assert.Equal(new[] { "01", "02-03" }, clCardKey.doExplot("x[01][02-03]y"));
        Assert.Empty(clCardKey.doExplot("no keys"));

        // doGetKeyName reads names from the shared dicLang: 2 maps to KeyType04, which this entry
        // names Master, 17 gives the key text KeyType03, and 99 gives "".
        clSelleVelInfo.dicLang["KeyType04"] = "Master";
        Assert.Equal("Master", clKeyType.doGetKeyName(2));
        Assert.Equal("KeyType03", clKeyType.doGetKeyName(17));
        Assert.Equal("", clKeyType.doGetKeyName(99));
    }

    [Fact]
    public void EncryptsTextAndHashesFiles()
    {
        // The round trip must restore the text, and input that is not valid Base64 comes back
        // unchanged instead of throwing.
        string secret = CDES.EncryptString("card data 123");
        Assert.NotEqual("card data 123", secret);
        Assert.Equal("card data 123", CDES.DecryptString(secret));
        Assert.Equal("not base64!", CDES.DecryptString("not base64!"));

        string dir = TestSupport.NewTempDir();
        string file = Path.Combine(dir, "abc.txt");
        File.WriteAllText(file, "abc");
        // The expected value is the lowercase hex MD5 of the three bytes abc; the whole-file and
        // large-file routines must agree, and a missing file gives "".
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CMD5.GetFileMD5Hash(file));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CMD5.GetLargeFileMD5Hash(file));
        Assert.Equal("", CMD5.GetFileMD5Hash(Path.Combine(dir, "missing")));
        Directory.Delete(dir, true);
    }
}
