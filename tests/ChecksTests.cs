/*
 * Exercises CommMsg's static validators and converters, clBitOperator's bit helpers, the date and
 * time helpers of ATTUtility and DateTimeFunction, and clGetMethodName. Each fact passes chosen
 * strings, byte arrays or dates and pins exact results, so the asserts double as worked examples
 * of each format rule. Facts that read the clock compare against DateTime.Today or DateTime.Now
 * taken in the same run.
 */
using System;
using System.Globalization;
using CommLibrary;
using Xunit;

public class ChecksTests
{
    [Fact]
    public void CommMsgChecksAcceptGoodInputAndRejectBad()
    {
        // "7:05" passing shows a one-digit hour is accepted, and "24:00" failing shows hours stop
        // at 23.
        Assert.True(CommMsg.IsValidTime("7:05") && CommMsg.IsValidTime("23:59:30"));
        Assert.False(CommMsg.IsValidTime("24:00"));
        // isCheckTime takes a full date in slash form plus a time, not a bare clock time.
        Assert.True(CommMsg.isCheckTime("2024/01/31 10:00"));
        Assert.False(CommMsg.isCheckTime("not a time"));
        Assert.True(CommMsg.isCheckNum("0123"));
        // The empty string counts as not numeric here, unlike validateNum below.
        Assert.False(CommMsg.isCheckNum("12a") || CommMsg.isCheckNum(""));
        Assert.True(CommMsg.isCheckHex("0aFF"));
        // A single hex digit fails even though it is valid hex, and a letter past F fails.
        Assert.False(CommMsg.isCheckHex("A") || CommMsg.isCheckHex("0G"));
        Assert.True(CommMsg.icCheckEmail("a.b@example.com"));
        // An address with no dot after the @ is rejected.
        Assert.False(CommMsg.icCheckEmail("a@b"));
        // Each isCheckNNum accepts exactly N digits, and the next line shows that one digit more
        // fails.
        Assert.True(CommMsg.isCheck1Num("7") && CommMsg.isCheck2Num("42") && CommMsg.isCheck3Num("123") && CommMsg.isCheck4Num("1234"));
        Assert.False(CommMsg.isCheck1Num("12") || CommMsg.isCheck2Num("123") || CommMsg.isCheck3Num("1234") || CommMsg.isCheck4Num("12345"));
        // validateNum accepts the empty string but not a decimal point.
        Assert.True(CommMsg.validateNum("") && CommMsg.validateNum("123"));
        Assert.False(CommMsg.validateNum("1.5"));
        // A phone needs an area code before the dash, a fax needs three dash-separated groups and
        // a post code needs six digits, as the failing inputs on the next line show.
        Assert.True(CommMsg.validatePhone("021-12345678") && CommMsg.validateFax("86-21-12345678") && CommMsg.validatePostCode("100080"));
        Assert.False(CommMsg.validatePhone("12345678") || CommMsg.validateFax("21-12345678") || CommMsg.validatePostCode("12345"));
        Assert.True(CommMsg.validateEmail("x@y.org") && CommMsg.validateNAddress("https://example.com/a?b=1"));
        Assert.False(CommMsg.validateEmail("x.y.org") || CommMsg.validateNAddress("www.example.com"));
    }

    [Fact]
    public void IpChecksNeedFourOctets()
    {
        Assert.True(CommMsg.isCheckIP("192.168.0.255"));
        Assert.False(CommMsg.isCheckIP("abc1"));
        Assert.False(CommMsg.isCheckIP("1.2.3"));
        // 256 is one past the largest octet value.
        Assert.False(CommMsg.isCheckIP("1.2.3.256"));
        Assert.True(CommMsg.IsIpAddress("10.0.0.1"));
        // IsIpAddress also rejects an empty octet, an octet over 255 and a first octet of 0.
        Assert.False(CommMsg.IsIpAddress("1.2.3") || CommMsg.IsIpAddress("1..2.3") || CommMsg.IsIpAddress("1.2.3.300") || CommMsg.IsIpAddress("0.1.2.3"));
    }

