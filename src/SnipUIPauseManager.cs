using UnityEngine;

/// <summary>
/// The stage's pause menu (a tutorial step points at it); nothing calls into it.
/// </summary>
public class SnipUIPauseManager : MonoBehaviour
{
}
