/*
 * Moves an agent along a NavMesh path to a target while logging and drawing the path. The first
 * run of the coroutine resolves the target, computes the path, loads its corners into path_c and
 * takes the first step. Each later run advances one node and prints the path and the node list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using ASTERS_Unity;

namespace ASTERS{
    public class Test_moveing : State_Abstract {
        path_controller path_c = new path_controller();
        bool started = false;
        NavMeshPath path;
        private GameObject target_obj;

        /// <summary>
        /// The given path is kept, but on_start_up overwrites it when it computes the route.
        /// </summary>
        public Test_moveing(NavMeshAgent n, GameObject g, NavMeshPath p) {
            myNavMeshAgent = n;
            obj = g;
            path = p;
            started = false;
        }

        public Test_moveing(NavMeshAgent n, GameObject g) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            started = false;
        }

        public Test_moveing(NavMeshAgent n, GameObject g, GameObject tar) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            started = false;
            target_obj = tar;
        }


        public IEnumerator get_coroutine() {
            return test_cc();
        }

        private IEnumerator test_cc() {
            isRunning = true;
            Logger.Instance.Log("running", Logger.Debug_level.HIGH);


            if (!started) {
                started = true;
                on_start_up();
            }
            else {
                move_next_node();
                Logger.Instance.Log("path", Logger.Debug_level.HIGH);
                print_path(path);
                Logger.Instance.Log("path list", Logger.Debug_level.HIGH);
                path_c.printlist();
                path_c.Drawlist(obj);



                Logger.Instance.Log("already running state", Logger.Debug_level.HIGH);

            }
            isRunning = false;
            yield return 1;
        }

        void on_start_up() {
            // The scene is searched here, on the first run, as Unity refuses it while the object is built.
            if (target_obj == null) target_obj = GameObject.FindGameObjectWithTag("test_target");
            // CalculatePath writes its corners into path, and import_path then appends them to
            // path_c as nodes in order.
            NavMesh.CalculatePath(obj.transform.position, target_obj.transform.position, -1, path);
            import_path(path, path_c);
            path_c.check_two_points_ahead();

            path_c.printlist();

            path_c.Drawlist(obj);
            move_next_node();
        }

        public void move_next_node() {
            // Expects path_c.list to have a head, which on_start_up provides by importing the path
            // before its first call. With fewer than two nodes, no step is taken.
            if (path_c.list.head.next != null) {
                Vector3 next_vec = path_c.get_next_node().point;

                myNavMeshAgent.SetDestination(next_vec);
                // A node within 2 units counts as reached and is removed from the head before the
                // nodes ahead are rechecked.
                if (Vector3.Distance(obj.transform.position, next_vec) < 2 || obj.transform.position == next_vec) {
                    path_c.list.remove(path_c.list.head);
                    path_c.check_two_points_ahead();
                }

                Logger.Instance.Log("the head" + path_c.list.head.point, Logger.Debug_level.HIGH);
                Logger.Instance.Log("next" + next_vec, Logger.Debug_level.HIGH);
            }
        }

        public void set_target_object(GameObject newTarget) {
            // Only the field changes. The path is computed once, on the first run, so a target set
            // afterwards is not followed.
            target_obj = newTarget;
        }

        public void import_path(NavMeshPath path, path_controller controller) {
            foreach (Vector3 v in path.corners) {
                controller.add_node(new Node(v));
            }
        }


        public void print_path(NavMeshPath path) {
            string s = "";
            // Draws and logs consecutive corner pairs; with fewer than two corners nothing is
            // drawn and an empty string is logged.
            for (int i = 0; i < path.corners.Length - 1; i++) {
                Debug.DrawLine(path.corners[i], path.corners[i + 1], Color.blue);
                s += "(" + path.corners[i].ToString() + ", " + path.corners[i + 1].ToString() + "), ";
            }

            Logger.Instance.Log(s, Logger.Debug_level.HIGH);
        }

        public override IEnumerator _coroutine() {
            return test_cc();
        }
    }
}
