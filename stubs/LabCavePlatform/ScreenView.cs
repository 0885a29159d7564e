// Platform library replacement.
namespace LabCavePlatform.UI
{
    public class ScreenView
    {
        private float _alpha = 1f;

        public float Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }
    }
}
