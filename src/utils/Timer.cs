/*
 * Measures real elapsed time, unaffected by Time.timeScale, from the last start() call, or from
 * app startup if start() was never called.
 */
using UnityEngine;

namespace utils
{
    public class Timer
    {
        private float _lastTime = 0;

        public void start()
        {
            _lastTime = Time.realtimeSinceStartup;
        }
        
        public bool isTimeOut(float timeLimit)
        {
            return Time.realtimeSinceStartup >= _lastTime + timeLimit;
        }
        
    }
}
