/*
 * Wraps an EgressDataStore, which reads the evacuation CSV when it is built, and forwards node
 * lookups to it by node id or by an (a, b) pair. The store is static, so building any controller
 * rebuilds it, and every instance then reads the new one.
 */
using UnityEngine;

namespace ASTERS_Unity {
    public class EgressController : EgressAbstract {

        private static EgressDataStore egressData;
        public EgressController()
        {
            egressData = new EgressDataStore();        
        }
        public GameObject getNode(int a, int b){
        return egressData.getNode(a, b);
        }
        public GameObject getNode(int NodeId){
        return egressData.getNode(NodeId);
        }
        public int getNodeId(int a, int b){
            return egressData.getNodeId(a, b);
        }
        public bool isCreated(){
            return egressData.created;
        }
        public int cp(int a, int b){
        return cantorPairing(a, b);
        }
        /// <summary>
        /// Logs each lookup stage for (a, b) on its own, so the first log line that fails shows
        /// which table lacks the key.
        /// </summary>
        public void testNode(int a, int b){
            Debug.Log("testNodes : " + egressData.testNodesDict(a, b));
            Debug.Log("testpathDict : "+ egressData.testpathDict(a, b));
            Debug.Log("lookUp : " + egressData.testlookUp(a, b));
            Debug.Log("cp  : " + cp(a, b));
            Debug.Log("getNode : " + getNode(a, b).name);
        }
    }
}
