/*
 * Walks an agent to a target object along a NavMesh path, held as a linked list of nodes in a
 * path_controller. On the first run the path is computed, falling back to the nearest reachable
 * exit when the target has no path. This step is skipped if the controller handed in already holds
 * nodes. Every run then advances the agent one node at a time, with extra drawing and logging only
 * when the Logger's DEBUG flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using ASTERS_Unity;
namespace ASTERS{
    public class Seek_Target_Object_Position : State_Abstract {
        private GameObject target_obj;
        private bool started = false;
        NavMeshPath path;
        private path_controller path_c;

        public Seek_Target_Object_Position(NavMeshAgent n, GameObject g, NavMeshPath p) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            path_c = new path_controller();
        }

        public Seek_Target_Object_Position(NavMeshAgent n, GameObject g, GameObject target) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            path_c = new path_controller();
            target_obj = target;
        }

        public Seek_Target_Object_Position(NavMeshAgent n, GameObject g) {
            // The target is an object found by the "test_target" tag.
            target_obj = GameObject.FindGameObjectWithTag("test_target");
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            path_c = new path_controller();
        }

        public Seek_Target_Object_Position(NavMeshAgent n, GameObject g, GameObject target, path_controller p) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            target_obj = target;
            // Passing a path_controller lets this state share a path with another. If the
            // controller already has a head node, the first run skips computing a new path.
            path_c = p;
            if (target == null) {
                Logger.Instance.Log("ARE YOU KIDDING ME", Logger.Debug_level.HIGH);

            }
        }

        private IEnumerator Seek_target() {
            isRunning = true;

            Logger.Instance.Log("running", Logger.Debug_level.HIGH);


            if (!started) {
                started = true;
                if (path_c.list.head == null) {

                    Logger.Instance.Log("on_start_up method", Logger.Debug_level.HIGH);
                    on_start_up();
                }
                move_next_node();
            }
            else {
                move_next_node();
                if (Logger.Instance.DEBUG) {
                    Logger.Instance.Log(path_c.get_head(), Logger.Debug_level.HIGH);
                    Logger.Instance.Log(path_c.list, Logger.Debug_level.HIGH);
                    print_path(path);
                    path_c.Drawlist(obj);
                }
            }
            isRunning = false;
            yield return null;
        }

        private void on_start_up() {
            Logger.Instance.Log(target_obj, Logger.Debug_level.HIGH);
            NavMesh.CalculatePath(obj.transform.position, target_obj.transform.position, -1, path);
            // An empty corner array means no path was found. The replacement exit gets a fresh
            // path; if no exit is reachable, the empty path imports no nodes.
            if (path.corners.Length == 0) {
                //we need to find a new target object if the target has an invalid access path
                target_obj = find_new_exit();
                Logger.Instance.Log(target_obj, Logger.Debug_level.HIGH);
                if (target_obj != null) NavMesh.CalculatePath(obj.transform.position, target_obj.transform.position, -1, path);
            }





            import_path(path, path_c);
            path_c.check_two_points_ahead();
            if (Logger.Instance.DEBUG) {
                path_c.Drawlist(obj);
                print_path(path);
            }
        }

        GameObject find_new_exit() {
            //loop through all the exits in the scene call calculate path and find there's an easy 
            //access path
            GameObject[] list = Manager.Instance.list_of_exits;
            Logger.Instance.Log("list " + list.Length, Logger.Debug_level.HIGH);
            NavMeshPath new_path = new NavMeshPath();


            GameObject g = null;
            float dist = float.PositiveInfinity;
            Vector3 position = obj.transform.position;
            // Exits are ranked by squared straight-line distance, but only those with a non-empty
            // NavMesh path qualify. Null entries are skipped, and null is returned when no exit
            // qualifies.
            foreach (GameObject n in list) {
                if (n != null) {
                    Vector3 diff = n.transform.position - position;
                    float curDistance = diff.sqrMagnitude;
                    // new_path is overwritten for each exit, so only its corner count is read
                    // before the next call.
                    NavMesh.CalculatePath(obj.transform.position, n.transform.position, -1, new_path);
                    if (Logger.Instance.DEBUG) {
                        print_path(new_path);
                    }
                    if ((curDistance < dist) && (new_path.corners.Length > 0)) {
                        g = n;
                        dist = curDistance;
                    }
                }
            }

            Logger.Instance.Log("final return" + g, Logger.Debug_level.HIGH);
            return g;
        }


        public void move_next_node() {
            if (path_c.list.head != null && path_c.list.head.next != null) {
                Vector3 next_vec = path_c.get_next_node().point;
                myNavMeshAgent.SetDestination(next_vec);
                // Within 2 units the node is treated as reached: it is removed from the head and
                // the controller rechecks the nodes ahead.
                if (Vector3.Distance(obj.transform.position, next_vec) < 2 || obj.transform.position == next_vec) {
                    path_c.list.remove(path_c.list.head);
                    path_c.check_two_points_ahead();
                }
            }
        }

        public void set_target_object(GameObject newTarget) {
            // Only the field changes. The path is computed on the first run alone, so a new target
            // takes effect only if set before then.
            target_obj = newTarget;
        }

        public void import_path(NavMeshPath path, path_controller controller) {
            foreach (Vector3 v in path.corners) {
                controller.add_node(new Node(v));
            }
        }

        public void print_path(NavMeshPath path) {
            string s = "";
            // Logs each pair of consecutive corners: corners A, B and C yield "(A, B), (B, C), ".
            for (int i = 0; i < path.corners.Length - 1; i++) {
                Debug.DrawLine(path.corners[i], path.corners[i + 1], Color.blue);
                s += "(" + path.corners[i].ToString() + ", " + path.corners[i + 1].ToString() + "), ";
            }
            Logger.Instance.Log(s, Logger.Debug_level.HIGH);
        }

        public void print_all_paths() {
            NavMeshPath p = new NavMeshPath();
            foreach (GameObject n in Manager.Instance.list_of_exits) {
                // One NavMeshPath is reused for every exit, and each path is drawn right after it
                // is computed.
                NavMesh.CalculatePath(obj.transform.position, n.transform.position, -1, p);
                print_path(p);
            }
        }

        public override IEnumerator _coroutine() {
            return Seek_target();
        }
    }
}
