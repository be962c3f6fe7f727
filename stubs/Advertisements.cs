// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), written for this project: the network
// can't be reached here. Its video is ready once initialized with a game id, and stays ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static readonly Ad video = new Ad("Unity Ads video");

        public static void Initialize(string gameId) => video.Load(gameId);
        public static bool IsReady() => video.ready;
        public static void Show() => video.Show(false);
    }
}