    [Fact]
    public void DateAndNumberValidatorsOfBothClasses()
    {
        ATTUtility att = new ATTUtility();
        DateTimeFunction dtf = new DateTimeFunction();
        // 2024 is a leap year, so 2024/02/29 passes while 2023/02/29 fails on the next line;
        // isValidTimeMM takes hours and minutes only, so a seconds part fails.
        Assert.True(att.isValidDate("2024/02/29") && att.isValidTime("23:59:59") && att.isValidTimeMM("08:30"));
        Assert.False(att.isValidDate("2023/02/29") || att.isValidTime("25:00") || att.isValidTimeMM("08:30:15"));
        Assert.True(att.isValidNum("-5"));
        // 40000 fails even though it is all digits.
        Assert.False(att.isValidNum("40000"));
        // DateTimeFunction also takes the eight-digit form without slashes, but not dashes or a
        // one-digit month and day.
        Assert.True(dtf.isValidDate("2024/02/29") && dtf.isValidDate("20240229"));
        Assert.False(dtf.isValidDate("2023/02/29") || dtf.isValidDate("2024-2-1"));
        Assert.True(dtf.isValidTime("23:59:59") && dtf.isValidTimeMM("08:30"));
        Assert.False(dtf.isValidTime("25:00") || dtf.isValidTimeMM("08:30:15"));
    }

    [Fact]
    public void ConvertsBytesHexBcdAndBits()
    {
        // Start index 2 and count 2 pick the last two bytes; with spacing on, every byte is
        // followed by a space, the last one included.
        Assert.Equal("0304", CommMsg.Bytes2HexStr(new byte[] { 1, 2, 3, 4 }, false, 2, 2));
        Assert.Equal("03 04 ", CommMsg.Bytes2HexStr(new byte[] { 1, 2, 3, 4 }, true, 2, 2));
        Assert.Equal("0A FF ", CommMsg.Bytes2HexStr(new byte[] { 0x0A, 0xFF }, true));
        // With no flags the bytes are joined by single spaces and there is no trailing space.
        Assert.Equal("0A FF", CommMsg.Bytes2HexStr(new byte[] { 0x0A, 0xFF }));
        // The bytes give 00000001 twice, but the leading zeros of the result are dropped, which
        // leaves nine digits.
        Assert.Equal("100000001", CommMsg.Bytes2BinStr(new byte[] { 0x01, 0x01 }));
        Assert.Equal(new byte[] { 0x0A, 0xFF }, CommMsg.HexStrToBytes("0AFF"));
        // Offset 2 and length 2 read the bytes 1 and 2 low byte first: 1 + 2 × 256 = 513.
        Assert.Equal(513, CommMsg.ByteArrayToInt(new byte[] { 0, 0, 1, 2 }, 2, 2));
        byte[] memory = new byte[4];
        // The three-argument form fills from index 0 and the four-argument form takes a start and
        // a count, so index 2 is never written and stays 0.
        CommMsg.FillMemory(memory, 2, 0x11);
        CommMsg.FillMemory(memory, 3, 1, 0x22);
        Assert.Equal(new byte[] { 0x11, 0x11, 0, 0x22 }, memory);
        // Packed BCD holds one decimal digit per nibble, so 0x59 reads as 59 and converts back.
        Assert.Equal(59, CommMsg.BCD2DEC(0x59));
        Assert.Equal(0x59, CommMsg.DEC2BCD(59));
        // Bin2Dec reads 0x25 as 25, as BCD2DEC does, and the width overload returns a zero-padded
        // string.
        Assert.Equal(25, CommMsg.Bin2Dec(0x25));
        Assert.Equal("007", CommMsg.Bin2Dec(0x07, 3));
        // Decoding stops after the first zero byte and keeps that byte, so the 0x43 after it is
        // dropped.
        Assert.Equal("AB\0", CommMsg.ByteArrayToString(new byte[] { 0x41, 0x42, 0, 0x43 }));
        Assert.Equal("AB", CommMsg.ByteArrayToString(new byte[] { 0x41, 0x42, 0x43 }, 2));
        Assert.Equal("BC", CommMsg.ByteArrayToString(new byte[] { 0x41, 0x42, 0x43 }, 1, 2));
        Assert.Equal(new byte[] { 0x41, 0x42 }, CommMsg.StringToByteArray("AB"));
        // The length overload pads with 0xFF up to the given length.
        Assert.Equal(new byte[] { 0x41, 0x42, 0xFF, 0xFF }, CommMsg.StringToByteArray("AB", 4));
        // The text is encoded as UTF-8 at three bytes per character here, so six bytes plus two
        // 0xFF padding bytes make eight.
        Assert.Equal(new byte[] { 0xE9, 0x96, 0x80, 0xE7, 0xA6, 0x81, 0xFF, 0xFF }, CommMsg.StringToByteArray("門禁", 8));
        Assert.Equal(2, CommMsg.Pos("ab", "xABxab"));

        byte[] bits = null;
        // The ten digits are left-padded to 16 bits, 0000001000000101, which gives the bytes 0x02
        // and 0x05; any digit other than 0 or 1 makes the call return false.
        Assert.True(clBitOperator.doBinStringToByte("1000000101", ref bits));
        Assert.Equal(new byte[] { 0x02, 0x05 }, bits);
        Assert.False(clBitOperator.doBinStringToByte("10201", ref bits));
        Assert.Equal("0000001000000101", clBitOperator.doBytesToBinString(new byte[] { 0x02, 0x05 }));
        // Bits count from the least significant bit as 0, so 0x04 has only bit 2 set.
        Assert.True(clBitOperator.doGetBit(0x04, 2));
        Assert.False(clBitOperator.doGetBit(0x04, 1));
    }

