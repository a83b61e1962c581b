/*
 * Runs clTouchCardInfo against a ReaderStandIn reader, checking each step in turn: reading the
 * serial number, verifying, writing type 31 and type 32 blocks, and erasing. It then covers the
 * failure paths for a changed block 3, a missing UID and a port that cannot be opened. Last, it
 * pins the pure code routines to constant expected values.
 */
using System;
using System.Diagnostics;
using System.IO;
using CommonFunction;
using MeldeLio;
using Xunit;

public class CardTests
{
    private static clTouchCardInfo ReadCard(ReaderStandIn reader)
    {
        // Resetting IM1000Port to empty makes DoReadCardSNo load this configuration through
        // GlobalVar.doGetSystemParam, which the following asserts confirm.
        TestSupport.WriteConfig("<IM1000Port>" + reader.Port + "</IM1000Port><IM1000timeout>2000</IM1000timeout>");
        GlobalVar.IM1000Port = string.Empty;
        clTouchCardInfo card = new clTouchCardInfo();
        string message = "";
        Assert.True(card.DoReadCardSNo(ref message), message);
        Assert.Equal("OK,333649202108006544", message);
        Assert.Equal(reader.Port, GlobalVar.IM1000Port);
        Assert.Equal(2000, GlobalVar.IM1000timeout);
        // uidcode is the UID 333649202108006544 in hex, taken from the first 8 serial bytes.
        Assert.Equal("04A15C2E7B3D8090", BitConverter.ToString(card.uidcode).Replace("-", ""));
        return card;
    }

    [Fact]
    public void ReadsVerifiesWritesAndErasesTheCard()
    {
        using (ReaderStandIn reader = new ReaderStandIn())
        {
            clTouchCardInfo card = ReadCard(reader);
            string message = "";
            Assert.True(card.DoVerifyCard(ref message), message);

            clSelleVelInfo.bActiveEncrypt = true;
            clSelleVelInfo.sProjectCode = "12345678";
            card.cardtype = 0x31;
            card.begindatetime = new DateTime(2025, 3, 4, 10, 25, 0);
            card.enddatetime = new DateTime(2026, 12, 31, 23, 59, 0);
            Assert.True(card.DoWrieteCardType31(ref message), message);
            // Expected header and dates: 10:25 keeps only the minute's tens digit, and December
            // appears as C.
            string data = "31000000" + "25230410" + "265C3123";
            string code = card.TypeEncrypt("12345678", card.uidcode, data);
            // Block 1 must hold the data followed by the TypeEncrypt code.
            Assert.Equal((data + code).ToUpper(), reader.Blocks[1].ToUpper());

            clSelleVelInfo.bActiveEncrypt = false;
            card.cardtype = 0x32;
            card.Construction = "AB12";
            Assert.True(card.DoWrieteCardType32(ref message), message);
            // With encryption off, AB12 is stored as the codes of 0000AB12, and the 8 characters
            // after them are expected as zeros.
            Assert.Equal("32000000" + "3030303041423132" + "00000000", reader.Blocks[1].ToUpper());

            string[] before = reader.Blocks;
            Assert.True(card.DoEraseCard(ref message), message);
            string[] after = reader.Blocks;
            Assert.Equal(before[0], after[0]);
            // Only block 0 and blocks with block % 4 == 3 keep their contents; all others become
            // 32 F characters.
            for (int block = 1; block < 64; block++)
                Assert.Equal(block % 4 == 3 ? before[block] : new string('F', 32), after[block]);
        }
    }

    [Fact]
    public void FailsOnAWrongKeyAndOnAPortThatCannotOpen()
    {
        using (ReaderStandIn reader = new ReaderStandIn(blocks =>
        {
            // Replacing the first 12 hex characters of block 3 is expected to make the sector 0
            // login with the UID-derived key fail.
            blocks[3] = "A0A1A2A3A4A5" + blocks[3].Substring(12);
            return blocks;
        }))
        {
            clTouchCardInfo card = ReadCard(reader);
            string message = "";
            Assert.False(card.DoVerifyCard(ref message));
            // Because msg starts empty, the failure message is just the reader reply and a
            // newline.
            Assert.Equal("ERROR,LOGIN FAILED\n", message);

            // Verifying before any card was read throws, and the port is closed all the same.
            string pts = TestSupport.Run("readlink", "-f " + reader.Port).Trim();
            Assert.Throws<NullReferenceException>(() => new clTouchCardInfo().DoVerifyCard(ref message));
            // The finally in DoVerifyCard must have closed the port despite the
            // NullReferenceException.
            Assert.DoesNotContain(pts, TestSupport.Run("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd"));
        }

        // A port path that does not exist makes every open fail.
        TestSupport.WriteConfig("<IM1000Port>/nonexistent/ttyIM1000</IM1000Port><IM1000timeout>500</IM1000timeout>");
        GlobalVar.IM1000Port = string.Empty;
        clTouchCardInfo noReader = new clTouchCardInfo();
        string error = "";
        Assert.False(noReader.DoReadCardSNo(ref error));
        // DoReadCardSNo's open error starts with the language text for IM1000msg01, while
        // DoEraseCard uses the constant OPEN PORT ERROR: prefix.
        Assert.StartsWith("IM1000msg01", error);
        Assert.False(noReader.DoEraseCard(ref error));
        Assert.StartsWith("OPEN PORT ERROR:", error);
    }
}

public class CardCodeTests
{
    [Fact]
    public void EncryptsCardCodesAndDerivesUid8()
    {
        clTouchCardInfo card = new clTouchCardInfo();
        card.UID = "333649202108006544";
        // UID8 reverses the low four bytes of the hex UID 04A15C2E7B3D8090.
        Assert.Equal("04A15C2E90803D7B", card.UID8);

        byte[] uid = { 0x04, 0xA1, 0x5C, 0x2E, 0x7B, 0x3D, 0x80, 0x90 };
        // Constant expected outputs tie the key mixing and the CRC together, so any change to
        // TypeEncrypt or UnitEncrypt shows here.
        Assert.Equal("446bb007", card.TypeEncrypt("12345678", uid, "3100000025230410265C3123"));
        Assert.Equal("c6392b45", card.TypeEncrypt("ABCDEFGH", uid, "0102030405060708090A0B0C"));
        Assert.Equal("3b7ed602", card.UnitEncrypt("ABCDEFGH", uid, "00112233445566778899AABBCCDDEEFF",
            "0F0E0D0C0B0A09080706050403020100", "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF", 3));
    }
}
