/*
 * Keeps an agent's route as a linked list of points and steers a NavMeshAgent along it.
 * NavMeshPath corners are appended as nodes, the head is the point already reached, and the agent
 * is sent to head.next. Once the agent is within 2 units, the head is dropped and the gaps just
 * ahead are split with midpoints, which gives closer targets on long legs.
 */
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
namespace ASTERS_Unity{
    public class path_controller 
    {
        public LinkedList list { get; }
        public path_controller() {
            this.list = new LinkedList();

        }
        public path_controller(LinkedList list) {
            this.list = list;
        }
        public Node get_head() {
            return list.head;
        }
        public void add_node(Node node){
            list.add_end(node);
        }

        public void add_between(Node start, Node new_node){
            list.add_middle(start, new_node);
        }
        public void remove(Node node){
            list.remove(node);
        }
        public Node get_next_node() {
           return list.head.next;
           
        }

        /// <summary>
        /// Returns start and its successor, or only start at the end of the route.
        /// </summary>
        public Vector3[] get_set(Node start) {
            
            if (start.next != null) {
                return new Vector3[] { start.point, start.next.point };
            }
            else { return new Vector3[] { start.point }; }


        }
        public void reset() {
            list.head = null;
            list.tail = null;
            list.size = 0;
        }

        /// <summary>
        /// Appends the corners, in path order, to the list of the controller passed in, which may
        /// differ from this one.
        /// </summary>
        public void import_path(NavMeshPath path, path_controller controller){
            foreach (Vector3 elm in path.corners) {
                controller.add_node(new Node(elm));
            }
        }

         /// <summary>
         /// The number of midpoints inserted per split, and the minimum gap length that gets split.
         /// </summary>
         private int intermedite_point_number = 2;
         private int distence_cut = 2;
        /// <summary>
        /// Needs at least two points. The destination is sent again on every call, and getting
        /// within 2 units of the target, or exactly onto it, drops the head and densifies the next
        /// gaps.
        /// </summary>
        public void move_next_node(GameObject obj, NavMeshAgent myNavMeshAgent){
            if(list.head != null && list.head.next != null)
            {     
                Vector3 next = get_next_node().point;
                myNavMeshAgent.SetDestination(next);
                if(Vector3.Distance(obj.transform.position, next) < 2 || obj.transform.position == next){
                list.remove(list.head);   
                check_two_points_ahead();
                }
                Logger.Instance.Log("the head" + list.head.point, 0);
                Logger.Instance.Log("next" + next, 0);
            }
        }
        /// <summary>
        /// With a count of 2, both loop passes take the first branch, and each bisects start and
        /// the latest midpoint. For start x=0 and dest x=8, i = 0 inserts x=4 after start and i = 1
        /// inserts x=2 after start, giving 0, 2, 4, 8. New points take start's height, and the else
        /// branch bisects prev and dest for passes such as i = 2.
        /// </summary>
        public void create_intermedite_points(Node start, Node dest){
                if(Vector3.Distance(start.point, dest.point) > distence_cut)
                {
                Vector3 current_dest = dest.point;
                Node prev = null;
                
                for (int i = 0; i < intermedite_point_number ; i++)
                {
                    if(i % 3 == 0 || i == 1)
                    {
                        Node new_start_node = new Node(new Vector3(((start.point.x + current_dest.x)/2),start.point.y ,((start.point.z + current_dest.z)/2)));
                        if(i == 0)
                        {
                            prev = new_start_node;
                        }
                        add_between(start, new_start_node);
                        current_dest = new_start_node.point;
                    
                    }else{
                        Node dest_new_node = new Node
                            ( new Vector3( ( (prev.point.x + dest.point.x)/2), prev.point.y,( ( prev.point.z + dest.point.z) /2) ));
                            add_between(prev, dest_new_node);
                        }
                    }
                }
        }

        /// <summary>
        /// The first gap is split when it is over 3 units and the second when it is over 5. The
        /// second check runs after the first split, so it measures the new points: for a gap from 0
        /// to 8, head.next becomes 2 and the gap from 2 to 4 stays whole.
        /// </summary>
        public void check_two_points_ahead(){
            Node head = get_head();
            if(head != null){
            if(head.next != null && Vector3.Distance(head.point, head.next.point) > 3){
                create_intermedite_points(head, head.next);
            }

            if(head.next != null && head.next.next != null && Vector3.Distance(head.next.point, head.next.next.point) > 5){
                create_intermedite_points(head.next, head.next.next);
            }
            }

        }
        public string printlist() {
            string str = ""; 
            Node node = list.head;
            if(node == null){
            Debug.Log("list is null");}
            while (node != null){
                str = str + node.point + ", ";
                node = node.next;
            }
            return str;

        }
        /// <summary>
        /// Draws, at the position's height, the four edges and both diagonals of a square that
        /// reaches size units from the centre along x and z.
        /// </summary>
        public void DebugDrawColoredRectangle(Vector3 position, float size, Color color)
        {
            Vector3 p1 = new Vector3(position.x - size, position.y, position.z - size);
            Vector3 p2 = new Vector3(position.x + size, position.y, position.z - size);
            Vector3 p3 = new Vector3(position.x + size, position.y, position.z + size);
            Vector3 p4 = new Vector3(position.x - size, position.y, position.z + size);

            Debug.DrawLine(p1, p2, color); // Bottom
            Debug.DrawLine(p2, p4, color);
            Debug.DrawLine(p4, p3, color); // Top
            Debug.DrawLine(p1, p3, color);
            Debug.DrawLine(p2, p3, color);
            Debug.DrawLine(p1, p4, color);

        }
        /// <summary>
        /// Puts a large blue square at the head and small yellow ones at later points, with black
        /// lines from the object to the head and between consecutive points.
        /// </summary>
        public void Drawlist(GameObject obj) {
            if(list.head != null) {
            Debug.Log("drawing");

                Node node = list.head;
                DebugDrawColoredRectangle(node.point, 1, Color.blue);
                Debug.DrawLine(obj.transform.position, node.point, Color.black);
                while (node.next != null)
                {
                    DebugDrawColoredRectangle(node.next.point, 0.25f, Color.yellow);
                    Debug.DrawLine(node.point, node.next.point, Color.black);
                    node = node.next;
                }

            }
        }
         /// <summary>
         /// Same drawing with a chosen line colour and smaller point markers.
         /// </summary>
         public void Drawlist(GameObject obj, Color color) {
                        if (list.head != null) {

                Node node = list.head;
                DebugDrawColoredRectangle(node.point, 1, Color.blue);
                Debug.DrawLine(obj.transform.position, node.point, color);
                while (node.next != null)
                {
                    DebugDrawColoredRectangle(node.next.point, 0.2f, Color.yellow);
                    Debug.DrawLine(node.point, node.next.point, color);
                    node = node.next;
                }

            }
         }
        
    }
}
