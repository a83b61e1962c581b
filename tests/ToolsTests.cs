/*
 * Tests the CommMsg.call7za archiving helper against the 7za command and checks the archive
 * listing. It also covers NetworkFunction's ping, port check, IPv4 test and local-address lookup
 * on the loopback interface.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CommLibrary;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void ZipsMatchingFilesWith7zaAndRemovesTheFolder()
    {
        string dir = TestSupport.NewTempDir();
        // The trailing slash matters because file paths below are built by plain concatenation.
        string source = Path.Combine(dir, "logs") + "/";
        Directory.CreateDirectory(source);
        File.WriteAllText(source + "a.log", "first");
        File.WriteAllText(source + "b.log", "second");
        File.WriteAllText(source + "c.txt", "other");
        string zip = Path.Combine(dir, "logs.zip");

        // Only the files ending in "log" go into the archive, and the source folder is removed
        // afterwards.
        Assert.True(CommMsg.call7za("7za", source, "log", zip));
        Assert.False(Directory.Exists(source));
        string listing = TestSupport.Run("7za", "l " + zip);
        Assert.Contains("a.log", listing);
        Assert.Contains("b.log", listing);
        Assert.DoesNotContain("c.txt", listing);
        // An executable path that does not exist makes call7za return false.
        Assert.False(CommMsg.call7za(Path.Combine(dir, "no-7za"), source, "log", zip));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ChecksThisMachinesAddressesAndPorts()
    {
        Assert.True(NetworkFunction.TCPing("127.0.0.1"));
        // The .invalid top-level domain is reserved and never resolves.
        Assert.False(NetworkFunction.TCPing("no-such-host.invalid"));

        // Port 0 lets the system pick a free port, read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Assert.True(NetworkFunction.TCPing("127.0.0.1", port, 2));
        listener.Stop();
        // Once the listener stops, the connection is refused, so the check fails within the
        // two-unit limit.
        Assert.False(NetworkFunction.TCPing("127.0.0.1", port, 2));

        Assert.True(NetworkFunction.IsIPv4("127.0.0.1"));
        Assert.False(NetworkFunction.IsIPv4("::1") || NetworkFunction.IsIPv4("localhost"));

        // An empty filter returns every local address joined by semicolons.
        string all = NetworkFunction.GetIP("");
        Assert.NotEqual("", all);
        foreach (string address in all.Split(';'))
            Assert.True(IPAddress.TryParse(address, out _));
        string first = all.Split(';')[0];
        // Passing an address as the filter returns text that begins with it; a filter matching
        // nothing returns "".
        Assert.StartsWith(first, NetworkFunction.GetIP(first));
        Assert.Equal("", NetworkFunction.GetIP("zzz"));
    }
}
