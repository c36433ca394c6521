/*
 * Checks three player-side pieces. The axis-driven Player records node, shooter sighting and
 * escape data in the Manager's store. The click-to-move PlayerController sets a NavMeshAgent
 * destination from a camera ray. IsVisibleFrom is an extension on renderers and colliders. The
 * first test reads its results from the data record the Player fills and from the active scene
 * after the exit.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

namespace ASTERS.Tests
{
    /// <summary>The participant, click-to-move and the visibility helper.</summary>
    public class PlayerTests : World
    {
        [Fact]
        public void TheAxesMoveThePlayerWhichRecordsItsNodesAndItsEscape()
        {
            GameObject player = null;
            Host.AddScene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                Make("shooter", new Vector3(0, 0, 50), "shooter");
                Box(Make("Node12_hall", new Vector3(10, 1, 0), "node"), new Vector3(10, 2, 10), true);
                Box(Make("Exit", new Vector3(20, 0, 0), "exit"), new Vector3(2, 3, 2), true);
                player = Make("Player", Vector3.zero);
                player.AddComponent<Player>();
                Make("Manager", Vector3.zero).AddComponent<Manager>();
            });
            Host.AddScene(() => Make("End", Vector3.zero));
            Host.Load(0);
            Host.Frame();
            // Set after the first frame so the Manager's own start-up value does not overwrite it;
            // 12 matches the number in the node's name, Node12_hall.
            Manager.Instance.data.shooter_node_id = 12;
            var data = Manager.Instance.data.getDataAgent(1000).dataContainer;

            Input.SetAxis("Horizontal", 1);
            Host.Run(0.5f);
            // A full axis for 0.5 s moves the player 6 units, so the speed is 12 units per second.
            Assert.Equal(6, player.transform.position.x, 3);
            Input.SetAxis("Horizontal", 0);
            // Stopped at x 6, the player is inside the node trigger centred at x 10 with width 10
            // (x 5 to 15), so both the start and current node read "12" from that name.
            Host.Run(1);
            Assert.Equal("12", data.currentNode);
            Assert.Equal("12", data.startNode);
            Assert.True(data.seeShooter);
            Assert.True(data.timeInNodeWithShooter > 0);

            Input.SetAxis("Horizontal", 1);
            // From x 6 at 12 units per second the player reaches the exit trigger (x 19 to 21)
            // after about 1.1 s. The total elapsed time is then about 2.6 s, above the 1.5
            // checked, and the next scene, index 1, is loaded.
            Host.Run(1.5f);
            Assert.True(data.SuccessfullyEscaped);
            Assert.True(data.timeOfExit > 1.5f);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void AClickOnTheFloorSendsTheWalkerThereAndAMissLeavesIt()
        {
            NavMeshAgent agent = null;
            Scene(() =>
            {
                Box(Make("Floor", new Vector3(0, -0.5f, 0), "floor"), new Vector3(40, 1, 40));
                var walker = Make("Walker", Vector3.zero);
                agent = walker.AddComponent<NavMeshAgent>();
                var controller = walker.AddComponent<PlayerController>();
                controller.agent = agent;
                controller.cam = Make("Camera", new Vector3(0, 3, -5)).AddComponent<Camera>();
            });

            // From a camera at height 3 looking along +z, a click low on the screen aims down at
            // the floor, whose top is at y 0.
            Input.Click(400, 100);
            Host.Frame();
            Vector3 target = agent.destination;
            Assert.Equal(0, target.y, 3);
            Assert.InRange(target.z, -5, 10);

            // A click high on the screen sends the ray above the floor, so nothing is hit and the
            // previous destination stays.
            Input.Click(400, 500);
            Host.Frame();
            Assert.Contains("Nothing hit", Printed);
            Assert.Equal(target, agent.destination);
        }

        [Fact]
        public void ABoxInFrontOfTheCameraIsVisibleAndOneBehindItIsNot()
        {
            Camera camera = null;
            Renderer ahead = null, behind = null;
            Collider aheadBox = null, behindBox = null;
            Scene(() =>
            {
                camera = Make("Camera", Vector3.zero).AddComponent<Camera>();
                ahead = Make("Ahead", new Vector3(2, 0, 10)).AddComponent<Renderer>();
                aheadBox = Box(ahead.gameObject, Vector3.one);
                behind = Make("Behind", new Vector3(0, 0, -10)).AddComponent<Renderer>();
                behindBox = Box(behind.gameObject, Vector3.one);
            });

            // The camera faces +z from the origin, so the box at z 10 is in view and the one at z
            // -10 is not; renderer and collider forms must agree.
            Assert.True(ahead.IsVisibleFrom(camera));
            Assert.True(aheadBox.IsVisibleFrom(camera));
            Assert.False(behind.IsVisibleFrom(camera));
            Assert.False(behindBox.IsVisibleFrom(camera));
        }
    }
}
