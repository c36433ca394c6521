using UnityEngine;
using System.Collections;
using ASTERS_Unity;
using UnityEngine.AI;
using System;

namespace ASTERS
{
    public class Flee_Danger : State_Abstract
    {
        path_controller pathc = new path_controller();
        NavMeshPath path;
        private bool started;
        Vector3 position;
        private bool created_path;

        public static Flee_Danger Create_Flee_Danger(NavMeshAgent n, GameObject g, path_controller path)
        {
            Flee_Danger f = g.AddComponent<Flee_Danger>();
            f.myNavMeshAgent = n;
            f.obj = g;
            f.path = new NavMeshPath();
            path.reset();
            f.pathc = path;
            return (f);
        }

        public static Flee_Danger Create_Flee_Danger(NavMeshAgent n, GameObject g, GameObject targetNode)
        {
            Flee_Danger f = g.AddComponent<Flee_Danger>();
            f.myNavMeshAgent = n;
            f.obj = g;
            f.path = new NavMeshPath();
            f.pathc = new path_controller();
            f.position = targetNode.transform.position;
            return f;
        }

        public static Flee_Danger Create_Flee_Danger(NavMeshAgent n, GameObject g, Vector3 targetP)
        {
            Flee_Danger f = g.AddComponent<Flee_Danger>();
            f.myNavMeshAgent = n;
            f.obj = g;
            f.path = new NavMeshPath();
            f.pathc = new path_controller();
            f.position = targetP;
            return f;
        }

        private void FixedUpdate()
        {
            try
            {
                pathc.Drawlist(obj, Color.red);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// causes the agent to flee the shooter 
        /// </summary>
        /// <returns></returns>
        public override IEnumerator _coroutine()
        {
            isRunning = true;
            move_away_from_shooter();
            isRunning = false;
            yield return new WaitForSecondsRealtime(0);
        }

        /// <summary>
        /// if created_path is false the agent will create a path
        /// if the shooter is closer to the next node than to the agent a new path is created
        /// the agent will go to the next node on its created path
        /// </summary>
        private void move_away_from_shooter()
        {
            if (!created_path)
            {
                
                create_path();
                created_path = true;
            }

            // if the next node is closer to the shooter than the agent
            if (pathc.get_head() != null && pathc.get_head().next != null && Vector3.Distance(obj.transform.position, Manager.Instance.shooter.position) > Vector3.Distance(pathc.list.head.next.point, Manager.Instance.shooter.position))
            {
                create_path();
                created_path = true;
                pathc.move_next_node(obj, myNavMeshAgent);
                return;
            }
            pathc.move_next_node(obj, myNavMeshAgent);
        }

        /// <summary>
        /// finds all of the exits and calculates the path to all of them
        /// picks the first exit whose next node is farther away from the shooter than the agent
        /// imports that path and ends the calculation
        /// </summary>
        private void create_path()
        {
            foreach (GameObject e in Manager.Instance.list_of_exits)
            {
                NavMesh.CalculatePath(
                        obj.transform.position,
                        e.transform.position,
                        -1,
                        path);
                pathc.import_path(path, pathc);

                if (pathc.list.head != null && pathc.list.head.next != null && Vector3.Distance(obj.transform.position, Manager.Instance.shooter.position) < Vector3.Distance(pathc.list.head.next.point, Manager.Instance.shooter.position))
                {
                    break;
                }
                else
                {
                    pathc.list.head = null;
                    pathc.list.tail = null;
                }
            }
        }
    }
}
