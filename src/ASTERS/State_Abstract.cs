/*
 * Base class for the agent states. It holds the NavMeshAgent and GameObject a state moves and a
 * running flag that each coroutine sets and clears. It also wraps MonoBehaviour's coroutine calls
 * and supplies raycast helpers the states use to test what lies ahead. Subclasses supply
 * _coroutine, and get_coroutine forwards to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace ASTERS {
    public abstract class State_Abstract : MonoBehaviour, State_Interface {
        public NavMeshAgent myNavMeshAgent;
        public GameObject obj;
        public int Id { get; }
        public bool isRunning { get; set; }

        public void move_player(Vector3 destination) {
            myNavMeshAgent.SetDestination(destination);
        }

        public void stop_c(IEnumerator current_coroutine) {
            // StopCoroutine needs the same IEnumerator instance that was passed to Start_c.
            StopCoroutine(current_coroutine);
        }

        public void Start_c(IEnumerator current_coroutine) {
            StartCoroutine(current_coroutine);
        }

        public void Exit() {
            StopAllCoroutines();
        }

        public abstract IEnumerator _coroutine();

        public IEnumerator get_coroutine() {
            return _coroutine();
        }

        public bool Object_Detection(Transform origin, Vector3 raycastDir) {
            RaycastHit hit;
            // The ray length is the direction's magnitude, so passing target minus origin reaches
            // exactly to the target. The drawn ray starts at obj, which matches the cast only when
            // origin is obj's transform.
            if (Physics.Raycast(origin.position, raycastDir, out hit, raycastDir.magnitude)) {
                Debug.DrawRay(obj.transform.position, raycastDir, Color.red);
                return true;
            }
            else {
                Debug.DrawRay(obj.transform.position, raycastDir, Color.green);
                return false;
            }
        }

        public bool Object_Detection(Transform origin, Vector3 raycastDir, int distence) {
            RaycastHit hit;
            // Here the reach comes from distence; the direction's length only sets the drawn ray.
            if (Physics.Raycast(origin.position, raycastDir, out hit, distence)) {
                Debug.DrawRay(obj.transform.position, raycastDir, Color.red);
                return true;
            }
            else {
                Debug.DrawRay(obj.transform.position, raycastDir, Color.green);
                return false;
            }
        }

        public bool Object_Detection_tag(Transform origin, Vector3 raycastDir, string s) {
            RaycastHit hit;
            if (Physics.Raycast(origin.position, raycastDir, out hit, raycastDir.magnitude)) {
                // Green means the first collider hit carries tag s; a miss or any other tag is
                // drawn red.
                if (hit.collider.tag == s) {
                    Debug.DrawRay(obj.transform.position, raycastDir, Color.green);
                    return true;
                }
                else {
                    Debug.DrawRay(obj.transform.position, raycastDir, Color.red);
                    return false;
                }
            }
            else {
                Debug.DrawRay(obj.transform.position, raycastDir, Color.red);
                return false;
            }
        }

        public static Vector3 RandomPointInBounds(Bounds bounds, GameObject obj) {
            // x and z are drawn uniformly between the bounds' min and max, while y is fixed.
            return new Vector3(
                UnityEngine.Random.Range(bounds.min.x, bounds.max.x), -2.267604f
                , UnityEngine.Random.Range(bounds.min.z, bounds.max.z));
        }
    }
}
