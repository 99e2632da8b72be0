using UnityEngine;

public class ParallaxBgY : MonoBehaviour
{
    public float bgHeight;
    public float parallaxSpeed;

    public GameObject mainCamera;

    Transform[] layers;         // background pieces
    int downIndex;
    int upIndex;

    float lastCameraY;          // Position of the camera from the last frame
    float viewZone = 10;        // Bg should move this distance before updating

    void Start()
    {
        lastCameraY = mainCamera.transform.position.y;

        // Instantiate the layers array with the size of the number of children
        layers = new Transform[transform.childCount];
        // Loop through the child objects of this parallax object and fill the layers array accordingly
        for (int i = 0; i < transform.childCount; i++)
        {
            layers[i] = transform.GetChild(i);

            // At the start of the game, down layer is 0
            downIndex = 0;
            upIndex = layers.Length - 1;
        }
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

        // Determine if we need to scroll down or up
        if (mainCamera.transform.position.y < layers[downIndex].transform.position.y + viewZone)
        {
            ScrollDown();
        }
        if (mainCamera.transform.position.y > layers[upIndex].transform.position.y - viewZone)
        {
            ScrollUp();
        }
    }

    void ScrollDown()
    {
        // Calculate the y position where the camera can see the edge of the sprite (element 0)
        Vector3 aPos = Vector3.up * (layers[downIndex].position.y - bgHeight);
        
        aPos.z = layers[downIndex].position.z;
        aPos.x = layers[downIndex].position.x;
        layers[upIndex].position = aPos;

        // Update total index value
        downIndex = upIndex;

        upIndex--;

        // Add check for index overflow
        if (upIndex < 0)
        {
            upIndex = layers.Length - 1;
        }
    }

    void ScrollUp()
    {
        // Calculate the y position where the camera can see the edge of the sprite (element 0)
        Vector3 aPos = Vector3.up * (layers[upIndex].position.y + bgHeight);
        aPos.z = layers[upIndex].position.z;
        aPos.x = layers[upIndex].position.x;
        layers[downIndex].position = aPos;

        // Update total index value
        upIndex = downIndex;

        downIndex++;

        // Add check for index overflow
        if (downIndex == layers.Length)
        {
            downIndex = 0;
        }

    }
}
