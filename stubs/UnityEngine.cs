// Stand-in for the Unity engine's MonoBehaviour, so that the client's scripts compile and run
// outside Unity. The engine is not rebuilt: this class is empty.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