    [Fact]
    public void CalculatesDatesAndTimes()
    {
        // dynamic lets one loop call the same-named methods on both classes.
        foreach (dynamic f in new object[] { new ATTUtility(), new DateTimeFunction() })
        {
            Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), f.getToday());
            Assert.Equal(DateTime.Today.ToString("yyyy/MM", CultureInfo.InvariantCulture), f.getTodayMonth());
            // Two days after 2024/02/28 crosses the leap day into March.
            Assert.Equal("2024/03/01", f.getNextDate("2024/02/28", 2));
            // 10:30:59 minus 09:00:10 is 90 minutes and 49 seconds, yet the result is 90.0, so
            // seconds do not count. The string form takes the later time first and the DateTime
            // form the earlier time first, and both give 90.
            Assert.Equal(90.0, f.calcTimeDiff("2024/01/01 10:30:59", "2024/01/01 09:00:10"));
            Assert.Equal(90.0, f.calcTimeDiff(new DateTime(2024, 1, 1, 9, 0, 0), new DateTime(2024, 1, 1, 10, 30, 0)));
            // 2024/03/03 is a Sunday, numbered 7, and the Monday after it is 1.
            Assert.Equal(7, f.calcWeekday("2024/03/03"));
            Assert.Equal(1, f.calcWeekday("2024/03/04"));
        }
        ATTUtility att = new ATTUtility();
        DateTime h8 = new DateTime(2024, 1, 1, 8, 0, 0), h12 = h8.AddHours(4);
        // The codes compare the second range with the first: 5 when they are equal, 1 when it lies
        // inside, 2 when it ends where the first starts, 3 when it overlaps the end, 4 when it
        // encloses the first, and 0 when it lies wholly after.
        Assert.Equal(5, att.check2DateTimeRang(h8, h12, h8, h12));
        Assert.Equal(1, att.check2DateTimeRang(h8, h12, h8.AddHours(1), h8.AddHours(2)));
        Assert.Equal(2, att.check2DateTimeRang(h8, h12, h8.AddHours(-2), h8));
        Assert.Equal(3, att.check2DateTimeRang(h8, h12, h8.AddHours(1), h12.AddHours(1)));
        Assert.Equal(4, att.check2DateTimeRang(h8, h12, h8.AddHours(-1), h12.AddHours(1)));
        Assert.Equal(0, att.check2DateTimeRang(h8, h12, h12.AddHours(1), h12.AddHours(2)));

        DateTimeFunction dtf = new DateTimeFunction();
        // The result is the first date minus the second, in days. Because of Feb 29, 02/28 to
        // 03/01 is 2 days, and an unparsable date gives NaN instead of throwing.
        Assert.Equal(2.0, dtf.calc2DayDiff("2024/03/01", "2024/02/28"));
        Assert.Equal(double.NaN, dtf.calc2DayDiff("bad", "2024/02/28"));
        Assert.True(dtf.IsBetweenTimeRange("12:00", "08:00", "18:00"));
        Assert.False(dtf.IsBetweenTimeRange("19:00", "08:00", "18:00"));
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), dtf.getTodayYYYYMMDD());
        Assert.Matches(@"^\d\d:\d\d:\d\d$", dtf.getNow());
        // Code "1" separates date and time with a space, "2" puts a weekday digit from 1 to 7
        // between them, and any other code gives the slash form.
        Assert.Matches(@"^\d{8} \d{6}$", dtf.getDateTime("1"));
        Assert.Matches(@"^\d{8}[1-7]\d{6}$", dtf.getDateTime("2"));
        Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$", dtf.getDateTime(""));
        // Five seconds of slack, because the two clock reads cannot happen at the same instant.
        Assert.True(Math.Abs((DateTimeFunction.getCultureDateTime() - DateTime.Now).TotalSeconds) < 5);
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), CommMsg.MyDate());
        Assert.Matches(@"^\d\d:\d\d:\d\d$", CommMsg.MyTime());
    }

    [Fact]
    public void ParsesDeviceKeys()
    {
        string[] tcp = { "tcp", "10.0.0.5", "", "", "", "M1", "R1 ", "L1", "", "4001" };
        // LOOP joins field 9 and field 1 as port@address; DEVICE ends with fields 6, 5 and 7, with
        // the trailing space of "R1 " trimmed.
        Assert.Equal("4001@10.0.0.5", CommMsg.KBParse(tcp, "LOOP"));
        Assert.Equal("1@R1@M1@L1", CommMsg.KBParse(tcp, "DEVICE"));
        string[] com = { "ComPort", "", "10.0.0.6", "2", "", "", "", "", "3", "" };
        // For a ComPort record, field 8 becomes COM3 followed by fields 2 and 3, and an unknown
        // kind gives "".
        Assert.Equal("COM3@10.0.0.6@2", CommMsg.KBParse(com, "URD"));
        Assert.Equal("", CommMsg.KBParse(com, "OTHER"));
    }

    [Fact]
    public void NamesTheCallingMethodAndType()
    {
        // GetCurrentMethod names the method that calls it, while GetCurrentType names its own
        // class.
        Assert.Equal("NamesTheCallingMethodAndType", clGetMethodName.GetCurrentMethod());
        Assert.Equal("clGetMethodName", clGetMethodName.GetCurrentType());
        // The static GetType returns the calling type, so called from a field initializer it
        // reports the nested class being built.
        Assert.Equal(typeof(ChecksTests), clGetMethodName.GetType());
        Assert.Equal(typeof(Constructed), new Constructed().In);
    }

    /// <summary>
    /// Exists only so that GetType is called from inside another type's initializer.
    /// </summary>
    private class Constructed
    {
        public readonly Type In = clGetMethodName.GetType();
    }
}
