/*
 * On each left click, casts a ray from cam through the cursor and sends the NavMeshAgent to the
 * point hit; a click that hits no collider leaves the current destination unchanged.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerController : MonoBehaviour
{
    public Camera cam;

    public NavMeshAgent agent;



    void Update()
    {
        //MouseClick
        if (Input.GetMouseButtonDown(0))
        {
            print("True");
            //Casts a ray and checks if hits any colliders
            if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                agent.SetDestination(hit.point);
            }
            else
                print("Nothing hit");
        }

    }
}
