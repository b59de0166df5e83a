using UnityEngine;

/// <summary>
/// Base of the game's data managers: each one clears its own state in Reset.
/// </summary>
public abstract class BaseDataManager {

    public abstract void Reset();
}
