// Stand-in for the OneSignal push service: the init chain takes the handler and drops it; no notification ever arrives.
using System;

public class OSNotificationOpenedResult { }

public class OneSignal
{
    public enum LOG_LEVEL { }

    public static OneSignal StartInit(string appId) { return new OneSignal(); }

    public OneSignal HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
    {
        return this;
    }

    public void EndInit() { }
}
