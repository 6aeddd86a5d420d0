// Stand-ins for two plug-ins: the Play Games sign-in (GooglePlayGames), which the scripts name but
// never call, and the camera shake (EZCameraShake), whose setting the weapons write.
namespace GooglePlayGames
{
    public class PlayGamesPlatform { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
}

namespace EZCameraShake
{
    public class CameraShaker : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Vector3 DefaultRotInfluence;
    }
}
