/// <summary>
/// Three gizmo shape choices: Box, Capsule or Sphere.
/// </summary>
public enum GizmoStyles{Box, Capsule, Sphere};
