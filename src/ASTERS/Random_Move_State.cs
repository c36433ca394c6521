/*
 * Defines a state whose coroutine sets its running flag, draws a random offset of up to 2 units on
 * x and z, clears the flag and waits 3 seconds. It also offers a raycast helper that measures how
 * far ahead an object lies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS{
    public class Random_Move_State : State_Abstract {

        public Random_Move_State(NavMeshAgent n, GameObject g) {
            myNavMeshAgent = n;
            obj = g;
        }

        public Random_Move_State(NavMeshAgent n, GameObject g, GameObject I) {
            myNavMeshAgent = n;
            obj = g;
        }

        private IEnumerator Move_Random_coroutine() {

            isRunning = true;
            float dis = 2;

            Vector3 newPos = new Vector3(
                Random.Range(-dis, dis), 0, Random.Range(-dis, dis));

            isRunning = false;


            yield return new WaitForSeconds(3);
        }

        private bool is_moving(Vector3 prev, Vector3 newp) {
            if (prev != newp) {
                return true;
            }

            return false;
        }

        public float Check_for_object_infront(Transform origin, Vector3 destination, int distance) {
            Vector3 origin_pos = origin.position;
            RaycastHit hit;



            // A distance of 0 or -1 falls back to a 5-unit ray.
            if (distance == -1 || distance == 0) {
                distance = 5;
            }


            if (Physics.Raycast(obj.transform.position, destination, out hit, distance)) {
                Debug.DrawRay(obj.transform.position, destination, Color.red);
                // The distance is measured from origin to the hit object's transform position, not
                // to the hit point. A miss also returns 0.
                return Vector3.Distance(hit.transform.position, origin_pos);
            }
            else {
                Debug.DrawRay(obj.transform.position, destination, Color.green);
                return 0;
            }
        }

        void turn_around() {

        }

        public override IEnumerator _coroutine() {
            return Move_Random_coroutine();
        }
    }
}
