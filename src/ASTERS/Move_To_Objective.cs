/*
 * Sends an agent to a random point inside an objective's collider bounds. Each factory adds the
 * state as a component on the agent's GameObject, fixes the objective and draws pointOfInterest
 * once. Every run of the coroutine then sets that point as the NavMesh destination.
 */
using ASTERS_Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS{
    public class Move_To_Objective : State_Abstract {
        private GameObject agentsObjective;
        private Collider collider;
        private Vector3 pointOfInterest;

        public static Move_To_Objective create_Move_To_Objective(NavMeshAgent n, GameObject g, GameObject objective) {
            Move_To_Objective temp = g.AddComponent<Move_To_Objective>();
            temp.agentsObjective = objective;
            temp.myNavMeshAgent = n;
            temp.obj = g;
            // If the objective is missing or has no Collider, the exception is caught and logged,
            // and pointOfInterest keeps its default value.
            try {
                temp.collider = temp.agentsObjective.GetComponent<Collider>();
                temp.pointOfInterest = RandomPointInBounds(temp.collider.bounds, temp.obj);
            } catch {
                Debug.Log("Error ---- in collider pointOfInterest -> Move To Objective");
            }
            return temp;
        }

        public static Move_To_Objective create_Move_To_Objective(NavMeshAgent n, GameObject g) {
            Move_To_Objective temp = g.AddComponent<Move_To_Objective>();
            // Seeding from Manager's RandomSeed and then incrementing it makes each agent's pick
            // repeatable for a given starting seed, with each new agent using the next seed.
            UnityEngine.Random.InitState(Manager.Instance.RandomSeed);
            temp.agentsObjective = Manager.Instance.ListOfObjectives[UnityEngine.Random.Range(0, Manager.Instance.ListOfObjectives.Length)];

            Manager.Instance.RandomSeed++;
            temp.myNavMeshAgent = n;
            temp.obj = g;
            try {
                temp.collider = temp.agentsObjective.GetComponent<Collider>();
                temp.pointOfInterest = RandomPointInBounds(temp.collider.bounds, temp.obj);
            } catch {
                Debug.Log("Error ---- in collider pointOfInterest -> Move To Objective");
            }
            return temp;
        }
        public override IEnumerator _coroutine() {
            isRunning = true;
            if (agentsObjective != null) {

                if (!inArea()) {
                    move_player(pointOfInterest);
                }
                else {
                    move_player(pointOfInterest);
                    isRunning = false;
                    yield return new WaitForSecondsRealtime(0);
                }
            }
            isRunning = false;
            yield return new WaitForSecondsRealtime(0);
        }

        public bool inArea() {
            // Bounds.Contains tests the axis-aligned box around the collider, not its exact shape.
            if (collider.bounds.Contains(obj.transform.position)) {
                return true;
            }
            return false;
        }
    }
}
