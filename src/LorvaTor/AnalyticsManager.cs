namespace LorvaTor
{
    public class AnalyticsManager : AnalyticsManagerBase
    {
        /// <summary>
        /// Sends a "Critical" event to the scene's Google Analytics tracker.
        /// </summary>
        public static void LogEventCritical(string i_Event, string i_SecondaryVariable)
        {
            FindObjectOfType<GoogleAnalyticsV4>()?.LogEvent("Critical", i_Event, i_SecondaryVariable, 0);
        }
    }
}
