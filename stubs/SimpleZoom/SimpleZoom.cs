// Stand-in for the SimpleZoom asset's DanielLochner.Assets.SimpleZoom.SimpleZoom (the asset is not available here):
// only the static switch the game's MultiTouchScrollRect reads; false, as no Unity Remote device is ever attached.
namespace DanielLochner.Assets.SimpleZoom
{
    public class SimpleZoom
    {
        /// <summary>True when input comes from the Unity Remote app; never here.</summary>
        public static bool UsingUnityRemote = false;
    }
}
