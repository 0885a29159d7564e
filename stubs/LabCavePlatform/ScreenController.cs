// Platform library replacement.
namespace LabCavePlatform.UI
{
    public abstract class ScreenController
    {
        #region Protected Members
        protected ScreenView _screenView;
        #endregion

        #region Screen Data Properties
        public abstract string SceneName { get; }

        public virtual float AudioVolume
        {
            get { return 1f; }
        }

        public virtual bool AudioOverrides
        {
            get { return false; }
        }

        public virtual ScreenManager.PersistenceHint Persistence
        {
            get { return ScreenManager.PersistenceHint.DestroyOnClose; }
        }

        public ScreenView ScreenView
        {
            get { return _screenView; }
            internal set { _screenView = value; }
        }
        #endregion

        #region Screen Lifecycle Methods
        public virtual void OnScreenLoaded()
        {
        }

        public virtual void OnControlsActivate(bool isEnable)
        {
        }

        public virtual void OnScreenActivate()
        {
        }

        public virtual void OnTransitionEnd(bool isTransitionIn)
        {
        }
        #endregion
    }
}
