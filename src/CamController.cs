using UnityEngine;

public class CamController : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - player.transform.position - new Vector3(0.0f, 2.5f, 0.0f);
    }
   
    // Update is called once per frame
    void LateUpdate()
    {
        if (player == null) return;

        float y;

        if (player.transform.position.y > 2.5f)
        {
            y = 2.5f + player.transform.position.y + offset.y;
        }
        else
        {
            y = 2.5f;
        }

        transform.position = new Vector3(player.transform.position.x +offset.x, y, transform.position.z);
    }
}
