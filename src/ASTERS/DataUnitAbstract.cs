/*
 * Base for log rows: keeps the agent's container snapshot and three positionInfo values, and turns
 * a Transform into a positionInfo by reading its current position.
 */
using UnityEngine;


namespace ASTERS
{
    public abstract class DataUnitAbstract
    {
        public dataAgentContainer data;
      
        public positionInfo agentTransform { get; set; }
        public positionInfo agentStartTransform { get; set; }
        public positionInfo agentEndTransform { get; set; }

        // convert a transfrom to a position data type 
        public positionInfo TransformToPositionInfo(Transform T, string room, string state)
        {
            return new positionInfo(T.position, room, state);
        }
 
        public positionInfo TransformToPositionInfo(Transform T)
        {
            // Without labels, the room and node become the placeholders "room" and "node".
            return new positionInfo(T.position, "room", "node");
        }
    }

}
