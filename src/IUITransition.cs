/*
 * Moves a transform in or out, reporting completion or interruption through two separate
 * callbacks.
 */
using System;
using UnityEngine;

public interface IUITransition
{
    void TransitionIn(Transform toTransition, Action completeCallback, Action interruptCallback);

    void TransitionOut(Transform toTransition, Action completeCallback, Action interruptCallback);
}
