using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ASTERS_Unity;
using UnityEngine.AI;
using System;

namespace ASTERS
{
    public class Follow_Nodes : State_Abstract
    {
        int prev_node_id;
        int current_node_id;

        GameObject targetNode;

        /// <summary>
        /// adds this class to a game object and sets the fields 
        /// </summary>
        /// <param name="n">the NavMeshAgent associated with the agent</param>
        /// <param name="g">Game Object</param>
        /// <param name="head">not used</param>
        /// <returns></returns>
        public static Follow_Nodes create_follow_nodes(NavMeshAgent n, GameObject g, Node head)
        {
            Follow_Nodes f = g.AddComponent<Follow_Nodes>();
            f.myNavMeshAgent = n;
            f.obj = g;
            f.targetNode = null;
            f.prev_node_id = -1;
            f.current_node_id = -1;
            return f;
        }

        /// <summary>
        /// adds this class to a game object and sets the fields 
        /// </summary>
        /// <param name="n">the NavMeshAgent associated with the agent</param>
        /// <param name="g">Game Object</param>
        /// <returns></returns>
        public static Follow_Nodes create_follow_nodes(NavMeshAgent n, GameObject g)
        {
            Follow_Nodes f = g.AddComponent<Follow_Nodes>();
            f.myNavMeshAgent = n;
            f.obj = g;
            f.targetNode = null;
            f.prev_node_id = -1;
            f.current_node_id = -1;
            return f;
        }

        /// <summary>
        /// when the agent enters the collider of a node the current_node_id is set to the node passed in
        /// </summary>
        /// <param name="collision"></param>
        private void OnTriggerEnter(Collider collision)
        {
            if (collision.tag == "node") 
            {
                prev_node_id = current_node_id;
                if (!char.IsNumber(collision.name[5]))
                {
                    current_node_id = collision.name[4] - '0';
                }
                else
                {
                    current_node_id = (collision.name[4] - '0') * 10 + (collision.name[5] - '0');
                }
            }
        }

        /// <summary>
        /// while the egress controller is created Every frame call the move to next node function 
        /// </summary>
        /// <returns></returns>
        public override IEnumerator _coroutine()
        {
            isRunning = true;
            if (Manager.Instance._egressController.isCreated())
            {
                try
                {
                    Debug.DrawLine(obj.transform.position, Manager.Instance._egressController.getNode(Manager.Instance.data.shooter_node_id, current_node_id).transform.position, Color.blue);
                }
                catch (Exception) { }
                try
                {
                    moveToNextNode(Manager.Instance.data.shooter_node_id, current_node_id);
                }
                catch (Exception) { }
                isRunning = false;
            }
            yield return new WaitForSecondsRealtime(0);

        }

        /// <summary>
        /// given nodes a and b 
        /// sets target node to the next node in the path that the egress controller found 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void moveToNextNode(int a, int b)
        {
            if (a != -1 && b != -1)
            {
                int targetNode_id = Manager.Instance._egressController.getNodeId(Manager.Instance.data.shooter_node_id, current_node_id);
                targetNode = Manager.Instance._egressController.getNode(targetNode_id);

                if (targetNode_id == current_node_id)
                {
                    if (targetNode.tag == "exit")
                    {
                        move_player(targetNode.transform.position);
                    }
                    else
                    {
                        GameObject e = findClosestExit();
                        //if the exit is within 5 units of the agent
                        if (Vector3.Distance(obj.transform.position, e.transform.position) < 5f)
                        {
                            //set the closest exit as the target
                            targetNode = e;
                            move_player(targetNode.transform.position);
                        }
                    }
                }
                else
                {
                    move_player(targetNode.transform.position);
                }
            }
        }

        /// <summary>
        /// linearly searches through the list of exits to find a closest exit to the agent
        /// </summary>
        /// <returns></returns>
        private GameObject findClosestExit()
        {
            GameObject closest = null;
            float distance = 1;
            bool first = true;
            foreach (GameObject go in Manager.Instance.list_of_exits)
            {
                float curDistance = Vector3.Distance(go.transform.position, obj.transform.position);
                if (first)
                {
                    closest = go;
                    distance = curDistance;
                    first = false;
                }
                else if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
                
            }
            return closest;
        }
    }
}
