using UnityEngine;

/// <summary>
/// A layout helper on a weapon cell's background and side widgets; nothing calls into it.
/// </summary>
public class UICalcExpression : MonoBehaviour
{
}
