/*
 * Moves an agent away from the shooter along a NavMesh path to an exit. The first run, without
 * moving, picks an exit whose path leads away from the shooter and loads its corners into the
 * path_controller. Later runs step through those nodes, and whenever the next node is closer to
 * the shooter than the agent is, the path is rebuilt first. The second constructor lets callers
 * share a path_controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using ASTERS_Unity;

namespace ASTERS{
    public class Flee_Danger_State : State_Abstract {

        NavMeshPath path;
        bool started = false;
        GameObject[] list_ex = GameObject.FindGameObjectsWithTag("exit");
        private path_controller pathc = new path_controller();

        public Flee_Danger_State(NavMeshAgent n, GameObject g) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();
            pathc = new path_controller();
        }

        public Flee_Danger_State(NavMeshAgent n, GameObject g, path_controller p) {
            myNavMeshAgent = n;
            obj = g;
            path = new NavMeshPath();

            pathc = p;
        }

        private IEnumerator Flee_coroutine() {
            isRunning = true;
            if (!started) {
                started = true;
                create_path();
            }
            else {
                pathc.Drawlist(obj);
                // Example: the agent is 10 units from the shooter and the next node is 6 units
                // from it. Since 10 > 6, the node leads back toward danger, so a new path is
                // chosen before moving.
                if ((pathc.get_head() != null && pathc.get_head().next != null) && Vector3.Distance(obj.transform.position, Manager.Instance.shooter.position)
                    > Vector3.Distance(pathc.list.head.next.point, Manager.Instance.shooter.position)) {
                    create_path();
                    move_next_node();
                }
                else {
                    move_next_node();
                }
            }
            isRunning = false;
            yield return 1;
        }

        public void import_path(NavMeshPath path, path_controller controller) {
            foreach (Vector3 v in path.corners) {
                controller.add_node(new Node(v));
            }
        }

        private void create_path() {
            foreach (GameObject g in list_ex) {
                NavMesh.CalculatePath(obj.transform.position, g.transform.position, -1, path);
                import_path(path, pathc);
                pathc.check_two_points_ahead();
                // An exit is kept when the agent is nearer the shooter than the path's second node
                // is. Otherwise the list is emptied and the next exit in list_ex is tried. If no
                // exit passes, the list ends empty and move_next_node takes no step.
                if (pathc.list.head != null && pathc.list.head.next != null && Vector3.Distance(obj.transform.position, Manager.Instance.shooter.position) <
                    Vector3.Distance(pathc.list.head.next.point, Manager.Instance.shooter.position)) {
                    break;
                }
                pathc.list.head = null;
                pathc.list.tail = null;
            }
        }

        public void move_next_node() {

            if (pathc.list.head != null && pathc.list.head.next != null) {
                Vector3 next_vec = pathc.get_next_node().point;
                myNavMeshAgent.SetDestination(next_vec);
                // Within 2 units the node counts as reached: it is dropped from the head and the
                // nodes ahead are rechecked.
                if (Vector3.Distance(obj.transform.position, next_vec) < 2 || obj.transform.position == next_vec) {
                    pathc.list.remove(pathc.list.head);
                    pathc.check_two_points_ahead();
                }

                Logger.Instance.Log("the head" + pathc.list.head.point, Logger.Debug_level.HIGH);
                Logger.Instance.Log("next" + next_vec, Logger.Debug_level.HIGH);
            }
        }

        public void print_path(NavMeshPath path) {
            string s = "";
            // Each consecutive pair of corners is drawn and logged, so three corners give two
            // pairs, and fewer than two corners log an empty string.
            for (int i = 0; i < path.corners.Length - 1; i++) {
                Debug.DrawLine(path.corners[i], path.corners[i + 1], Color.blue);
                s += "(" + path.corners[i].ToString() + ", " + path.corners[i + 1].ToString() + "), ";
            }
            Logger.Instance.Log(s, Logger.Debug_level.HIGH);
        }

        private void move_away_from_object(Transform p) {
            Debug.DrawLine(obj.transform.position, p.position, Color.blue);
            Vector3.Scale(p.position / 5, new Vector3(-1, 1, -1));
            Vector3 test = obj.transform.position - p.position;
            // The target lies a fifth of the gap further out along the line from p through the
            // agent, plus up to 0.25 units of random jitter on x and z. With the agent at (0, 0,
            // 0) and p at (10, 0, 0), the target is roughly (-2, 0, 0).
            test = obj.transform.position + test / 5 + new Vector3(Random.Range(-0.25f, 0.25f), 0, Random.Range(-0.25f, 0.25f));
            Debug.DrawLine(obj.transform.position, test, Color.black);
            move_player(test);
        }

        private float check_if_gunman_is_visible() {
            Vector3 shooter_position = Manager.Instance.data.Shooter_T.position;
            Vector3 agent_position = obj.transform.position;
            RaycastHit hit;
            // The distance is returned only when the first collider hit is named "Gun_Man"; -1
            // means the gunman is hidden or nothing was hit.
            if (Physics.Raycast(obj.transform.position, (shooter_position - agent_position), out hit,
                    float.PositiveInfinity) && hit.collider.gameObject.name == "Gun_Man") {
                return Vector3.Distance(shooter_position, agent_position);
            }
            else {
                Debug.DrawRay(obj.transform.position, (shooter_position - agent_position), Color.red);
                return -1;
            }
        }

        public override IEnumerator _coroutine() {
            return Flee_coroutine();
        }
    }
}
