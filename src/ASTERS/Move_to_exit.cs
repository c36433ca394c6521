using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS
{
    public class Move_to_exit : State_Abstract
    {
        GameObject exit;
        NavMeshPath path;

        /// <summary>
        /// adds the class to the game object, sets the necesary fields
        /// </summary>
        /// <param name="n">navmeshagent for the player</param>
        /// <param name="g">game object the agent will be attached to</param>
        /// <param name="exit">target exit</param>
        /// <returns></returns>
        public static Move_to_exit create_move_to_exit(NavMeshAgent n, GameObject g, GameObject exit)
        {
            Move_to_exit d = g.AddComponent<Move_to_exit>();
            d.exit = exit;
            d.myNavMeshAgent = n;
            d.obj = g;
            d.path = new NavMeshPath();
            return (d);
        }

        /// <summary>
        /// adds the class to the game object, sets the necesary fields
        /// </summary>
        /// <param name="n">navmeshagent for the player</param>
        /// <param name="g">game object the agent will be attached to</param>
        /// <returns></returns>
        public static Move_to_exit create_move_to_exit(NavMeshAgent n, GameObject g)
        {
            Move_to_exit d = g.AddComponent<Move_to_exit>();
            d.myNavMeshAgent = n;
            d.obj = g;
            d.path = new NavMeshPath();

            if (Manager.Instance.findFarthestExit)
            {
                d.exit = Find_Farthest_Exit(Manager.Instance.list_of_exits, d.obj);
            }
            else
            {
                d.exit = find_closest_exit(Manager.Instance.list_of_exits, d.obj);
            }
            return (d);
        }

        /// <summary>
        /// sets the target position to the location of the exit
        /// </summary>
        /// <returns></returns>
        public override IEnumerator _coroutine()
        {
            isRunning = true;
            createPath();
            move_player(exit.transform.position);
            isRunning = false;
            yield return new WaitForSecondsRealtime(0);
        }

        /// <summary>
        /// call the debug path function Update()
        /// </summary>
        private void Update()
        {
            DebugPath();

        }

        /// <summary>
        /// checks if the game object is inside the confides of its own box collider
        /// if it is return true
        /// else return false
        /// </summary>
        /// <returns></returns>
        public bool inArea()
        {
            if (this.GetComponent<Collider>().bounds.Contains(obj.transform.position)) return true;
            else return false;
        }

        /// <summary>
        /// calculates the navmesh path from the agent to the exit
        /// </summary>
        public void createPath()
        {
            NavMesh.CalculatePath(
                            obj.transform.position,
                            exit.transform.position,
                            -1,
                            path);
        }

        /// <summary>
        /// draws the path that is being taken using the corners array
        /// </summary>
        public void DebugPath()
        {
            try
            {
                for (int j = 0; j < path.corners.Length - 1; j++)
                {
                    Debug.DrawLine(path.corners[j], path.corners[j + 1], Color.red);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// finds the exit further away from the agent
        /// </summary>
        /// <param name="list_ex"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static GameObject Find_Farthest_Exit(GameObject[] list_ex, GameObject obj)
        {
            GameObject target = null;
            float farthest = 0f;
            Vector3 currentPos = obj.transform.position;
            foreach (GameObject exit in list_ex)
            {
                float len = (exit.transform.position - currentPos).sqrMagnitude;

                if (len > farthest)
                {
                    target = exit;
                    farthest = len;
                }
            }
            return target;
        }

        /// <summary>
        /// finds the exit closer to the agent
        /// </summary>
        /// <param name="list_ex"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static GameObject find_closest_exit(GameObject[] list_ex, GameObject obj)
        {
            GameObject target = null;
            float closest = Mathf.Infinity;
            Vector3 currentPos = obj.transform.position;
            foreach (GameObject exit in list_ex)
            {
                float len = (exit.transform.position - currentPos).sqrMagnitude;
                if (len < closest)
                {
                    target = exit;
                    closest = len;
                }
            }
            return target;
        }
    }
}
