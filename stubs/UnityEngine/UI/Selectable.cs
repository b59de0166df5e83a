// Stand-in for Unity's UnityEngine.UI.Selectable: interactable state and pointer hover of controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity, IsInteractable here ignores parent CanvasGroups and reads only this flag.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private bool m_Interactable = true;

        protected bool isPointerInside { get; set; }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
        }
    }
}
