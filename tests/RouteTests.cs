/*
 * Checks path_controller, a linked list of Node points that drives a NavMeshAgent. It covers
 * splitting long gaps, dropping a reached head, importing NavMesh corners, inserting, and removing
 * the tail. Points flattens the list into its x coordinates so each assertion can compare one
 * string.
 */
using ASTERS_Unity;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace ASTERS.Tests
{
    public class RouteTests : World
    {
        /// <summary>
        /// Follows next links from the head and joins each point's x, so "0 2 4 8" means four nodes
        /// in that order.
        /// </summary>
        static string Points(path_controller route)
        {
            string s = "";
            for (Node n = route.get_head(); n != null; n = n.next) s += n.point.x + " ";
            return s.Trim();
        }

        [Fact]
        public void LongGapAheadIsSplitAndTheReachedHeadDropped()
        {
            GameObject walker = null;
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                walker = Make("walker", Vector3.zero);
                walker.AddComponent<NavMeshAgent>();
            });
            var agent = walker.GetComponent<NavMeshAgent>();
            var route = new path_controller();
            route.add_node(new Node(new Vector3(0, 0, 0)));
            route.add_node(new Node(new Vector3(8, 0, 0)));

            // The gap of 8 between the two nodes is filled with points at 2 and 4; the end points
            // stay.
            route.check_two_points_ahead();
            Assert.Equal("0 2 4 8", Points(route));

            route.move_next_node(walker, agent);
            Assert.Equal(new Vector3(2, 0, 0), agent.destination);
            Assert.Equal("0 2 4 8", Points(route));

            walker.transform.position = new Vector3(1.5f, 0, 0);
            // After the walker moves to x 1.5, the next call drops the head at 0, and 2 becomes
            // the head.
            route.move_next_node(walker, agent);
            Assert.Equal("2 4 8", Points(route));
        }

        [Fact]
        public void ImportedCornersBecomeTheRouteAndRemovingTheTailRelinks()
        {
            var route = new path_controller();
            var path = new NavMeshPath();
            // An area mask of -1 allows every area; the path's corners at x 0 and 1 become the
            // route's nodes.
            NavMesh.CalculatePath(new Vector3(0, 0, 0), new Vector3(1, 0, 0), -1, path);
            route.import_path(path, route);
            route.add_node(new Node(new Vector3(3, 0, 0)));
            route.add_between(route.get_head(), new Node(new Vector3(0.5f, 0, 0)));
            Assert.Equal("0 0.5 1 3", Points(route));

            // Removing the tail leaves 1 as the new tail, with no next link and a size of 3.
            route.remove(route.list.tail);
            Assert.Equal("0 0.5 1", Points(route));
            Assert.Null(route.list.tail.next);
            Assert.Equal(3, route.list.size);
        }
    }
}
