using UnityEngine;

public class DiverAway : MonoBehaviour
{
    public GameObject followable;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (followable == null) return;
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, followable.transform.position, step);
    }
}
