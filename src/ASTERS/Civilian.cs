/*
 * Drives one civilian: a coroutine checks the situation again on each tick and swaps the
 * civilian's current action when the scenario changes. Before the alarm the civilian pursues
 * everyday objectives. After it, following signposted nodes takes priority, then fleeing if the
 * shooter is in sight, and otherwise heading to an exit. Reaching an exit trigger removes the
 * civilian, and Update only feeds the animator and draws the route.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Random = System.Random;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.AI;
using ASTERS_Unity;

namespace ASTERS
{
    public class Civilian : IAgent_abstract
    {
        /// <summary>
        /// A State's id is one of these values, cast to int, and is compared through int casts.
        /// </summary>
        public enum States
        {
            DANGER,
            SEEK_EXIT,
            RANDOM,
            WAIT,
            TEST,
            OBJECTIVE,
            SIGNS,
            Node
        }

        private State_Controller controller;
        NavMeshAgent agent;
        Animator ani;
        private ASTERS_Unity.path_controller current_path;
        Action_State_Interface test;
        /// <summary>
        /// Once set, testState keeps choosing Flee_Danger even when check_state later returns
        /// another state.
        /// </summary>
        private bool seenShooter;
        // Start is called before the first frame update
        void Start()
        {
            agent = GetComponent<NavMeshAgent>();
            ani = GetComponentInChildren<Animator>();
            controller = new State_Controller();
            Manager.Instance.data.increase_civ_count();
            current_path = new ASTERS_Unity.path_controller();
            // Starting as OBJECTIVE, the first check finds a matching state.
            current_state = new State(Move_To_Objective.create_Move_To_Objective(agent, this.gameObject),(int)States.OBJECTIVE);
            isRunning = false;
           StartCoroutine(Select_State_coroutine());
        }

        // Update is called once per frame
            void Update()
        {

            ani.SetFloat("speed", Vector3.Magnitude(agent.velocity));
           current_path.DebugDrawColoredRectangle(this.gameObject.transform.position, 1, Color.yellow);
           current_path.Drawlist(this.gameObject);

        }

        /// <summary>
        /// Runs only while the manager runs, skips the first half second of game time, and raises
        /// the alarm flag once game time passes 10 seconds.
        /// </summary>
        private IEnumerator Select_State_coroutine() {
            while (Manager.Instance.Running) {

            if (Time.time > 0.5)
            {
                if(Time.time > 10){
                    Manager.Instance.TriggerAvent = true;
                }
                testState();
            }
            yield return new WaitForSeconds(0);
            }
        }

         public void runCurrentState() {
            if(!current_state.get_action().isRunning) {
                StartCoroutine(current_state.getCoroutine());
            }
        }

        public void testState(){
            Debug.Log("Runnign civ test state");
            // Once the shooter has been seen, Flee_Danger stays the chosen state.
            States temp = seenShooter ? States.DANGER : check_state();
                // If the state is the same, its action is kept, and once it has finished its
                // coroutine is run again rather than rebuilt.
                if((int)temp == current_state.Id)
                {
                    if(!current_state.get_action().isRunning) Start_c(current_state.get_action().get_coroutine());
                }else if (temp == States.DANGER ||  seenShooter )
                {
                    seenShooter = true;
                    try{
                    Destroy(current_state._currentScript);
                    }catch(Exception e){}
                    
                    current_state.set_state(Flee_Danger.Create_Flee_Danger(agent, this.gameObject, current_path),(int)States.DANGER);
                    StartCoroutine(current_state.getCoroutine());
                }else if (temp == States.OBJECTIVE){
                try{
                    Destroy(current_state._currentScript);
                    }catch(Exception e){}
                    
                    current_state.set_state(Move_To_Objective.create_Move_To_Objective(agent, this.gameObject), (int)States.OBJECTIVE);
                    Start_c(current_state.getCoroutine());
                }else if(temp == States.SIGNS){
                   try{
                    Destroy(current_state._currentScript);
                    }catch(Exception e){}
                    
                    current_state.set_state(Follow_Nodes.create_follow_nodes(agent,this.gameObject), (int)States.SIGNS); 
                    Start_c(current_state.getCoroutine());
                }
                else if (temp == States.SEEK_EXIT){
                  try{
                    Destroy(current_state._currentScript);
                    }catch(Exception e){}
                    
                    current_state.set_state(Move_to_exit.create_move_to_exit(agent, this.gameObject), (int)States.SEEK_EXIT);
                    Start_c(current_state.getCoroutine());
                }
                }

     

        public void selectTest() {
            
        }
        /// <summary>
        /// Priority: before the alarm the result is always OBJECTIVE; after it, SIGNS whenever the
        /// signs flag is on, even with the shooter visible; then DANGER; otherwise SEEK_EXIT.
        /// </summary>
        public States check_state() {

            if(!Manager.Instance.TriggerAvent){
                return States.OBJECTIVE;
            }
            if (Manager.Instance.ActivateSignsStript) {
                return States.SIGNS;
            }
            if(check_if_gunman_is_visible() != -1)
            {
                return States.DANGER;
            }
            return States.SEEK_EXIT;
        }

        /// <summary>
        /// Another selector that works on the State passed in: danger builds Flee_Danger_State as
        /// DANGER, and any other case that does not match seeks the closest of the manager's exits
        /// as SEEK_EXIT.
        /// </summary>
        public void Select_state(State current_state) {
         States temp = check_state();
            if(current_state.Id == (int)temp && !current_state.get_action().isRunning)
            {
                Start_c(current_state.get_action().get_coroutine());
            }else if( temp == States.DANGER ) {
                current_state.set_state(new Flee_Danger_State(agent, this.gameObject, current_path),(int)States.DANGER);
            }else {
                current_state.set_state(new Seek_Target_Object_Position(agent,
            this.gameObject, find_closest_exit(Manager.Instance.list_of_exits), current_path),(int)States.SEEK_EXIT);
            }
            
        }

       /// <summary>
       /// Casts a ray from this civilian toward the shooter with unlimited range. The shooter
       /// counts as seen only if it is the first collider hit, matched by name, and the result is
       /// then the distance, or -1 otherwise.
       /// </summary>
       private float check_if_gunman_is_visible() {
            Vector3 shoter = Manager.Instance.shooter.position;
            Vector3 self = this.transform.position;

                    if (Physics.Raycast(transform.position, (shoter - self), out RaycastHit hit, Mathf.Infinity) &&
                       hit.collider.gameObject.name == "shooter")
                    {
                        return Vector3.Distance(shoter, self);
                    }
            return -1; 
            }

        
            /// <summary>
            /// Entering a trigger tagged exit counts as evacuated and destroys the civilian.
            /// </summary>
            private void OnTriggerEnter(Collider other)
            {   
                if(other.gameObject.CompareTag("exit")){
                    Destroy(this.gameObject);
                }
            }

         private int check_for_group() {
            return 1;
        }
        
        private int get_distence_to_exit() {
            return 1;
        }
    
        public int can_move() { return 1;}

        public override int Check_state(){ return 1; }

    }
}
