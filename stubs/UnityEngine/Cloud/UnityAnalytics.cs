// Stand-in for the Unity Analytics plug-in: logs the start and sends nothing.
namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string projectId) { Debug.Log("Analytics started: " + projectId); }
    }
}
