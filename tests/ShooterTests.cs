/*
 * Checks the Shooter against a Manager that holds the event flag and the objective list. Build
 * places the shooter inside node 3's trigger, a civilian 3 units away and one desk objective 40
 * units behind. The first test shows the shooter idle until TriggerAvent is set, then moving and
 * removing the civilian. The second test shows the Manager raising the flag by itself on a timer.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace ASTERS.Tests
{
    public class ShooterTests : World
    {
        GameObject shooter, civilian;

        void Build()
        {
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                Box(Make("Node3_lobby", new Vector3(0, 1, 10), "node"), new Vector3(10, 2, 10), true);
                Box(Make("Door", new Vector3(-1, 1, 10)), new Vector3(2, 2, 2), true);
                shooter = Make("shooter", new Vector3(0, 0, 10), "shooter");
                shooter.AddComponent<NavMeshAgent>();
                shooter.AddComponent<Animator>();
                // The collider is raised by half its height so its base sits on the object's
                // position at ground level.
                Box(shooter, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
                shooter.AddComponent<Shooter>();
                civilian = Make("Civilian", new Vector3(3, 0, 10), "civ");
                Box(civilian, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
                var desk = Make("Desk", new Vector3(0, 0.5f, -30));
                Box(desk, Vector3.one);
                var manager = Make("Manager", Vector3.zero).AddComponent<Manager>();
                manager.shooter = shooter.transform;
                manager.ListOfObjectives = new[] { desk };
            });
        }

        [Fact]
        public void IdleBeforeTheEventThenPatrolsAndRemovesACivilianWithinFiveUnits()
        {
            Build();
            Host.Run(2);
            // A destroyed Unity object compares equal to null, so these checks tell whether the
            // civilian still exists.
            Assert.True(civilian != null);
            Assert.Equal(new Vector3(0, 0, 10), shooter.transform.position);
            // The number 3 comes from the node name Node3_lobby, whose trigger contains the
            // shooter's start.
            Assert.Equal(3, Manager.Instance.data.shooter_node_id);
            Assert.Same(shooter, Manager.Instance.data.getDataAgent(100).agentGameObject);

            Manager.Instance.TriggerAvent = true;
            Host.Run(0.5f);
            Assert.True(civilian == null);
            // The desk objective is at z -30, so heading there lowers z. The civilian at 3 units
            // is inside the five-unit reach and is removed.
            Assert.True(shooter.transform.position.z < 9);
        }

        [Fact]
        public void TheEventIsRaisedAfterTriggerAfterTimeHasPassed()
        {
            Build();
            // The flag is still down at 19.5 s and up by 20.5 s, so the timer fires in between.
            Host.Run(19.5f);
            Assert.False(Manager.Instance.TriggerAvent);
            Host.Run(1);
            Assert.True(Manager.Instance.TriggerAvent);
        }
    }
}
