/*
 * Observer contract: InfoUpdate receives an untyped object payload together with a message name
 * string.
 */
using UnityEngine;

public interface IObserver
{
    void InfoUpdate(object data, string msgName);
}
