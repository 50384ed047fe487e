using UnityEngine;

/// <summary>
/// Follow camera script; the cars set camov when a run ends or a level completes, and a revive
/// clears it.
/// </summary>
public class CameraFollw : MonoBehaviour {
    public static bool camov;
}
