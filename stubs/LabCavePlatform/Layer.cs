// Platform library replacement.
namespace LabCavePlatform.UI
{
    public enum Layer
    {
        Screen,
        HUD
    }
}
