// Stand-in for the TapTap anti-addiction SDK (AntiAddiction.StandAlone.AntiAddiction): a sign-in service that
// answers at once, through the callback given to init, as for an adult player.
using System;

namespace AntiAddiction.StandAlone
{
    public static class AntiAddiction
    {
        /// <summary>The SDK's result codes the game handles.</summary>
        const int CodeAdult = 1040;      // checked: an adult player
        const int CodePayAllowed = 1025; // the payment may go ahead

        /// <summary>The user type the SDK gives for an adult.</summary>
        const int UserTypeAdult = 4;

        static Action<int, string> s_Callback;

        public static void init(Action<int, string> callback)
        {
            s_Callback = callback;
            UnityEngine.Debug.Log("[AntiAddiction] init");
        }

        public static void checkState()
        {
            UnityEngine.Debug.Log("[AntiAddiction] checkState -> " + CodeAdult);
            Answer(CodeAdult, "adult");
        }

        public static void checkPayLimit(int amount)
        {
            UnityEngine.Debug.Log("[AntiAddiction] checkPayLimit " + amount + " -> " + CodePayAllowed);
            Answer(CodePayAllowed, "pay allowed");
        }

        public static void paySuccess(int amount)
        {
            UnityEngine.Debug.Log("[AntiAddiction] paySuccess " + amount);
        }

        public static int getUserType()
        {
            UnityEngine.Debug.Log("[AntiAddiction] getUserType -> " + UserTypeAdult);
            return UserTypeAdult;
        }

        public static void onStop()
        {
            UnityEngine.Debug.Log("[AntiAddiction] onStop");
        }

        public static void onResume()
        {
            UnityEngine.Debug.Log("[AntiAddiction] onResume");
        }

        static void Answer(int code, string message)
        {
            if (s_Callback == null)
            {
                UnityEngine.Debug.LogWarning("[AntiAddiction] not initialised; result " + code + " dropped");
                return;
            }
            s_Callback(code, message);
        }
    }
}
