// Stands in for the first-person kit's player (FPSPlayer): its hit points and the HUD refresh after they change.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;

    public void updateHitPoint()
    {
    }
}
