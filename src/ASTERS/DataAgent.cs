/*
 * Holds one agent's logged state and the setters the simulation uses to change it. A DataAgent
 * wraps a dataAgentContainer and, when built, attaches a Buffer component to the agent's
 * GameObject. That Buffer later calls buildCivDataunit about every tenth of a second to take a
 * snapshot for the log. Player and Shooter write into the live container through the update
 * methods. Each snapshot is a separate container object, so later updates do not change rows
 * already queued, though the GameObject and Transform references are shared between the live
 * container and its snapshots.
 */
using UnityEngine;
using System;

namespace ASTERS
{
    /// <summary>
    /// Per-agent record created through DataStore.addNewAgent; dataContainer is the live state that
    /// every update method writes to.
    /// </summary>
    public class DataAgent
    {
        /// <summary>
        /// The GameObject the Buffer is attached to; each snapshot reads this object's transform
        /// for the current position.
        /// </summary>
        public GameObject agentGameObject;
        public dataAgentContainer dataContainer { get; set; }
        public string node { get; set; }
        /// <summary>
        /// The component added in the constructor; the Buffer points back to this agent through its
        /// thisAgent property.
        /// </summary>
        Buffer agentbuffer;

        /// <summary>
        /// t becomes both the start and the end transform in the container, so until
        /// updateAgentEndTransform is called the end position in a snapshot is wherever t is at
        /// snapshot time.
        /// </summary>
        public DataAgent(int id, Transform t, GameObject obj)
        {
            agentGameObject = obj; 
            dataContainer = new dataAgentContainer(t, id, agentGameObject);
            // AddComponent returns before the Buffer's Start runs, so thisAgent is set in time for
            // the coroutine that Start launches to read it.
            agentbuffer = obj.AddComponent<Buffer>();
            agentbuffer.thisAgent = this;
        }

        /// <summary>
        /// builds a dataunit from the agents data
        /// </summary>
        /// <returns></returns>
        public dataAgentContainer buildCivDataunit()
        {
            // A fresh container is returned so the queued snapshot keeps this moment's values;
            // numbers, Vector3 values and strings are fixed in the copy, while agentGameObject and
            // both transforms still point to the live scene objects.
            return dataContainer.copy();
        }

        /// <summary>
        /// Returns the live container itself, not a copy, so changes made through it are what the
        /// next snapshot will record.
        /// </summary>
        public dataAgentContainer getData()
        {
            return dataContainer;
        }

