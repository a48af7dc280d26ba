using UnityEngine;

/// <summary>
/// Player movement helpers, shared with the AI
/// </summary>
public class PlayerMovement : MonoBehaviour {

    /// <summary>
    /// Turns the transform to face its way of travel through the sign of its x scale; the size is
    /// kept, and at a standstill it keeps facing the same way.
    /// </summary>
    public static void ChangeOrientation(float velocityX, Transform transform) {
        Vector3 scale = transform.localScale;
        if (velocityX > 0) {
            scale.x = Mathf.Abs(scale.x);
        }
        else if (velocityX < 0) {
            scale.x = -Mathf.Abs(scale.x);
        }
        transform.localScale = scale;
    }
}
