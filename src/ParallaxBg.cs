using UnityEngine;

public class ParallaxBg : MonoBehaviour
{
    public float bgSize;
    public float parallaxSpeed;

    public GameObject mainCamera;


    //Control special bgs
    public bool showSpecialBg;
    public GameObject specialGameObject;
    bool showingSpecialBg;

    Transform[] layers;         // background pieces
    int leftIndex;
    int rightIndex;

    public int specialBgEveryNth = 6; // if count is multiple of this, show special bg
    float lastCameraX;          // Position of the camera from the last frame
    float viewZone = 8;         // Bg should move this distance before updating
    public int count;           // counting scrolls

    void Start()
    {
        lastCameraX = mainCamera.transform.position.x;

        // Instantiate the layers array with the size of the number of children
        layers = new Transform[transform.childCount];
        // Loop through the child objects of this parallax object and fill the layers array accordingly
        for (int i = 0; i < transform.childCount; i++)
        {
            layers[i] = transform.GetChild(i);

            // At the start of the game, left layer is 0
            leftIndex = 0;
            rightIndex = layers.Length - 1;
        }
    }

    void LateUpdate()
    {
        // Calculate the distance that the camera has moved
        float deltaX = mainCamera.transform.position.x - lastCameraX;

        // Make the parallax layers move the same distance
        Vector3 moveAmount = Vector3.right * (deltaX * parallaxSpeed);
        transform.position += moveAmount;

        // Special bg move amount same as background
        if (showSpecialBg)
        {
            if (specialGameObject.activeSelf)
            {
                specialGameObject.transform.position += moveAmount;
            }
        }

        // Store this frames positon as lastCameraX
        lastCameraX = mainCamera.transform.position.x;

        // Determine if we need to scroll left or right
        if (mainCamera.transform.position.x < layers[leftIndex].transform.position.x + viewZone)
        {
            ScrollLeft();
        }
        if (mainCamera.transform.position.x > layers[rightIndex].transform.position.x - viewZone)
        {
            ScrollRight();
        }

    }

    void ScrollLeft()
    {
        // Calculate the x position where the camera can see the edge of the sprite (element 0)
        Vector3 aPos = Vector3.right * (layers[leftIndex].position.x - bgSize);
        aPos.z = layers[leftIndex].position.z;
        aPos.y = layers[leftIndex].position.y;
        layers[rightIndex].position = aPos;

        // Update total index value
        leftIndex = rightIndex;

        rightIndex--;

        if (showSpecialBg)
        {
            count--;
            ShowHideSpecial(false);
        }

        // Add check for index overflow
        if (rightIndex < 0)
        {
            rightIndex = layers.Length - 1;
        }
    }

    void ScrollRight()
    {
        // Calculate the x position where the camera can see the edge of the sprite (element 0)
        Vector3 aPos = Vector3.right * (layers[rightIndex].position.x + bgSize);
        aPos.z = layers[rightIndex].position.z;
        aPos.y = layers[rightIndex].position.y;
        layers[leftIndex].position = aPos;

        // Update total index value
        rightIndex = leftIndex;

        leftIndex++;

        if (showSpecialBg)
        {
            count++;
            ShowHideSpecial(true);
        }

        // Add check for index overflow
        if (leftIndex == layers.Length)
        {
            leftIndex = 0;
        }

    }

    void ShowHideSpecial(bool right)
    {
        if(count % specialBgEveryNth == 0)
        {
            if (!specialGameObject.activeSelf)
            {
                showingSpecialBg = true;
                specialGameObject.transform.position = new Vector3(mainCamera.transform.position.x + (right?50:-50),specialGameObject.transform.position.y, specialGameObject.transform.position.z);
                var localScale = specialGameObject.transform.localScale;
                if (Random.Range(0, 10) > 5)
                {
                    localScale.x *= -1;
                    specialGameObject.transform.localScale = localScale;
                }
                specialGameObject.SetActive(true);

            }
        }

        if(Mathf.Abs(specialGameObject.transform.position.x - mainCamera.transform.position.x) > 60)
        {
            if (specialGameObject.activeSelf)
            {
                specialGameObject.SetActive(false);
                showingSpecialBg = false;

            }
        }

    }




}
