/*
 * One route point, with next and prev links used by LinkedList, both starting null.
 */
using UnityEngine;
namespace ASTERS_Unity {
    public class Node 
    {
        public Vector3 point { get; set; }
        public Node next { get; set; }
        public Node prev { get; set; }
        public Node(Vector3 point){
            this.point = point;
            next = null;
            prev = null;
        }


    }
}
