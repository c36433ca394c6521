/*
 * Shooter agent that publishes its node and transform for the other agents and runs its state
 * coroutine once the shared trigger fires. Start registers it, then Select_State_coroutine polls
 * every 0.2 s of scaled game time while the manager is running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.AI;
using System.Collections;
using ASTERS_Unity;

namespace ASTERS
{
    public class Shooter : IAgent_abstract
    {
        NavMeshAgent agent;
        Animator ani;
        public Transform spawn;
        public int TriggerAfterTimeHasPassed;

        path_controller current_path;

        void Start()
        {
            current_path = new path_controller();

            agent = GetComponent<NavMeshAgent>();
            ani = GetComponent<Animator>();

            // The id is taken before the count is raised, so the first shooter gets 100 and the
            // second 101.
            Agent_Id = 100 + Manager.Instance.data.Shooter_count;
            Manager.Instance.data.increase_shooter_count();
            dataAgent = Manager.Instance.data.addNewAgent(Agent_Id, gameObject);

            TriggerAfterTimeHasPassed = 20;
            current_state = new State(Shooter_state.create_Shooter_state(agent, gameObject));
            isRunning = false;

            StartCoroutine(Select_State_coroutine());
        }

        private void OnTriggerStay(Collider collision)
        {

            // Only node triggers carry a node id in their names.
            if (collision.tag != "node") return;
            int id = 0;
            if (!char.IsNumber(collision.name[5]))
            {
                id = collision.name[4] - '0';
            }
            else
            {
                id = (collision.name[4] - '0') * 10 + (collision.name[5] - '0');
            }
            // Player and Follow_Nodes read this shared id, so the last shooter to touch a node
            // sets it for everyone.
            Manager.Instance.data.shooter_node_id = id;

            dataAgent.updateCurrentNode(id.ToString());
            if (dataAgent.dataContainer.startNode == "node")
            {
                dataAgent.updateStartNode(id.ToString());
            }
        }

        private void FixedUpdate()
        {
            Manager.Instance.data.Shooter_T = this.gameObject.transform;
        }

        IEnumerator Select_State_coroutine()
        {
            while (Manager.Instance.Running)
            {
                // After 20 s of game time TriggerAvent is set on the manager; nothing here sets it
                // back.
                if (Time.time > TriggerAfterTimeHasPassed)
                {
                    Manager.Instance.TriggerAvent = true;
                }
                Select_state();
                yield return new WaitForSeconds(.2f);
            }
            Debug.Log("leaving shooter Select_State_coroutine");
        }

        public override int Check_state()
        {
            return (int)Agent_type.Shoot;
        }

        public void Select_state()
        {
            if (!Manager.Instance.TriggerAvent)
            {
                StartCoroutine(wait_coroutine());
            }
            else
            {
                // A new run starts only when the current action reports that it is not running.
                if (!current_state.get_action().isRunning)
                {
                    StartCoroutine(current_state.getCoroutine());
                }
            }
        }

        Transform set_random_spawn()
        {
            GameObject[] exit = Manager.Instance.list_of_exits;
            // The int overload of Random.Range excludes its upper bound, so the index stays inside
            // the exit array.
            int rnd = UnityEngine.Random.Range(0, exit.Length);
            return exit[rnd].transform;
        }
    }
}
