// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: base of every UI component.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        // True while the component is enabled and its object is active in the hierarchy.
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
