using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public enum GvrConnectionState
{
  /// <summary>
  /// Error is -1, so the default value 0 is Disconnected.
  /// </summary>
  Error = -1,
  Disconnected = 0,
  Scanning = 1,
  Connecting = 2,
  Connected = 3,
}

public enum GvrErrorType
{
  None = 0,
  ControllerCreateFailed = 2,
  NoFrameAavilable = 3,

  /// <summary>
  /// Values jump from 3 to 1000000, and NoPropertyAvailable follows as 1000001.
  /// </summary>
  NoEventAvailable = 1000000,
  NoPropertyAvailable,
}

public enum GvrEventType
{
  /// <summary>
  /// Invalid is -1 and no member is 0, so default(GvrEventType) is unnamed.
  /// </summary>
  Invalid = -1,
  Recenter = 1,
  SafetyRegionExit = 2,
  SafetyRegionEnter = 3,
}

/// Types of Safety Regions
public enum GvrSafetyRegionType
{
    None = 0,

    /// A cylinder shaped SafetyRegion.
    /// The radius and height define the size of the cylinder
    /// in meters.
    Cylinder = 1,
}

/// <summary>
/// Flags type with only None, 0, meaning no flag is set.
/// </summary>
[Flags]
public enum GvrRecenterFlags
{
    None = 0,
}

public enum GvrRecenterEventType
{
  /// <summary>
  /// As with GvrEventType, no member is 0.
  /// </summary>
  Invalid = -1,

  /// @brief Event raised when the system service has restarted
  RecenterEventRestart = 1,

  /// @brief Event raised when the user has requested a recenter.
  RecenterEventAligned = 2,
};


public interface IGvrInputModuleController
{
  EventSystem eventSystem { get; }
  List<RaycastResult> RaycastResultCache { get; }

  bool ShouldActivate();
  void Deactivate();

  GameObject FindCommonRoot(GameObject g1, GameObject g2);
  BaseEventData GetBaseEventData();
  /// <summary>
  /// You may want to override the sorting method if using your own raycaster.
  /// </summary>
  RaycastResult FindFirstRaycast(List<RaycastResult> candidates);
}

///
/// Interface for objects that receive pointer hover events.
///
public interface IGvrPointerHoverHandler : IEventSystemHandler
{
  void OnGvrPointerHover(PointerEventData eventData);
}

public interface IGvrArmModelReceiver {
  GvrBaseArmModel ArmModel { get; set; }
}

public interface IGvrScrollSettings {
  bool InertiaOverride { get; }
  float DecelerationRateOverride { get; }
}
