// Stand-in for the Unity engine.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
