using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS
{
    public abstract class Action_State_Interface : MonoBehaviour
    {
        public NavMeshAgent myNavMeshAgent;
        public GameObject obj;
        public bool isRunning { get; set; }
        private int Id { get; }

        public void move_player(Vector3 destination)
        {
            myNavMeshAgent.SetDestination(destination);
        }

        //destination replaces the desination for the purose of making
        //searching different locations possible
        ///this is a method used to determine if we hit something or not
        public bool Object_Detection(Transform origin,
            Vector3 destination) //Is there something infront of us relative to origin
        {
            //instead of using destination being the point on
            //the other side of the prosposed object
            //it can now be used to actually send the checks in a particular direction
            RaycastHit hit;
            if (Physics.Raycast(obj.transform.position, destination, out hit,
                destination.magnitude))
            {
                Debug.DrawRay(obj.transform.position, destination, Color.red);
                return true;
            }
            else
            {
                Debug.DrawRay(obj.transform.position, destination, Color.green);
                return false;
            }
        }

        public bool Object_Detection(Transform origin, Vector3 destination, int distence)
        {
            //instead of using destination being the point on
            //the other side of the prosposed object
            //it can now be used to actually send the checks in a particular direction
            RaycastHit hit;
            if (Physics.Raycast(obj.transform.position, destination, out hit, distence))
            {
                Debug.DrawRay(obj.transform.position, destination, Color.red);
                return true;
            }
            else
            {
                Debug.DrawRay(obj.transform.position, destination, Color.green);
                return false;
            }
        }

        public bool Object_Detection_tag(Transform origin, Vector3 destination, string s)
        {
            //instead of using destination being the point on
            //the other side of the prosposed object
            //it can now be used to actually send the checks in a particular direction
            RaycastHit hit;
            if (Physics.Raycast(obj.transform.position, destination, out hit,
                destination.magnitude))
            {
                if (hit.collider.tag == s)
                {
                    Debug.DrawRay(obj.transform.position, destination, Color.green);
                    return true;
                }
                else
                {
                    Debug.DrawRay(obj.transform.position, destination, Color.red);
                    return false;
                }
            }
            else
            {
                Debug.DrawRay(obj.transform.position, destination, Color.red);
                return false;
            }
        }

        public abstract IEnumerator get_coroutine();
    }
}
