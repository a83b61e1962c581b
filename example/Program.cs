using System;
using CommLibrary;
using CommonFunction;

/// <summary>
/// Reads the card on the IM1000 reader named in Config.xml, verifies it, decodes the lock event
/// given as hex on the command line, and logs and prints what it did.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        CLogStorer log = CLogStorer.GetInstance(CommMsg.appPath());
        Action<string> report = line => { Console.WriteLine(line); log.Info(line); };

        GlobalVar.doGetSystemParam();
        report("Reader " + GlobalVar.IM1000Port + ", time-out " + GlobalVar.IM1000timeout + " ms");

        clTouchCardInfo card = new clTouchCardInfo();
        string message = "";
        bool ok = card.DoReadCardSNo(ref message);
        report("Read card serial: " + message);
        if (ok)
        {
            ok = card.DoVerifyCard(ref message);
            report("Verify card: " + (ok ? "OK" : message.Trim()));
        }

        if (args.Length > 0)
        {
            clLockEvent lockEvent = new clEvents().doDecodeLockEvent(CommMsg.HexStrToBytes(args[0]));
            report(lockEvent == null ? "Lock event: not a 27-byte record"
                : "Lock event: type " + lockEvent.Locktype + ", group " + lockEvent.Lockgroup + ", lock " + lockEvent.Lockid
                  + ", MAC " + lockEvent.Lockmac + ", card " + lockEvent.Lockuid + ", at " + lockEvent.Lockswiptime.ToString("yyyy/MM/dd HH:mm:ss")
                  + ", event " + lockEvent.Lockeventcode + " " + lockEvent.Lockeventname);
        }
        log.WriteToFileNow();
        return ok ? 0 : 1;
    }
}
