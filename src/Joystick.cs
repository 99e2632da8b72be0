/*
 * Base joystick. Subclasses fill inputVector from pointer events. Each axis property returns the
 * stick value, or the keyboard or gamepad axis from Input.GetAxis when that stick component is
 * exactly 0. ClampJoystick, called by subclasses after setting the input, locks Horizontal or
 * Vertical mode to a single snapped axis. AllAxis leaves the input unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum JoystickMode
{
    AllAxis,
    Horizontal,
    Vertical
}

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Range(0.1f, 1.0f)]
    public float handleLimit = 1;

    [SerializeField] 
    public RectTransform background;

    [SerializeField] 
    public RectTransform handle;

    [SerializeField] 
    public JoystickMode joystickMode = JoystickMode.AllAxis;

    protected Vector2 inputVector;

    /// <summary>
    /// Falls back per axis, so a zero stick x can still read keyboard input while y comes from the
    /// stick.
    /// </summary>
    public float Horizontal { get { return (inputVector.x != 0) ? inputVector.x : Input.GetAxis("Horizontal"); } }

    public float Vertical { get { return (inputVector.y != 0) ? inputVector.y : Input.GetAxis("Vertical"); } }

    /// <summary>
    /// Gives 1 or -1 only past 0.9 in either direction, and 0 otherwise. There is no keyboard
    /// fallback.
    /// </summary>
    public float HorizontalSinglePress { get { return (inputVector.x > .9f) ? 1 : ((inputVector.x < -.9f) ? -1 : 0); } }

    public float VerticalSinglePress { get { return (inputVector.y > .9f) ? 1 : ((inputVector.y < -.9f) ? -1 : 0); } }

    public Vector2 Direction { get { return new Vector2(Horizontal, Vertical); } }

    public virtual void OnDrag(PointerEventData eventData)
    {
        
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
       
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
      
    }

    protected void ClampJoystick()
    {
        if (joystickMode == JoystickMode.Horizontal)
        {
            // For example, in Horizontal mode x 0.7 becomes 1, x -0.3 becomes 0, and y is always
            // zeroed.
            inputVector.x = (inputVector.x > 0.5f || inputVector.x < -0.5f) ? (inputVector.x > 0 ? 1 : -1) : 0;
            inputVector.y = 0f;
        }
        else if (joystickMode == JoystickMode.Vertical)
        {
            inputVector.x = 0f;
            inputVector.y = (inputVector.y > 0.5f || inputVector.y < -0.5f) ? (inputVector.y > 0 ? 1 : -1) : 0;
        }
    }
}
