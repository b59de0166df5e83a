/// Google VR Keyboard Error Codes
public enum GvrKeyboardError {
  /// <summary>
  /// UNKNOWN is 0, so an unset error reads UNKNOWN; the others are 1 to 3.
  /// </summary>
  UNKNOWN = 0,
  SERVICE_NOT_CONNECTED,
  NO_LOCALES_FOUND,
  SDK_LOAD_FAILED,
}
