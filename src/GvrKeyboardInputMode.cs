/// <summary>
/// Keyboard input modes: DEFAULT is explicitly zero and NUMERIC follows as one.
/// </summary>
public enum GvrKeyboardInputMode {
  DEFAULT = 0,
  NUMERIC
}
