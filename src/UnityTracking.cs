using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityTracking : SingletonBehaviour<UnityTracking> {
	// Use this for initialization
	void Start () {
		// Analytics begin when this singleton's Start runs.
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
