using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Handles the Joystick control, to control player movement
/// </summary>
public class JoystickControl : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    Image background;
    Image joystick;

    public float Rotation { get; private set; }

    Vector2 inputVector;

    public float GetX
    {
        get
        {
            return inputVector.x;
        }
    }

    public float GetY
    {
        get
        {
            return inputVector.y;
        }
    }

    // Use this for initialization
    void Start()
    {


        // Child 0 must be the background Image and child 1 the knob.
        background = transform.GetChild(0).GetComponent<Image>();
        joystick = transform.GetChild(1).GetComponent<Image>();

    }

    // Update is called once per frame
    void Update()
    {
        UpdateRotation();
    }

    /// <summary>
    /// Checks the joystick with where it is being dragged
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(background.rectTransform, eventData.position, eventData.pressEventCamera, out pos))
        {
            // Divides by the full size, so with a centred pivot each axis spans about -0.5 to 0.5.
            // Doubling maps that to -1 to 1.
            pos.x = (pos.x / background.rectTransform.sizeDelta.x);
            pos.y = (pos.y / background.rectTransform.sizeDelta.y);

            inputVector = new Vector2(pos.x * 2, pos.y * 2);

            // Clamped to the unit circle: (1, 1) becomes about (0.71, 0.71).
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector; //normalized

            // The knob moves at most a third of the background size from the centre: 100 units on
            // a 300-wide background.
            joystick.rectTransform.anchoredPosition = new Vector2(inputVector.x * (background.rectTransform.sizeDelta.x / 3), inputVector.y * (background.rectTransform.sizeDelta.y / 3));
        }
    }

    /// <summary>
    /// When the the dragging strats
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // A press without a drag still sets the input from where it landed.
        OnDrag(eventData);

    }

    /// <summary>
    /// When the dragging ends, it sets the values back to default. -> Character is back to idle
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        joystick.rectTransform.anchoredPosition = new Vector2(0, 0);
        inputVector = new Vector2(0, 0);
    }

    //Gets the rotation position of the joystick
    void UpdateRotation()
    {
        // Atan2 gives -π to π, and halving gives -π/2 to π/2. Straight up (0, 1) gives about
        // 0.785, and no input gives 0.
        Rotation = Mathf.Atan2(GetY, GetX) / 2;
    }


}
