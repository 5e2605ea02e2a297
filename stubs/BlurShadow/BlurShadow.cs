// A stand-in for the projector-shadow kit's BlurShadow camera effect: a placeholder, nothing is rendered or blurred.
using UnityEngine;

public class BlurShadow : MonoBehaviour
{
}
