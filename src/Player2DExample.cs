/*
 * Each frame, reads the joystick axes. When the input is nonzero, it turns the object's up axis
 * toward the input and moves it in world space at moveSpeed units per second, scaled by the
 * stick's magnitude.
 */
using UnityEngine;

public class Player2DExample : MonoBehaviour
{
    public Joystick joystick;
    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;

        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
            transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
