// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult (engine not available here): what the pointer hit.
// UserInput names the hit object directly; there is no raycasting.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
