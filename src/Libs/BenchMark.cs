/*
 * Keeps named stopwatches: init creates and starts one under a key, stop halts it, and getElapsed
 * reports its running or final time in seconds. Global.asax starts one per request, keyed by that
 * request's Guid.
 */
using System.Diagnostics;
using System.Collections.Generic;

namespace wsApi.Libs
{
    public class BenchMark
    {
        Dictionary<string, Stopwatch> stopwatchs = new Dictionary<string, Stopwatch>();
        public void init(string key)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatchs.Add(key, stopwatch);
            stopwatch.Start();
        }
        public void stop(string key)
        {
            Stopwatch stopwatch = null;
            stopwatchs.TryGetValue(key, out stopwatch);
            stopwatch.Stop();
        }
        public string getElapsed(string key)
        {
            Stopwatch stopwatch = null;
            stopwatchs.TryGetValue(key, out stopwatch);
            return string.Format("{0}: {1} segundos", key, stopwatch.Elapsed.TotalSeconds.ToString());
        }
    }
}
