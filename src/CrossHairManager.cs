using UnityEngine;

/// <summary>
/// The crosshair: it spreads while the view moves, by the amount StartMove gives, and closes on EndMove.
/// </summary>
public class CrossHairManager : MonoBehaviour
{
    public float spread;

    public void StartMove(float amount)
    {
        spread = amount;
        transform.localScale = Vector3.one * (1 + spread);
    }

    public void EndMove()
    {
        spread = 0;
        transform.localScale = Vector3.one;
    }
}
