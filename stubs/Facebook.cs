// Stand-in for the Facebook SDK: Init marks it initialised and reports completion.
using System;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() { }
    }
}
