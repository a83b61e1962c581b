/*
 * Shared helpers for the tests: the application and repository paths, temporary folders, and
 * running a process to collect its output. It also provides a polling wait and ReaderStandIn,
 * which links the im1000_reader program to a pseudo-terminal through socat. Each ReaderStandIn
 * works on its own copy of stubs/card.txt and deletes its folder when disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The libraries keep their files in the application folder, which every test shares.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSupport
{
    public static readonly string AppBase = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// Four directories above the application folder; the stubs folder is found there.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppBase, "../../../.."));
    public static readonly string Stubs = Path.Combine(Root, "stubs");

    public static string NewTempDir()
    {
        // A GUID in the name gives each call a fresh, empty folder; callers delete it themselves.
        string dir = Path.Combine(Path.GetTempPath(), "libtests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static void WriteConfig(string xml)
    {
        File.WriteAllText(Path.Combine(AppBase, "Config.xml"), "<Settings>" + xml + "</Settings>");
    }

    public static string Run(string file, string arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(info))
        {
            // Standard output is read to the end before waiting for exit, so a process that fills
            // the pipe does not block the wait.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        // Checks every 50 ms up to milliseconds/50 times, so 5000 gives at most 100 checks. The
        // final assert fails the test if the condition still does not hold.
        for (int i = 0; i < milliseconds / 50 && !condition(); i++)
            Thread.Sleep(50);
        Assert.True(condition());
    }
}

/// <summary>The reader stand-in on a pseudo-terminal, with its own copy of the sample card.</summary>
sealed class ReaderStandIn : IDisposable
{
    public readonly string Dir = TestSupport.NewTempDir();
    public readonly string CardFile;
    public readonly string Port;
    private readonly Process socat;

    public ReaderStandIn(Func<string[], string[]> changeCard = null)
    {
        CardFile = Path.Combine(Dir, "card.txt");
        Port = Path.Combine(Dir, "ttyIM1000");
        string[] blocks = File.ReadAllLines(Path.Combine(TestSupport.Stubs, "card.txt"));
        // changeCard receives the sample card's lines and returns the lines to write in their
        // place.
        File.WriteAllLines(CardFile, changeCard == null ? blocks : changeCard(blocks));
        // socat opens a raw pseudo-terminal with echo off, links it to Port, and runs
        // im1000_reader on CardFile at the other end.
        socat = Process.Start(new ProcessStartInfo("socat",
            "pty,raw,echo=0,link=" + Port + " EXEC:\"" + Path.Combine(TestSupport.Stubs, "build", "im1000_reader") + " " + CardFile + "\"")
            { UseShellExecute = false });
        // The link appears only once socat has set up the terminal, so callers can open Port as
        // soon as the constructor returns.
        TestSupport.WaitFor(() => File.Exists(Port));
    }

    /// <summary>
    /// Read again on every access, so it shows the file's current contents.
    /// </summary>
    public string[] Blocks { get { return File.ReadAllLines(CardFile); } }

    public void Dispose()
    {
        if (!socat.HasExited)
            socat.Kill();
        // Waits for socat to end before the folder holding its link and card file is deleted.
        socat.WaitForExit();
        Directory.Delete(Dir, true);
    }
}
