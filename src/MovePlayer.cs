/*
 * Finds the first Camera on this object or its children at start and keeps it in a private field.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
 

    public float Speed;
    Camera Camera;

    // Start is called before the first frame update
    void Start()
    {
        Camera=GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
