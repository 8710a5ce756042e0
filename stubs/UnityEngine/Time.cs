// Stand-in for the Unity engine: Time (each Host.Frame() is 0.02 s of game time).
namespace UnityEngine
{
    public static class Time
    {
        const double Step = 0.02;
        static double _time, _realtime, _levelStart, _fixedAccumulated;
        static float _deltaTime;
        internal static int frameCount;
        internal static bool inFixedStep;

        /// <summary>0 freezes scaled time (time, deltaTime, WaitForSeconds, Invoke, FixedUpdate).</summary>
        public static float timeScale { internal get; set; } = 1f;
        /// <summary>Inside FixedUpdate this is fixedDeltaTime, as in Unity.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : _deltaTime;
        public static float fixedDeltaTime => (float)Step;
        public static float timeSinceLevelLoad => (float)(_time - _levelStart);
        /// <summary>Unscaled: 0.02 s a frame whatever timeScale is.</summary>
        public static float realtimeSinceStartup => (float)_realtime;

        internal static double exact => _time;

        internal static void beginFrame()
        {
            frameCount++;
            double delta = Step * timeScale;
            _deltaTime = (float)delta;
            _time += delta;
            _fixedAccumulated += delta;
            _realtime += Step;
        }

        /// <summary>True once per 0.02 s of scaled time that passed (once a frame at timeScale 1).</summary>
        internal static bool nextFixedStep()
        {
            if (_fixedAccumulated < Step - 1e-9) return false;
            _fixedAccumulated -= Step;
            return true;
        }

        internal static void levelLoaded() => _levelStart = _time;

        internal static void reset()
        {
            _time = _realtime = _levelStart = _fixedAccumulated = 0;
            _deltaTime = 0;
            frameCount = 0;
            inFixedStep = false;
            timeScale = 1f;
        }
    }
}
