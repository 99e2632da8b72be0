/*
 * A joystick whose center stays put. Input is the pointer's offset from the background's screen
 * position, divided by half the background width and capped at length 1. The handle is drawn at
 * the matching spot, scaled by handleLimit. The same file declares the PlayerType and CoinLevel
 * enums.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
    Vector2 joystickPosition = Vector2.zero;
    private Camera cam = new Camera();

    void Start()
    {
        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;

        // For example, a 200-wide background gives a radius of 100. A pointer 50 right of center
        // gives (0.5, 0). A pointer 300 right is normalized to (1, 0).
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // A press alone already moves the handle and sets the input, without waiting for a drag.
        OnDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }
}

/// <summary>
/// Each non-flying type has a selection case and a morph method. The flying types have morph
/// methods only, and no selection case.
/// </summary>
public enum PlayerType
{
    GOLDFISH,
    PIKE,
    WHALE,
    FLYING_GOLDFISH,
    FLYING_PIKE,
    FLYING_WHALE,
    ORCA,
    FLYING_ORCA,
    SAILFISH,
    FLYING_SAILFISH,
    SHARK,
    FLYING_SHARK,
    NONE
}

/// <summary>
/// PlayerSelectBtn compares these values with &gt;=, so their rising order makes them work as coin
/// thresholds.
/// </summary>
public enum CoinLevel
{
    First = 500,
    Second = 1000,
    Third = 2000,
    Fourth = 5000,
    Fifth = 20000,
    Impossible = 1000000
}
