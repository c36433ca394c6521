/*
 * Position with optional room and node labels, printed into log rows.
 */
using UnityEngine;

namespace ASTERS
{
    public class positionInfo
    {
        Vector3 position;
        string room;
        string node;
        
        public positionInfo(Vector3 p, string r, string s)
        {
            position = p;
            room = r;
            node = s;
        }

        public positionInfo(Vector3 p)
        {
            position = p;
            room = null;
            node = null;
        }

        public positionInfo(Vector3 p, string s)
        {
            position = p;
            room = null;
            node = s;

        }

        public string ToStringTemp()
        {
            // Semicolons keep the point as one comma-separated field; the room is not printed, and
            // a null node prints as nothing.
            return "(" + position.x + "; " + position.y + "; " + position.z + ") , " + node;
        }
    }
}
