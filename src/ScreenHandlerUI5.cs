using UnityEngine;

/// <summary>
/// Base of the screens that wire their controls in AddListener. The base calls it from Awake rather
/// than Start, because a subclass may declare its own Start, which then replaces the base one.
/// </summary>
public class ScreenHandlerUI5 : MonoBehaviour
{
    protected void Awake()
    {
        AddListener();
    }

    /// <summary>
    /// The base screen has no controls of its own; subclasses call this first and then wire theirs.
    /// </summary>
    public virtual void AddListener()
    {
    }
}
