/*
 * Base component for agents: it holds the current State and shared fields, and provides helpers to
 * start or stop coroutines on this agent, check line of sight by tag and find the nearest exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ASTERS {
    public  abstract class IAgent_abstract : MonoBehaviour, IAgent
    {
        public bool isRunning;
        public State current_state;
        public DataAgent dataAgent;
        public int Agent_Id;
        public abstract int Check_state();
        public void Stop_c(IEnumerator current_coroutine)
    {
        StopCoroutine(current_coroutine);
    }
    public void Start_c(IEnumerator current_coroutine)
    {
        StartCoroutine(current_coroutine);
    }
        /// <summary>
        /// Stops every coroutine this component started, including ones started through Start_c.
        /// </summary>
        public void Exit()
        {

            StopAllCoroutines();
        }

        public bool Object_Detection_tag(Transform origin, Vector3 target, string s)
        {
            Vector3 self = origin.position;
            RaycastHit hit;

            // The ray goes from origin toward target and stops there, and only the first
            // hit's tag is tested.
            if (Physics.Raycast(self, target - self, out hit, Vector3.Distance(self, target)))
            {
                if (hit.collider.tag == s)
                {
                    return true;
                }
            }
            return false;
        }
        public GameObject find_closest_exit(GameObject[] list_ex)
        {
            GameObject tMin = null;
            float minDist = Mathf.Infinity;
            Vector3 currentPos = transform.position;
            foreach (GameObject exit in list_ex)
            {
                Vector3 diff = exit.transform.position - currentPos;
                // Squared distance keeps the same ordering without a square root, and an empty
                // array returns null.
                float curDist = diff.sqrMagnitude;
                if (curDist < minDist)
                {
                    tMin = exit;
                    minDist = curDist;
                }
            }
            
            return tMin;


        }
        public IEnumerator wait_coroutine(){
            yield return new WaitForSeconds(1);
        }
        
    }

}
