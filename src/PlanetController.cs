using UnityEngine;

public class PlanetController : MonoBehaviour
{
    public float parallaxSpeed;

    public GameObject mainCamera;
    float lastCameraY;

    void Start()
    {
        lastCameraY = mainCamera.transform.position.y;

    }

    void LateUpdate()
    {
        // Calculate the distance that the camera has moved on y
        float deltaY = mainCamera.transform.position.y - lastCameraY;

        // Make the parallax layers move the same distance
        Vector3 movePos = transform.position + (Vector3.up * (deltaY * parallaxSpeed));
        movePos.x = mainCamera.transform.position.x;
        transform.position = movePos;

        // Store this frames positon as lastCameraY
        lastCameraY = mainCamera.transform.position.y;
    }
}
