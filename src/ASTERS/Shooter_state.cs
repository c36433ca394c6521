/*
 * Drives the shooter agent through the objectives in Manager.Instance.ListOfObjectives. Each run
 * gathers civ-tagged agents within 5 units and sorts them by distance to Manager.Instance.shooter.
 * It destroys at most one of them, when a ray toward it hits a collider, and keeps moving to the
 * current objective. Once the shooter is within 8 units of the objective, or while the Manager is
 * not running, it picks the next one instead.
 */
using ASTERS_Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS {
    public class Shooter_state : State_Abstract {
        private GameObject target_obj;
        private bool started = false;
        private NavMeshPath path;
        private ArrayList visited_Objects = new ArrayList();
        /// <summary>
        /// Objectives closer than this are passed over by find_target.
        /// </summary>
        private int distenceBeforeCheck = 5;
        

        public static Shooter_state create_Shooter_state(NavMeshAgent n, GameObject g, NavMeshPath p) {
            Shooter_state temp = g.AddComponent<Shooter_state>();
            temp.myNavMeshAgent = n;
            temp.obj = g;
            temp.path = p;
            temp.isRunning = false;

            temp.target_obj = null;

            return temp;
        }

        public static Shooter_state create_Shooter_state(NavMeshAgent n, GameObject g) {
            Shooter_state temp = g.AddComponent<Shooter_state>();
            temp.myNavMeshAgent = n;
            temp.obj = g;
            temp.path = new NavMeshPath();
            temp.isRunning = false;

            temp.target_obj = null;

            return temp;
        }

        public static Shooter_state create_Shooter_state(NavMeshAgent n, GameObject g, GameObject Target) {
            Shooter_state temp = g.AddComponent<Shooter_state>();
            temp.myNavMeshAgent = n;
            temp.obj = g;
            temp.path = new NavMeshPath();
            temp.target_obj = Target;
            temp.isRunning = false;

            return temp;
        }

        public override IEnumerator _coroutine() {
            isRunning = true;
            // The civilian list is refreshed on every run, so agents destroyed earlier drop out.
            Manager.Instance.agent_list = GameObject.FindGameObjectsWithTag("civ");
            ArrayList inRangeList = new ArrayList();
            foreach (GameObject g in Manager.Instance.agent_list) {
                if (Vector3.Distance(obj.transform.position, g.transform.position) < 5) {
                    inRangeList.Add(g);
                }
            }
            GameObject[] agent_list_by_distence = new GameObject[inRangeList.Count];
            inRangeList.CopyTo(agent_list_by_distence);
            orderGameObjects(agent_list_by_distence);

            if (target_obj == null) {
                target_obj = find_target();
            }

            if (Manager.Instance.Running && Vector3.Distance(obj.transform.position, target_obj.transform.position) > 8) {
                if (inRangeList.Count > 0) {
                    foreach (GameObject g in agent_list_by_distence) {
                        // The ray is as long as the gap to the civilian, so any collider along it
                        // counts as a hit, the civilian's own included. The loop stops after the
                        // first destroy.
                        if (Object_Detection(obj.transform, g.transform.position - obj.transform.position)) {
                            Debug.Log("Destroy");
                            Destroy(g);
                            break;
                        }
                    }
                    move_player(target_obj.transform.position);

                }
                else {
                    move_player(target_obj.transform.position);

                }
            }
            else {
                Debug.Log("target_obj is in range now");
                target_obj = find_target();
            }
            isRunning = false;
            yield return new WaitForSecondsRealtime(1);
        }

        private GameObject find_target() {


            foreach (GameObject n in Manager.Instance.ListOfObjectives) {
                
                
                // Objectives are taken in list order: the first one more than distenceBeforeCheck
                // away and not yet in visited_Objects is recorded and returned. For example, with
                // A visited and B 10 units off, B is chosen.
                if (Vector3.Distance(obj.transform.position, n.transform.position) > distenceBeforeCheck) {
                    bool stillFoundnew = true;
                    foreach (GameObject a in visited_Objects) {
                        if (a == n) {
                            stillFoundnew = false;
                        }
                    }
                    if (stillFoundnew) {
                        visited_Objects.Add(n);
                        return n;
                    }
                }
            }
            Debug.Log("all objectives have been visited start over");
            // When every objective is visited or too near, the visited list is cleared and the
            // first objective is returned without being recorded.
            visited_Objects = new ArrayList();
            return Manager.Instance.ListOfObjectives[0];
        }

        private void orderGameObjects(GameObject[] list) {
            if (list.Length == 0) {
                return;
            }
            // Sorts in place by exchange, ascending by distance to the shooter's position, leaving
            // pairs with a null entry as they are. Distances [4, 1, 3] become [1, 4, 3] after i =
            // 0 and [1, 3, 4] after i = 1.
            for (int i = 0; i < list.Length; i++) {
                for (int j = i + 1; j < list.Length; j++) {
                    if (list[i] != null && list[j] != null) {
                        if ((list[i] == null && list[j] != null)
                        || (Vector3.Distance(Manager.Instance.shooter.position, list[j].transform.position) < Vector3.Distance(Manager.Instance.shooter.position, list[i].transform.position))) {
                            GameObject temp = list[i];
                            list[i] = list[j];
                            list[j] = temp;
                        }
                    }
                }
            }
        }
    }
}
