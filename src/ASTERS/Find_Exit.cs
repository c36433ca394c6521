/*
 * Steers an agent toward the nearest exit it can see. FindClosestexit casts a ray at every exit
 * tagged "exit" and keeps the closest one whose ray first hits an exit-tagged collider. Each run
 * of the coroutine picks that exit again and sets the agent's NavMesh destination. The exit list
 * is gathered once, when the object is built, so exits added later are not considered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS{
public class Find_Exit : State_Abstract
    {
        private GameObject Exit;
        private NavMeshPath path;
        private GameObject[] list_ex = GameObject.FindGameObjectsWithTag("exit");

        public Find_Exit(NavMeshAgent n, GameObject g)
        {
            myNavMeshAgent = n;
            obj = g;
            Exit = FindClosestexit();
            path = new NavMeshPath();
        }

        public Find_Exit(GameObject E, NavMeshAgent n, GameObject g)
        {
            myNavMeshAgent = n;
            obj = g;
            Exit = E;
            path = new NavMeshPath();
        }

        public IEnumerator get_coroutine()
        {
            return Find_Exit_coroutine();
        }

        private IEnumerator Find_Exit_coroutine()
        {
            isRunning = true;
            Exit = FindClosestexit();
            if (Exit == null)
            {
                // No exit in sight: the agent keeps its course.
                isRunning = false;
                yield break;
            }
            // When both x and z of the exit exceed 3, the destination is the exit position scaled
            // by a third; an exit at (9, 0, 12) sends the agent to (3, 0, 4).
            if ((Exit.transform.position.x > 3) && (Exit.transform.position.z > 3))
            {
                move_player(Exit.transform.position / 3);
            }
            else
            {
                move_player(Exit.transform.position);
            }

            Debug.DrawLine(obj.transform.position, Exit.transform.position, Color.blue);
            isRunning = false;
            yield return 1;
        }

        public GameObject FindClosestexit()
        {
            float dist = Mathf.Infinity;
            GameObject closest = null;
            Vector3 position = obj.transform.position;
            foreach (GameObject n in list_ex)
            {
                // The ray reaches exactly to the exit's position, so an exit hidden behind any
                // other collider is out of sight.
                bool inSight = Object_Detection_tag(obj.transform, n.transform.position - position, "exit");
                Vector3 diff = n.transform.position - position;
                // Squared distances rank the exits the same as true distances, without a square
                // root.
                float curDistance = diff.sqrMagnitude;
                if (curDistance < dist & inSight)
                {
                    closest = n;
                    dist = curDistance;
                }
            }

            return closest;
        }

        public override IEnumerator _coroutine()
        {
            return Find_Exit_coroutine();
        }
    }
}
