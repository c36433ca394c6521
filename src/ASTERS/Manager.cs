/*
 * The scene's singleton: the data store, the exits, the escape-plan table, the settings and the
 * running flag that the agents read. One Manager is kept as a static instance, and any later
 * duplicate destroys its own GameObject, as Logger does.
 */
using UnityEngine;
using ASTERS_Unity;

namespace ASTERS
{
    public class Manager : MonoBehaviour
    {
        private static Manager _instance;

        public static Manager Instance { get { return _instance; } }

        public Transform shooter;
        public GameObject[] ListOfObjectives;
        public NodeSystem nodeSystem;
        public bool ActivateSignsStript;
        public bool findFarthestExit;
        public int RandomSeed;

        public DataStore data;
        public GameObject[] list_of_exits;
        public EgressController _egressController;
        public bool Running;
        public bool TriggerAvent;
        public GameObject[] agent_list;

        void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(this.gameObject);
                return;
            }
            _instance = this;
            data = new DataStore();
            list_of_exits = GameObject.FindGameObjectsWithTag("exit");
            _egressController = new EgressController();
            Running = true;
        }
    }
}
