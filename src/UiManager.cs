/*
 * Has empty Start and Update methods, so attaching it adds no behavior.
 */
using UnityEngine;

public class UiManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