        /// <summary>
        /// Always empty; a log row's text comes from DataUnit.ToString instead.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        // update information in this agent
        public void updateAgentGameObject(GameObject a)            { dataContainer.agentGameObject = a; }
        /// <summary>
        /// Each setter overwrites one container field; transforms are stored by reference, so the
        /// stored value follows the object as it moves.
        /// </summary>
        public void updateAgentStartTransform(Transform a)         { dataContainer.agentStartTransform = a;}
        public void updateAgentEndTransform(Transform a)           { dataContainer.agentEndTransform = a;}
        public void updateAgentId(int a)                           { dataContainer.agentId = a;}
        public void updateExitId(int a)                            { dataContainer.exitId = a;}
        public void updateTimeOfExit(float a)                      { dataContainer.timeOfExit = a;}
        public void updateSuccessfullyEscaped(bool a)              { dataContainer.SuccessfullyEscaped = a;}
        public void updateseeShooter(bool a)                       { dataContainer.seeShooter = a;}
        public void updateDeadState(bool a)                        { dataContainer.deadState = a;}
        /// <summary>
        /// room, state and the node strings start as the placeholders "room", "state" and "node"
        /// from the short constructor and keep them until these setters run.
        /// </summary>
        public void updateRoom(string a)                           { dataContainer.room = a;}
        public void updateState(string a)                          { dataContainer.state = a;}
        public void updateCurrentNode(string a)                    { dataContainer.currentNode = a;}
        public void updateCurrentTime(float a)                     { dataContainer.currentTime = a;}
        public void updateStartTime(float a)                       { dataContainer.StartTime = a;}
        public void updateEndTime(float a)                         { dataContainer.EndTime = a;}
        /// <summary>
        /// Player and Shooter call this only while startNode is still "node", so it records the
        /// first node an agent touches.
        /// </summary>
        public void updateStartNode(string a)                      { dataContainer.startNode = a;}
        public void updateStartPosition(Vector3 a)                 { dataContainer.startPosition = a;}
        public void updateEndNode(string a)                        { dataContainer.endNode = a;}
        public void updateendPosition(Vector3 a)                   { dataContainer.endPosition = a;}
        public void updateEgressState(string a)                    { dataContainer.egressState = a;}
        /// <summary>
        /// Unlike the other setters this adds a to the running total instead of replacing it.
        /// Player passes the time elapsed since the agent entered the shooter's node, so with entry
        /// at 10.0 and later physics steps at 10.02 and 10.04 it adds 0.02 and then 0.04.
        /// </summary>
        public void updateTimeInNodeWithShooter(float a)           { dataContainer.timeInNodeWithShooter += a;}
        public void updateVersionMode(int a)                       { dataContainer.versionMode = a;}
        public void updateUserID(int a)                            { dataContainer.userID = a;}
        public void updateActivityState(string a)                  { dataContainer.ActivityState = a;}
        public void updateAlgorithmNextNodeGoal(int a)             { dataContainer.algorithmNextNodeGoal = a;}
        public void updateSignNumber(int a)                        { dataContainer.signNumber = a;}
        public void updateSignState(int a)                         { dataContainer.signState = a;}
        public void updateCiviliansInTheSameNode(int a)            { dataContainer.civiliansInTheSameNode = a;}
    }
    /// <summary>
    /// Flat set of every logged field for one agent; one instance is the live state and each Buffer
    /// snapshot is another instance.
    /// </summary>
    public class dataAgentContainer
    {
        // information about time agent has been near shooter 
        public float timeInNodeWithShooter { get; set; }
        // see shooter boolean
        public bool seeShooter { get; set; }
        // current node 
        public string currentNode { get; set; }
        // gamebject (we need it to know the spwan point and corrent end point of agent)
        public GameObject agentGameObject { get; set; }
        /// <summary>
        /// Transforms are references into the scene, so their positions are read whenever a
        /// DataUnit is built, not when they were stored.
        /// </summary>
        public Transform agentStartTransform { get; set; }
        public Transform agentEndTransform { get; set; }
        //start node
        public string startNode { get; set; }
        // position of agent
        public Vector3 startPosition { get; set; }
        // end node
        public string endNode { get; set; }
        // position of agent
        public Vector3 endPosition { get; set; }
        // agent id
        public int agentId { get; set; }
        // start time if exit
        public float StartTime { get; set; }
        // time of exit
        public float EndTime { get; set; }
        // Version mode number 
        public int versionMode { get; set; }
        // egress state
        public string egressState { get; set; }
        // userID
        public int userID { get; set; }
        
