// Stand-in for the Unity engine: resets the services' static state (a new process, for tests).
namespace UnityEngine
{
    internal static class StandInState
    {
        /// <summary>Called by Host.Reset: gravity, input, screen size, PlayerPrefs cache, store approval.</summary>
        internal static void reset()
        {
            Physics2D.gravity = new Vector2(0f, -9.81f);
            Input.reset();
            Screen.SetResolution(1080, 1920, true);
            PlayerPrefs.reload();
            Purchasing.StoreStandIn.reset();
        }
    }
}
