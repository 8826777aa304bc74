using UnityEngine;

/// <summary>
/// The seven rainbow colours of shots and apples, as RGB from 0 to 1.
/// </summary>
public static class Colors
{
    public static Vector3 RED = new Vector3(1f, 0f, 0f);
    public static Vector3 ORANGE = new Vector3(1f, 0.5f, 0f);
    public static Vector3 YELLOW = new Vector3(1f, 1f, 0f);
    public static Vector3 GREEN = new Vector3(0f, 1f, 0f);
    public static Vector3 BLUE = new Vector3(0f, 0f, 1f);
    public static Vector3 INDACO = new Vector3(0.29f, 0f, 0.51f);
    public static Vector3 PURPLE = new Vector3(0.5f, 0f, 0.5f);
}
