// Stand-in for the analytics store package: logs each screen as `screen NAME`; the first object stays across scene loads.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public static GoogleAnalyticsV3 instance;
	public string androidTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;

	void Awake () {
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen (string title) {
		Console.WriteLine("screen " + title);
	}
}
