/*
 * Keyboard-driven agent that logs itself like the simulated ones. Start registers it in the
 * DataStore under id 1000, which also attaches a Buffer to it. Trigger callbacks then record the
 * node it stands in and its exit, FixedUpdate tracks time spent in the shooter's node, and Update
 * moves it from input.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ASTERS_Unity;
namespace ASTERS
{
    // CharacterController will ask to add it automatically (it won't break but it won't be needed).
    // Find more information about CharacterController class in here: https://docs.unity3d.com/ScriptReference/CharacterController.html
    [RequireComponent(typeof(CharacterController))]
    public class Player : MonoBehaviour
    {
        CharacterController controller;
        public int Agent_Id;

        DataAgent dataAgent;
        private int current_node_id;

        GameObject shooter; 
        [Range(0, 30)]
        public float speed = 12f; // can change using the inspector.
        public float startSeenShooterTime = -1;

        void Start()
        {
            Agent_Id = 1000;
            // addNewAgent uses Dictionary.Add, so a second object registering with the same id
            // 1000 throws.
            dataAgent = Manager.Instance.data.addNewAgent(Agent_Id, gameObject);
            controller = GetComponent<CharacterController>();
            shooter = GameObject.FindGameObjectWithTag("shooter");
        }

        void OnTriggerStay(Collider collision)
        {
            if (collision.gameObject.CompareTag("exit"))
            {
                // Destroy takes effect at the end of the frame, so collisionHelper below still
                // runs during this call.
                dataAgent.updateAgentEndTransform(gameObject.transform);
                dataAgent.updateTimeOfExit(Time.time);
                dataAgent.updateSuccessfullyEscaped(true);
                dataAgent.updateDeadState(false);
                dataAgent.updateEndTime(Time.time);
                Destroy(gameObject);
            }

            collisionHelper(collision);
        }

        private void collisionHelper(Collider collision)
        {
            if (collision.tag == "node") 
            {
                // The node id is read from characters 4 and 5 of the collider's name: with a digit
                // at 5, '1' and '2' give 12, otherwise only the digit at 4 is used; names shorter
                // than six characters throw.
                if (!char.IsNumber(collision.name[5]))
                {
                    current_node_id = collision.name[4] - '0';
                }
                else
                {
                    current_node_id = (collision.name[4] - '0') * 10 + (collision.name[5] - '0');
                }
                Debug.Log(current_node_id);
                dataAgent.updateCurrentNode(current_node_id.ToString());
                if (dataAgent.dataContainer.startNode == "node")
                {
                    dataAgent.updateStartNode(current_node_id.ToString());
                }
            }
        }

        private void FixedUpdate()
        {
            dataAgent.updateCurrentTime(Time.time);
            // Being in the shooter's node counts as seeing the shooter; no line of sight is tested
            // here.
            if (current_node_id == Manager.Instance.data.shooter_node_id)
            {
                // -1 marks that the agent was outside that node on the previous step; the first
                // step inside only records the start time.
                if (startSeenShooterTime == -1)
                {
                    startSeenShooterTime = Time.time;
                }
                else
                {
                    dataAgent.updateTimeInNodeWithShooter(Time.time - startSeenShooterTime);
                }
                dataAgent.updateseeShooter(true);

            }
            else
            {
                dataAgent.updateseeShooter(false);
                startSeenShooterTime = -1;
            }
            
        }

        void Update()
        {
            float x = Input.GetAxis("Horizontal");
            float z = Input.GetAxis("Vertical");
            Vector3 move = transform.right * x + transform.forward * z;
            // Axes run from -1 to 1, so with speed 12 and a 0.02 s frame, full forward input moves
            // 0.24 units.
            controller.Move(move * speed * Time.deltaTime);

            // Any height above 1.3 is pulled back to 1.
            if (gameObject.transform.position.y > 1.3)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 1f, gameObject.transform.position.z);
            }
        }

        public bool Object_Detection_tag(Transform origin, Vector3 target, string tag)
        {
            Vector3 dirToTarget = (target - transform.position).normalized;
            //check for collision and make sure that it hit the target, not a wall
            RaycastHit hit;

            // The ray stops at the target's distance and only the first collider hit counts, so
            // anything in between makes the result false.
            if (Physics.Raycast(gameObject.transform.position, dirToTarget, out hit, Vector3.Distance(gameObject.transform.position, target)))
            {
                if (hit.collider.CompareTag(tag))
                {
                    Debug.DrawLine(gameObject.transform.position, target, Color.red);
                    return true;
                }
            }
            Debug.DrawLine(gameObject.transform.position, target, Color.green);

            return false;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("exit"))
            {
                // Reaching an exit loads the next scene in build order.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
    }
}
