// Stand-in for Unity's UnityEngine.WaitForSecondsRealtime: resumes a coroutine after that much unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        /// <summary>
        /// Reads unscaledTime, with a 1e-4 tolerance; Unity reads realtimeSinceStartup.
        /// </summary>
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.unscaledTime + waitTime;
                if (Time.unscaledTime + 1e-4f < until) return true;
                Reset();
                return false;
            }
        }
        public override void Reset() { until = -1f; }
    }
}
