// Platform library replacement.
namespace LabCavePlatform.UI
{
    public abstract class ScreenTransition
    {
        public abstract void Apply(ScreenView view, bool isTransitionIn, float progress);
    }
}
