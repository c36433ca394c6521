/*
 * Turns one container snapshot into a log row, with positions reduced to positionInfo values.
 */
using UnityEngine;

namespace ASTERS
{
    public class DataUnit : DataUnitAbstract
    {
    public DataUnit(dataAgentContainer data, Transform agentCurrntT )
        {
            this.data           = data;
            //build new current transform for the copy
            agentTransform      = new positionInfo(agentCurrntT.position, data.room, data.currentNode);

            // build new data from old
            agentStartTransform = new positionInfo(data.startPosition, "fakeroom", data.startNode);
            // The end transform is read now, so the row holds its position at snapshot time; by
            // default this is the spawn transform given to DataAgent.
            agentEndTransform   = TransformToPositionInfo(data.agentEndTransform, data.room, data.currentNode);
        }

        public override string ToString()
        {
            // Field order: id, time, current position and node, start position and node,
            // seeShooter, time with shooter, egressState; printToFile appends the two counts.
            return
                data.agentId.ToString() + ", " +
                data.currentTime.ToString() + ", " +
                agentTransform.ToStringTemp()+ ", " +
                agentStartTransform.ToStringTemp() + ", " +
                data.seeShooter.ToString() + ", " +
                data.timeInNodeWithShooter + ", " +
                data.egressState;
        }

        public string positionToString(Vector3 v)
        {
            return ("\"(" + v.x + ", "
                + v.y + ", "
                + v.z + ")\"");
        }
    }
}