        // time since start of simulation
        public float currentTime { get; set; }
        // if agent is dead
        public bool deadState { get; set; }
        /// <summary>
        /// Set through updateRoom; DataUnit uses it as the room label for the current and end
        /// positions.
        /// </summary>
        public string room { get; set; }
        public int exitId { get; set; }
        /// <summary>
        /// -1 until the agent reaches an exit, when Player writes Time.time here and into EndTime.
        /// </summary>
        public float timeOfExit { get; set; }
        public bool SuccessfullyEscaped { get; set; }
        // information about the current activity state of the agent
        public string ActivityState { get; set; }
        // algorithom next node goal
        public int algorithmNextNodeGoal { get; set; }
        // number of the sign the agent is on 
        public int signNumber { get; set; }
        // sign state 
        public int signState { get; set; }
        // number of civilians in the same node as the agent
        public int civiliansInTheSameNode { get; set; }
        /// <summary>
        /// Free-form text set by updateState; the short constructor starts it at "state".
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// Positional constructor used by copy. The node parameter fills currentNode, and
        /// StartTime, EndTime and currentTime come before startNode in that order, so a new field
        /// must sit in the same position here and in the call in copy.
        /// </summary>
        public dataAgentContainer(GameObject agentGameObject, Transform agentStartTransform, Transform agentEndTransform, int agentId, int exitId,
                                  float timeOfExit, bool SuccessfullyEscaped, bool seeShooter, bool deadState, string room, string state, string node,
                                  float StartTime, float EndTime, float currentTime, string startNode, string endNode, Vector3 startPosition,
                                  Vector3 endPosition, string egressState, float timeInNodeWithShooter, int versionMode, int userID,string ActivityState,
                                  int algorithmNextNodeGoal, int signNumber, int signState, int civiliansInTheSameNode)
        {
            this.agentGameObject            = agentGameObject;
            this.agentStartTransform        = agentStartTransform;
            this.agentEndTransform          = agentEndTransform;
            this.agentId                    = agentId;
            this.exitId                     = exitId;
            this.timeOfExit                 = timeOfExit;
            this.SuccessfullyEscaped        = SuccessfullyEscaped;
            this.seeShooter                 = seeShooter;
            this.deadState                  = deadState;
            this.room                       = room;
            this.state                      = state;
            this.currentNode                = node;
            this.currentTime                = currentTime;
            this.StartTime                  = StartTime;
            this.EndTime                    = EndTime;
            this.startNode                  = startNode;
            this.endNode                    = endNode;
            this.startPosition              = startPosition;
            this.endPosition                = endPosition;
            this.egressState                = egressState;
            this.timeInNodeWithShooter      = timeInNodeWithShooter;
            this.versionMode                = versionMode;
            this.userID                     = userID;
            this.ActivityState              = ActivityState;
            this.algorithmNextNodeGoal      = algorithmNextNodeGoal;
            this.signNumber                 = signNumber;
            this.signState                  = signState;
            this.civiliansInTheSameNode     = civiliansInTheSameNode;
        }

        /// <summary>
        /// Constructor for a newly registered agent: -1 marks times and ids not yet known, and the
        /// strings "node", "room" and "state" mark names not yet set.
        /// </summary>
        public dataAgentContainer(Transform t, int agentId,  GameObject obj)
        {
            agentGameObject             = obj;
            agentStartTransform         = t;
            agentEndTransform           = t;
            this.agentId                = agentId;
            // startNode equal to "node" is the test Player and Shooter use to record the first
            // node only once.
            currentNode                 = "node";
            startNode                   = "node";
            // The spawn position is taken here by value, so it stays fixed while the GameObject
            // moves.
            startPosition               = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
            endNode                     = "-1";
            seeShooter                  = false;
            timeInNodeWithShooter       = 0;
            // egressState starts as "1" and versionMode as 1; both go unchanged into every
            // snapshot unless their setters run.
            egressState                 = "1";
            exitId                      = -1;
            timeOfExit                  = -1;
            SuccessfullyEscaped         = false;
            deadState                   = false;
            room                        = "room";
            state                       = "state";
            currentTime                 = -1;
            StartTime                   = -1;
            EndTime                     = -1;
            versionMode                 = 1;
            userID                      = -1;
            ActivityState               = "objective";
            algorithmNextNodeGoal       = -1;
            signNumber                  = -1;
            signState                   = 0;
            civiliansInTheSameNode      = 0;
        }

        /// <summary>
        /// returns a deep copy of this data agent container
        /// </summary>
        /// <returns></returns>
        public dataAgentContainer copy()
        {
            // Arguments follow the long constructor's parameter order exactly; swapping two fields
            // of the same type, such as StartTime and EndTime, would still compile but log the
            // wrong column.
            return new dataAgentContainer(
                                          this.agentGameObject,
                                          this.agentStartTransform,
                                          this.agentEndTransform,
                                          this.agentId,
                                          this.exitId,
                                          this.timeOfExit,
                                          this.SuccessfullyEscaped,
                                          this.seeShooter,
                                          this.deadState,
                                          this.room,
                                          this.state,
                                          this.currentNode,
                                          this.StartTime,
                                          this.EndTime,
                                          this.currentTime,
                                          this.startNode,
                                          this.endNode, 
                                          this.startPosition,
                                          this.endPosition,
                                          this.egressState,
                                          this.timeInNodeWithShooter,
                                          this.versionMode,
                                          this.userID,
                                          this.ActivityState,
                                          this.algorithmNextNodeGoal,
                                          this.signNumber, 
                                          this.signState,
                                          this.civiliansInTheSameNode
                                          );
        }
    }
}
