/*
 * Checks the egress set-up. Manager's awake finds the exits, builds the escape-plan table and
 * removes a second Manager, and an EgressController built over a row of nodes answers lookups.
 * Nodes places count unit trigger boxes 10 apart along x, named Node0_room onward and tagged node.
 */
using System.Collections.Generic;
using ASTERS_Unity;
using UnityEngine;
using Xunit;

namespace ASTERS.Tests
{
    /// <summary>The set-up and the escape-plan table, read from Assets/egressCSV/escape_plan_v1.csv.</summary>
    public class EgressTests : World
    {
        static void Nodes(int count)
        {
            for (int i = 0; i < count; i++) Box(Make("Node" + i + "_room", new Vector3(10 * i, 0, 0), "node"), Vector3.one, true);
        }

        [Fact]
        public void ManagerAwakeFindsTheExitsAndBuildsTheTableBeforeAnyStart()
        {
            Manager second = null;
            Scene(() =>
            {
                Nodes(5);
                Make("Exit west", new Vector3(-5, 0, 0), "exit");
                Make("Exit east", new Vector3(45, 0, 0), "exit");
                Make("Manager", Vector3.zero).AddComponent<Manager>();
                second = Make("Manager 2", Vector3.zero).AddComponent<Manager>();
            });

            var manager = Manager.Instance;
            // The exits are listed in the order they were made, west before east.
            Assert.Equal(new[] { "Exit west", "Exit east" }, System.Array.ConvertAll(manager.list_of_exits, e => e.name));
            Assert.True(manager._egressController.isCreated());
            Assert.True(manager.Running);
            Assert.NotNull(manager.data);
            Host.Frame();
            // The second Manager has destroyed its own object by the end of the first frame.
            Assert.True(second == null);
        }

        [Fact]
        public void TheTableAnswersTheNextNodeAwayFromTheShooter()
        {
            Scene(() => Nodes(6));
            var table = new EgressController();

            Assert.Equal(0, table.getNodeId(2, 1));
            Assert.Equal(4, table.getNodeId(1, 3));
            Assert.Equal("Node0_room", table.getNode(0).name);
            Assert.Equal("Node4_room", table.getNode(1, 3).name);
            Assert.Equal(4, table.getNodeId(0, 4));
            // A pair the table does not hold throws rather than returning a default.
            Assert.Throws<KeyNotFoundException>(() => table.getNodeId(5, 0));

            table.testNode(2, 1);
            Assert.Contains("getNode : Node0_room", Printed);
        }
    }
}
