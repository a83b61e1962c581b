/*
 * Checks the file-writing helpers: the buffered CLogStorer, CommMsg's log and record writers,
 * cWriteLog, the thread-safe writer, ErrList and AStorerBase, plus the record-file finder and
 * loader. Several writers use fixed folders under TestSupport.AppBase that keep their contents
 * between runs, so those asserts look only at the last lines; the rest write into a fresh
 * temporary folder that is deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CommLibrary;
using Xunit;

public class LogTests
{
    [Fact]
    public void LogStorerBuffersLinesAndFlushesThemToTheDailyFile()
    {
        string dir = TestSupport.NewTempDir();
        CLogStorer log = CLogStorer.GetInstance(dir);
        List<string> notified = new List<string>();
        log.OnInsert += (type, message) => notified.Add(type + ":" + message);
        string file = Path.Combine(dir, "logdata", DateTime.Now.ToString("yyyyMMdd") + "_log.txt");

        log.Info("first");
        log.Warn(this, "second");
        log.Debug("hidden");
        // Waits up to 40 seconds for the first background flush.
        TestSupport.WaitFor(() => File.Exists(file), 40000);
        Assert.Contains("\tINFO\tfirst", File.ReadAllText(file));
        // The Warn overload with a sender puts the sender's type name before the message.
        Assert.Contains("\tWARN\tLogTests.second", File.ReadAllText(file));

        log.Error("third");
        log.Fatal("fourth");
        log.Trace("fifth", false);
        log.Error(new InvalidOperationException("sixth"));
        log.Info("");
        // Entries added after the flush stay in memory until WriteToFileNow writes them at once.
        Assert.DoesNotContain("third", File.ReadAllText(file));
        log.WriteToFileNow();
        string text = File.ReadAllText(file);
        Assert.Contains("\tERROR\tthird", text);
        Assert.Contains("\tFATAL\tfourth", text);
        Assert.Contains("\tTRACE\tfifth", text);
        Assert.Contains("InvalidOperationException: sixth", text);
        // Debug entries raise OnInsert but never reach the file.
        Assert.DoesNotContain("hidden", text);
        // Only the first six notifications are pinned; the ones for the exception and the empty
        // entry are not.
        Assert.Equal(new[] { "Info:first", "Warn:LogTests.second", "Debug:hidden", "Error:third", "Fatal:fourth", "Trace:fifth" },
            notified.Take(6).ToArray());
    }

    [Fact]
    public void WritesLogAndRecordFiles()
    {
        string app = TestSupport.AppBase;
        string today = DateTime.Now.ToString("yyyyMMdd");
        string dir = TestSupport.NewTempDir();

        CommMsg.WriteEvenLog("1", "Test", "event text");
        // The event-log file name joins the type and the long date form.
        Assert.Contains("[Test] ", File.ReadAllText(Path.Combine(app, "Logs", "1" + DateTime.Now.ToLongDateString() + ".log")));
        CommMsg.AppendLog("appended");
        Assert.EndsWith(",appended", File.ReadAllLines(Path.Combine(app, "Logs", today + ".log")).Last());

        CommMsg.savetofile("auth", ".txt", new List<string> { "a", "b" });
        string[] records = File.ReadAllLines(Path.Combine(app, "share", "recdata", "AUTHRETURN", today, "auth.txt"));
        // Only the last two lines are compared, as the file may already hold earlier lines.
        Assert.Equal(new[] { "a", "b" }, records.Skip(records.Length - 2));
        CommMsg.savetopathfile(dir, "watch", ".log", "lap 1");
        Assert.Equal(new[] { "lap 1" }, File.ReadAllLines(Path.Combine(dir, "share", "stopwatch", today, "watch.log")));
        string listFile = Path.Combine(dir, "list.txt");
        // SaveFileToPath appends, so the second call adds y after x.
        CommMsg.SaveFileToPath(listFile, new List<string> { "x" });
        CommMsg.SaveFileToPath(listFile, new List<string> { "y" });
        Assert.Equal(new[] { "x", "y" }, File.ReadAllLines(listFile));
        // Returns -1 for null data, -2 for an empty path and 0 on success, and the success case
        // overwrites the file with the bytes.
        Assert.Equal(-1, CommMsg.byteswritetolog(null, listFile));
        Assert.Equal(-2, CommMsg.byteswritetolog(new byte[] { 1 }, ""));
        Assert.Equal(0, CommMsg.byteswritetolog(new byte[] { 1, 2 }, listFile));
        Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(listFile));

        cWriteLog writer = new cWriteLog();
        // true puts a stamp ending in --> before the text, and false writes the text alone.
        writer.WriteLog("stamped", true);
        writer.WriteLog("plain", false);
        string[] lines = File.ReadAllLines(Path.Combine(app, "LOG", "L" + today + ".Log"));
        Assert.EndsWith("-->stamped", lines[lines.Length - 2]);
        Assert.Equal("plain", lines[lines.Length - 1]);
        string named = Path.Combine(dir, "named.log");
        // The path overload appends to the named file.
        writer.WriteLog(named, "one");
        writer.WriteLog(named, "two");
        Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(named));

        string safe = Path.Combine(dir, "safe.txt");
        // Four threads write at once and all four lines must survive; the Ex form writes no
        // trailing newline, so the file ends with end.
        Thread[] threads = Enumerable.Range(0, 4).Select(i => new Thread(() => clWriteFileWithThreadSafe.doWriteToFileThreadSafe("line" + i, safe))).ToArray();
        foreach (Thread t in threads) t.Start();
        foreach (Thread t in threads) t.Join();
        clWriteFileWithThreadSafe.doWriteToFileThreadSafeEx("end", safe);
        Assert.Equal(4, File.ReadAllLines(safe).Count(l => l.StartsWith("line")));
        Assert.EndsWith(Environment.NewLine + "end", File.ReadAllText(safe));

        // Deleted first so that the first two lines belong to this run; each text is followed by
        // two spaces and more text.
        File.Delete(Path.Combine(app, "Errorlog.text"));
        ErrList.AddErr("first error");
        ErrList.AddErr("second error");
        string[] errors = File.ReadAllLines(Path.Combine(app, "Errorlog.text"));
        Assert.StartsWith("first error  ", errors[0]);
        Assert.StartsWith("second error  ", errors[1]);
        // The byte form replaces PollingData.txt, so only the last array remains.
        ErrList.AddErr(new byte[] { 1, 2, 3, 4 });
        ErrList.AddErr(new byte[] { 9 });
        Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(app, "PollingData.txt")));

        // Creates the folder and appends; a folder path that is really a file returns false, and
        // an empty array creates nothing.
        Assert.True(AStorerBase.SaveByteArray2FileEnd(dir + "/bin/", "data.bin", new byte[] { 1 }));
        Assert.True(AStorerBase.SaveByteArray2FileEnd(dir + "/bin/", "data.bin", new byte[] { 2, 3 }));
        Assert.False(AStorerBase.SaveByteArray2FileEnd(dir + "/bin/data.bin/", "data.bin", new byte[] { 4 }));
        AStorerBase.SaveByteArray2FileEnd(dir + "/none/", "data.bin", new byte[0]);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dir, "bin", "data.bin")));
        Assert.False(Directory.Exists(Path.Combine(dir, "none")));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ListsAndLoadsRecordFiles()
    {
        string dir = TestSupport.NewTempDir();
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "rec1.dat"), "one\ntwo\n", Encoding.Default);
        File.WriteAllText(Path.Combine(dir, "sub", "rec2.dat"), "three");
        File.WriteAllText(Path.Combine(dir, "other.dat"), "");
        File.WriteAllText(Path.Combine(dir, "rec3.txt"), "");
        // Finds files in dir and its subfolders whose names start with rec and end in dat, so
        // other.dat and rec3.txt are skipped; the order is not fixed, hence the sort.
        List<string> found = CommMsg.getallrecdata(dir, "rec", "dat");
        Assert.Equal(new[] { Path.Combine(dir, "rec1.dat"), Path.Combine(dir, "sub", "rec2.dat") }, found.OrderBy(f => f).ToArray());
        // Each line becomes one entry, with none for the trailing newline, and a missing file
        // gives an empty list.
        Assert.Equal(new[] { "one", "two" }, CommMsg.loadformfile(Path.Combine(dir, "rec1.dat")));
        Assert.Empty(CommMsg.loadformfile(Path.Combine(dir, "missing.dat")));
        Directory.Delete(dir, true);
    }
}
