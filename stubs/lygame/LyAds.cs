// Stand-in for the lygame ad SDK. No ad is ever ready here: isAdReady answers false and openAd
// answers its result callback with false and never rewards, unless a test's own call to
// SetReadyForTest makes ads ready (then result(true) and close(true), a watched ad).
using System;

namespace lygame
{
    public delegate void OpenAdResultCallback(bool isSuccess);
    public delegate void OnAdCloseCallback(bool isReward);

    public static class LyAds
    {
        static bool s_ready;

        /// <summary>Not the SDK's: for tests only; the game and the host never call it.</summary>
        public static void SetReadyForTest(bool ready)
        {
            s_ready = ready;
        }

        public static bool isAdReady(string id)
        {
            return s_ready;
        }

        public static void openAd(string id, OpenAdResultCallback result = null, OnAdCloseCallback close = null)
        {
            result?.Invoke(s_ready);
            if (s_ready)
            {
                close?.Invoke(true);
            }
        }
    }

    public static class LyGames
    {
        public static void showToast(string text)
        {
            Console.WriteLine("toast: " + text);
        }
    }
}
