/*
 * Feeds fixed byte records to clEvents' lock-event and app-event decoders and checks each decoded
 * field, then checks the layer-1 program list. Length decides acceptance: a lock event needs 27
 * bytes, an app event 20, and other lengths give null.
 */
using System;
using CommonFunction;
using MeldeLio;
using Xunit;

public class EventTests
{
    [Fact]
    public void DecodesLockAndAppEventsAndRejectsOtherLengths()
    {
        // The event name is looked up in dicLang under LockEvent plus the code, so this entry
        // makes it Opened.
        clSelleVelInfo.dicLang["LockEvent21"] = "Opened";
        clEvents events = new clEvents();
        // Two-byte fields are read low byte first (0x34, 0x12 is 0x1234), and the six time bytes
        // are BCD year, month, day, hour, minute and second, which gives 2024-01-31 23:59:58.
        byte[] lockRecord = { 0x01, 0x00, 0x02, 0x00, 0x34, 0x12, 0xAA, 0xBB, 0xCC, 0xDD, 0xEE, 0xFF,
            1, 2, 3, 4, 5, 6, 7, 8, 0x24, 0x01, 0x31, 0x23, 0x59, 0x58, 0x21 };
        clLockEvent lockEvent = events.doDecodeLockEvent(lockRecord);
        Assert.Equal("0001", lockEvent.Locktype);
        Assert.Equal("0002", lockEvent.Lockgroup);
        Assert.Equal(0x1234, lockEvent.Lockid);
        Assert.Equal("AABBCCDDEEFF", lockEvent.Lockmac);
        Assert.Equal("0102030405060708", lockEvent.Lockuid);
        Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 58), lockEvent.Lockswiptime);
        Assert.Equal("21", lockEvent.Lockeventcode);
        Assert.Equal("Opened", lockEvent.Lockeventname);

        byte[] appRecord = { 0x03, 0x00, 0x04, 0x00, 0x10, 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66,
            0x25, 0x12, 0x01, 0x08, 0x30, 0x00, 0x07, 0x01 };
        clAppEvent appEvent = events.doDecodeAPPEvent(appRecord);
        Assert.Equal("0003", appEvent.appLocktype);
        Assert.Equal("0004", appEvent.appLockgroup);
        Assert.Equal(16, appEvent.appLockid);
        Assert.Equal("112233445566", appEvent.appLockmac);
        Assert.Equal(new DateTime(2025, 12, 1, 8, 30, 0), appEvent.appLockoptime);
        Assert.Equal("07", appEvent.appLockeventcode);
        // With no dicLang entry set here, the name is the key APPEvent07 itself.
        Assert.Equal("APPEvent07", appEvent.appLockeventname);
        Assert.Equal("01", appEvent.appLockstatus);

        Assert.Null(events.doDecodeLockEvent(new byte[26]));
        Assert.Null(events.doDecodeAPPEvent(new byte[27]));
    }

    [Fact]
    public void ProgramListsSplitIntoEntries()
    {
        string[] layer1 = clTouchProgList.sProgLayer1.Split(',');
        // The comma-separated list must hold 23 entries, each shaped SYS0n_0n.
        Assert.Equal(23, layer1.Length);
        Assert.All(layer1, entry => Assert.Matches(@"^SYS0\d_0\d$", entry));
    }
}
