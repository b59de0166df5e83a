using UnityEngine;

/// <summary>
/// Game time for the timers of the level controllers: the engine's frame time as a value.
/// </summary>
public class InuTime
{
    public struct Value
    {
        public float floatValue;

        public Value(float _value)
        {
            floatValue = _value;
        }
    }

    public static Value deltaTime
    {
        get { return new Value(Time.deltaTime); }
    }
}
