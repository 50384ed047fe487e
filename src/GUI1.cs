using UnityEngine;

/// <summary>
/// In-game menu script; the menu reads next to reopen the player's challenge tab, and a revive
/// clears onceOnly.
/// </summary>
public class GUI1 : MonoBehaviour {
    public static bool next;
    public static bool onceOnly;
}
