// Stand-in for the 3D menu background that the engine renders.
using LabCavePlatform.UI;
using UnityEngine;

namespace Game.UI
{
    public class MenuBackground3DScreenController : ScreenController
    {
        public enum CameraAngle
        {
            Results
        }

        #region Screen Data Properties
        public override string SceneName
        {
            get { return "SCR_MenuBackground3D"; }
        }

        public override ScreenManager.PersistenceHint Persistence
        {
            get { return ScreenManager.PersistenceHint.KeepAlways; }
        }

        public static MenuBackground3DScreenController ScreenController
        {
            get { return ScreenManager.Instance.GetScreen<MenuBackground3DScreenController>(); }
        }
        #endregion

        #region Scene Methods
        public void ShowCarNamePanel(bool show, bool immediate)
        {
            Debug.Log("3D: car name panel " + show);
        }

        public void RemoveCarVersus()
        {
            Debug.Log("3D: versus car removed");
        }

        public void ShowCarWithAnimation(bool animate)
        {
            Debug.Log("3D: car entrance");
        }

        public void EnableCarRotationDragInput(bool enable, float delay)
        {
            Debug.Log("3D: car drag " + enable);
        }

        public void ShowBackGround2D(bool show, bool animate, float time = 0f)
        {
            Debug.Log("3D: 2D background " + show);
        }

        public void SwitchCameraAngle(CameraAngle angle, bool animate, bool immediate)
        {
            Debug.Log("3D: camera to " + angle);
        }
        #endregion
    }
}
