/*
 * Tests for the settings and language helpers, all of which read and write files in the
 * application folder. The XmlINI tests start by deleting the shared Config.xml and then check
 * default handling and saving, both there and in a temporary folder. The IniFile test builds an
 * INI file section by section. The language tests write a throwaway HDLanguage.hdres under
 * Language/<code>, switch the UI culture and always restore both afterwards. The last test saves a
 * form's control values into Config.xml and loads them back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CommLibrary;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// The same Config.xml in the application folder that XmlINI and ControlsValueSave use, so
    /// tests delete it to start from a known state.
    /// </summary>
    private static string ConfigFile { get { return Path.Combine(TestSupport.AppBase, "Config.xml"); } }

    [Fact]
    public void CommLibraryXmlIniReadsAndSavesKeys()
    {
        File.Delete(ConfigFile);
        XmlINI ini = new XmlINI();
        Assert.Equal("COM3", ini.GetKey("Port", "COM3"));
        // Asking for a missing key returns the default and also writes it into Config.xml,
        // creating the file if needed.
        Assert.Contains("<Port>COM3</Port>", File.ReadAllText(ConfigFile));
        Assert.True(ini.SaveKey("Port", "COM4"));
        Assert.Equal("COM4", ini.GetKey("Port", "COM3"));

        string dir = TestSupport.NewTempDir();
        // The instance is discarded; only its effect on dir matters, because the later calls
        // expect a Config.xml there.
        new XmlINI(dir);
        string file = Path.Combine(dir, "Config.xml");
        // SaveKey is given the folder, while GetKey below is given the full file path.
        Assert.True(ini.SaveKey(dir, "Speed", "9600"));
        Assert.Equal("9600", ini.GetKey(file, "Speed", "0"));
        Assert.Equal("0", ini.GetKey(file, "Missing", "0"));
        // Unlike the single-file GetKey above, the path overload does not write a missing key's
        // default into the file.
        Assert.DoesNotContain("Missing", File.ReadAllText(file));
        Assert.True(ini.SaveFileKey(file, "Speed", "19200"));
        Assert.Equal("19200", ini.GetFileKey(file, "Speed", "0"));
        Assert.Equal("x", ini.GetFileKey(file, "Missing", "x"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void IM1100UXmlIniReadsSavesAndReportsFailure()
    {
        File.Delete(ConfigFile);
        IM1100U.XmlINI ini = new IM1100U.XmlINI();
        // The constructor alone recreates Config.xml after the delete above.
        Assert.True(File.Exists(ConfigFile));
        Assert.Equal("SN", ini.GetKey("Mode", "SN"));
        Assert.True(ini.SaveKey("Mode", "KCV"));
        Assert.Equal("KCV", ini.GetKey("Mode", "SN"));

        string dir = TestSupport.NewTempDir();
        new IM1100U.XmlINI(dir);
        string file = Path.Combine(dir, "Config.xml");
        Assert.True(ini.SaveKey(dir, "Data", "HEX"));
        Assert.Equal("HEX", ini.GetKey(file, "Data", "ASCII"));
        Assert.True(ini.SaveFileKey(file, "Data", "ASCII"));
        Assert.Equal("ASCII", ini.GetFileKey(file, "Data", "HEX"));
        // Both save forms report a missing file or folder by returning false.
        Assert.False(ini.SaveFileKey(Path.Combine(dir, "missing.xml"), "Data", "HEX"));
        Assert.False(ini.SaveKey(Path.Combine(dir, "missing"), "Data", "HEX"));
        File.Delete(ConfigFile);
        // Once Config.xml is deleted, SaveKey returns false and does not recreate the file.
        Assert.False(ini.SaveKey("Mode", "SN"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void IniFileWritesAndReadsKeysBySection()
    {
        string dir = TestSupport.NewTempDir();
        string file = Path.Combine(dir, "app.ini");
        CINIFile.IniFile ini = new CINIFile.IniFile();
        ini.IniWriteValue(file, "Reader", "Port", "COM1");
        ini.IniWriteValue(file, "Reader", "Baud", "9600");
        ini.IniWriteValue(file, "Log", "Level", "2");
        ini.IniWriteValue(file, "reader", "PORT", "COM2");
        // Sections and keys match without regard to case, so writing reader/PORT replaces the Port
        // line in place. The line keeps its position and the header keeps "[Reader]", while the
        // key takes the new spelling "PORT".
        Assert.Equal(new[] { "[Reader]", "PORT=COM2", "Baud=9600", "[Log]", "Level=2" }, File.ReadAllLines(file));
        Assert.Equal("COM2", ini.IniReadValue(file, "READER", "port"));
        Assert.Equal("2", ini.IniReadValue(file, "Log", "Level"));
        Assert.Equal("", ini.IniReadValue(file, "Log", "Missing"));
        Assert.Equal("", ini.IniReadValue(file, "Missing", "Port"));
        ini.IniWriteValue(file, "Log", "Text", new string('x', 300));
        // A 300-character value reads back as only 254 characters.
        Assert.Equal(254, ini.IniReadValue(file, "Log", "Text").Length);
        Directory.Delete(dir, true);
    }

    private static void WriteLanguageFile(string code, string caption)
    {
        string dir = Path.Combine(TestSupport.AppBase, "Language", code);
        Directory.CreateDirectory(dir);
        // A minimal resource with one string and one frmMain button, so a lookup result shows
        // which language file answered: "Patrol" and "Patrol OK" for caption "Patrol".
        File.WriteAllText(Path.Combine(dir, "HDLanguage.hdres"), "<PELVOBEX-LANGUAGE><APP Name=\"STRINGS\">"
            + "<StringResource><String ID=\"STR_WCLPatrol_002\" Value=\"" + caption + "\"/></StringResource>"
            + "<Class Name=\"frmMain\"><Button><Control ID=\"btnOK\" Value=\"" + caption + " OK\"/></Button></Class>"
            + "</APP></PELVOBEX-LANGUAGE>");
    }

    /// <summary>
    /// Forces en-US, which maps to the EN folder, and writes that folder before running the action.
    /// The finally block deletes EN and restores the caller's culture even when the action throws.
    /// </summary>
    public static string WithCaption(string caption, Func<string> action)
    {
        CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        WriteLanguageFile("EN", caption);
        try
        {
            return action();
        }
        finally
        {
            Directory.Delete(Path.Combine(TestSupport.AppBase, "Language", "EN"), true);
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void GetTextReadsTheActiveLanguageFile()
    {
        // The category "STRING" finds entries in the StringResource element, while "Button" with
        // class "frmMain" finds the control entry.
        Assert.Equal("Patrol", WithCaption("Patrol", () => CommMsg.GetText("STRINGS", "", "STRING", "STR_WCLPatrol_002")));
        Assert.Equal("Patrol OK", WithCaption("Patrol", () => CommMsg.GetText("STRINGS", "frmMain", "Button", "btnOK")));
        Assert.Equal("", WithCaption("Patrol", () => CommMsg.GetText("STRINGS", "", "STRING", "Missing")));
        // An APP name other than STRINGS finds nothing and gives an empty string, just as a
        // missing ID does.
        Assert.Equal("", WithCaption("Patrol", () => CommMsg.GetText("OTHER", "", "STRING", "STR_WCLPatrol_002")));

        string setFile = Path.Combine(TestSupport.AppBase, "Language", "LanguageSet.xml");
        string shipped = File.ReadAllText(setFile);
        WriteLanguageFile("ZH-CHT", "Traditional");
        // An ActiveLanguage in LanguageSet.xml wins over the UI culture. With en-US set and EN
        // holding "English", the lookup still returns the ZH-CHT text "Traditional".
        File.WriteAllText(setFile, "<Settings><ActiveLanguage>ZH-CHT</ActiveLanguage></Settings>");
        try
        {
            Assert.Equal("Traditional", WithCaption("English", () => CommMsg.GetText("STRINGS", "", "STRING", "STR_WCLPatrol_002")));
        }
        finally
        {
            // Puts back the saved contents of LanguageSet.xml so later tests see it unchanged.
            File.WriteAllText(setFile, shipped);
            Directory.Delete(Path.Combine(TestSupport.AppBase, "Language", "ZH-CHT"), true);
        }
    }

    [Fact]
    public void LanguageFollowsTheUiCulture()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
        try
        {
            // Both zh-CN and zh-SG map to ZH-CHS, zh-TW maps to ZH-CHT and en-US maps to EN.
            foreach (string[] pair in new[] { new[] { "zh-CN", "ZH-CHS" }, new[] { "zh-SG", "ZH-CHS" }, new[] { "zh-TW", "ZH-CHT" }, new[] { "en-US", "EN" } })
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(pair[0]);
                Assert.Equal(pair[1], CommMsg.Language());
            }
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = culture;
        }
        // Reading the unchanged LanguageSet.xml through the path overload gives null.
        Assert.Null(CommMsg.Language(Path.Combine(TestSupport.AppBase, "Language", "LanguageSet.xml")));
    }

    [Fact]
    public void SavesAndRestoresFormFieldValues()
    {
        using (Form form = new Form())
        {
            GroupBox group = new GroupBox();
            TextBox text = new TextBox { Name = "txtName", Text = "Ann" };
            CheckBox check = new CheckBox { Name = "chkOn", Checked = true };
            RadioButton radio = new RadioButton { Name = "rdoA", Checked = false };
            ComboBox combo = new ComboBox { Name = "cboSize" };
            combo.Items.AddRange(new object[] { "S", "M", "L" });
            combo.SelectedIndex = 2;
            // The text, check and radio boxes sit inside a GroupBox, so saving and loading must
            // walk nested controls and not just the form's direct children.
            group.Controls.AddRange(new Control[] { text, check, radio });
            form.Controls.AddRange(new Control[] { group, combo });

            CommMsg.ControlsValueSave(form.Controls, "frmTest");
            // Values are stored under keys made of the form name and the control name, such as
            // frmTest_txtName.
            Assert.Contains("<frmTest_txtName>Ann</frmTest_txtName>", File.ReadAllText(ConfigFile));
            text.Text = "";
            check.Checked = false;
            radio.Checked = true;
            combo.SelectedIndex = 0;
            CommMsg.ControlsValueLoad(form.Controls, "frmTest");
            Assert.Equal("Ann", text.Text);
            Assert.True(check.Checked);
            Assert.False(radio.Checked);
            // The combo box is restored by its selected index (2, which is "L"), not by its text.
            Assert.Equal(2, combo.SelectedIndex);
        }
    }
}
