// Stand-in for the Google Analytics v4 plug-in: a hit is printed, not sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode;
	public string IOSTrackingCode;

	public void LogEvent(string i_EventCategory, string i_EventAction, string i_EventLabel, long i_Value)
	{
		Debug.Log($"GoogleAnalyticsV4 event: {i_EventCategory} / {i_EventAction} / {i_EventLabel} / {i_Value}");
	}
}
