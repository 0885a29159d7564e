// Platform library replacement.
using System;
using UnityEngine.EventSystems;

namespace LabCavePlatform.UI
{
    public class ControlInput : IControlInput
    {
        public event Action<IControlInput, PointerEventData> OnInputClickEvent;

        public void OnPointerClick(PointerEventData eventData)
        {
            OnInputClickEvent?.Invoke(this, eventData);
        }
    }
}
