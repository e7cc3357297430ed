// Stand-in for the OneSignal push service: the init chain keeps the handler; no notification ever arrives.
using System;

public class OSNotificationOpenedResult { }

public class OneSignal
{
    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public static OneSignal StartInit(string appId) { return new OneSignal(); }

    public OneSignal HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
    {
        return this;
    }

    public void EndInit() { }
}
