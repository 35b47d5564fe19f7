// Stand-in for the mobile native pop-ups (MobileNativeMessage, MobileNativeRateUs), the device's dialogs: a plain
// replacement that prints each dialog and takes the pressed button from the next line of standard input.
using System;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message) => Console.WriteLine($"Message: {title} - {message}");
}

public class MobileNativeRateUs
{
    readonly string popUp;
    string androidAppUrl, appleId;

    public event Action<MNDialogResult> OnComplete;

    public MobileNativeRateUs(string title, string message, string rate, string later, string no) =>
        popUp = $"Pop-up: {title} {message} [RATED: {rate}] [REMIND: {later}] [DECLINED: {no}]";

    public void SetAndroidAppUrl(string url) => androidAppUrl = url;
    public void SetAppleId(string id) => appleId = id;

    public void Start()
    {
        Console.WriteLine(popUp);
        var result = Enum.TryParse(Console.ReadLine(), true, out MNDialogResult pressed) ? pressed : MNDialogResult.REMIND;
        if (result == MNDialogResult.RATED) Console.WriteLine("Store opened: " + androidAppUrl);
        OnComplete?.Invoke(result);
    }
}
