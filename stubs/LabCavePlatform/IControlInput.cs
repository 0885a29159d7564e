// Platform library replacement.
using System;
using UnityEngine.EventSystems;

namespace LabCavePlatform.UI
{
    public interface IControlInput
    {
        event Action<IControlInput, PointerEventData> OnInputClickEvent;
    }
}
