// Platform library replacement.
namespace LabCavePlatform.UI
{
    public class ScreenTransitionAlpha : ScreenTransition
    {
        public override void Apply(ScreenView view, bool isTransitionIn, float progress)
        {
            view.Alpha = isTransitionIn ? progress : 1f - progress;
        }
    }
}
