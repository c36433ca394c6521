/*
 * Runs a civilian through a small built scene and checks how it escapes. Build lays out the exits,
 * a desk as the one objective, a shooter and optional sign nodes; each test then advances game
 * time with Host.Run or Host.Frame and reads which behaviour component the civilian carries and
 * where its NavMeshAgent is headed. The last two tests turn Manager.Instance.Running off and drive
 * the states by hand through Start_c and Select_state. A civilian that compares equal to null has
 * been destroyed.
 */
using System.Collections.Generic;
using ASTERS_Unity;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace ASTERS.Tests
{
    public class CivilianTests : World
    {
        GameObject civilian, desk;

        NavMeshAgent Agent => civilian.GetComponent<NavMeshAgent>();

        /// <summary>A civilian, a desk to the south, the exits, the shooter (seen only when solid), and nodes with signs.</summary>
        void Build(Vector3 shooterAt, bool shooterSolid, bool signs, Vector3 civilianAt, params Vector3[] exits)
        {
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                if (signs)
                    for (int i = 0; i < 5; i++)
                        Box(Make("Node" + i + "_room", new Vector3(10 * i, 1.75f, 0), "node"), new Vector3(10, 2.5f, 10), true);
                foreach (var at in exits) Box(Make("Exit", at, "exit"), new Vector3(2, 3, 2), true);
                desk = Make("Desk", new Vector3(signs ? 20 : 0, 0.5f, signs ? -30 : -10));
                Box(desk, new Vector3(4, 1, 4));
                var shooter = Make("shooter", shooterAt, "shooter");
                // The center lifts the 2-high box so it spans from the shooter's feet at y 0 up to
                // y 2; the civilian's box below is set the same way.
                if (shooterSolid) Box(shooter, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
                civilian = Make("Civilian", civilianAt, "civ");
                civilian.AddComponent<NavMeshAgent>().speed = signs ? 2 : 3.5f;
                Box(civilian, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
                civilian.AddComponent<Civilian>();
                var model = Make("Model", civilianAt);
                model.transform.SetParent(civilian.transform);
                model.AddComponent<Animator>();
                var manager = Make("Manager", Vector3.zero).AddComponent<Manager>();
                manager.shooter = shooter.transform;
                manager.ListOfObjectives = new[] { desk };
                manager.ActivateSignsStript = signs;
            });
        }

        [Fact]
        public void WalksToAnObjectiveThenAfterTheAlarmToTheClosestExitWhichRemovesIt()
        {
            Build(new Vector3(0, 0, 50), false, false, Vector3.zero, new Vector3(-20, 0, 0), new Vector3(30, 0, 0));
            Host.Run(5);
            Assert.NotNull(civilian.GetComponent<Move_To_Objective>());
            // Takes the civilian's x and z at the desk's mid height, 0.5, since the civilian's own
            // y stays at the floor. The desk at (0, 0.5, -10), 4 wide, covers x -2 to 2 and z -12
            // to -8.
            Assert.True(desk.GetComponent<Collider>().bounds.Contains(new Vector3(civilian.transform.position.x, 0.5f, civilian.transform.position.z)));
            Assert.False(Manager.Instance.TriggerAvent);

            Host.Run(5.5f);
            Assert.True(Manager.Instance.TriggerAvent);
            Assert.NotNull(civilian.GetComponent<Move_to_exit>());
            // From the origin the west exit is 20 away and the east one 30, so the closest is
            // (-20, 0, 0).
            Assert.Equal(new Vector3(-20, 0, 0), Agent.destination);

            Host.Run(7);
            Assert.True(civilian == null);
        }

        [Fact]
        public void WithTheFarthestSettingWalksToTheFartherExitWhichRemovesIt()
        {
            Build(new Vector3(0, 0, 50), false, false, Vector3.zero, new Vector3(-20, 0, 0), new Vector3(30, 0, 0));
            Manager.Instance.findFarthestExit = true;
            Host.Run(10.5f);
            Assert.NotNull(civilian.GetComponent<Move_to_exit>());
            // The setting flips the choice between the same two exits to the one 30 away.
            Assert.Equal(new Vector3(30, 0, 0), Agent.destination);

            Host.Run(10);
            Assert.True(civilian == null);
        }

        [Fact]
        public void FleesAlongARouteAwayFromTheShooterOnceItIsInSight()
        {
            Build(new Vector3(-5, 0, 0), true, false, Vector3.zero, new Vector3(-8, 0, 0), new Vector3(20, 0, 0));
            Host.Run(9.9f);
            Assert.Null(civilian.GetComponent<Flee_Danger>());

            Host.Run(0.5f);
            var flee = civilian.GetComponent<Flee_Danger>();
            Assert.NotNull(flee);
            // The shooter at x -5 stands between the civilian and the nearer exit at x -8, so the
            // route away from it ends at the exit at x 20.
            Assert.Equal(new Vector3(20, 0, 0), Agent.destination);

            // Out of sight now, the shooter has been seen: the same Flee_Danger goes on.
            Object.Destroy(Manager.Instance.shooter.GetComponent<BoxCollider>());
            Host.Run(0.5f);
            Assert.Same(flee, civilian.GetComponent<Flee_Danger>());

            Host.Run(10);
            Assert.True(civilian == null);
        }

        [Fact]
        public void WithTheSignsSettingGoesNodeToNodeAlongTheEscapePlan()
        {
            Build(new Vector3(0, 0, 90), false, true, new Vector3(20, 0, 28), new Vector3(0, 0, 0), new Vector3(43, 0, 0));
            var targets = new List<Vector3>();
            for (int frame = 0; frame < 1500 && civilian != null; frame++)
            {
                Host.Frame();
                // Records each new destination once, in the order it first appears.
                if (civilian != null && !targets.Contains(Agent.destination)) targets.Add(Agent.destination);
            }

            Assert.True(civilian == null);
            // The route ends at the nodes at x 30 and x 40, then the east exit at x 43. The nodes
            // keep their height of 1.75, while the exit stands at 0.
            Assert.Equal(new[] { new Vector3(30, 1.75f, 0), new Vector3(40, 1.75f, 0), new Vector3(43, 0, 0) }, targets.GetRange(targets.Count - 3, 3));
        }

        [Fact]
        public void FindExitAndFleeDangerStateKeepTheirCourseWhenNoExitIsInSightOrAwayFromTheShooter()
        {
            Build(new Vector3(-10, 0, 50), true, false, new Vector3(0, 0, 5), new Vector3(-20, 0, 0), new Vector3(0, 0, -20));
            Manager.Instance.Running = false;
            Host.Frame();
            var script = civilian.GetComponent<Civilian>();
            var findExit = new State(new Find_Exit(Agent, civilian));

            // The desk hides the south exit.
            script.Start_c(findExit.getCoroutine());
            // The line from (0, 0, 5) to the south exit at (0, 0, -20) passes through the desk's
            // box, which covers z -12 to -8, so the west exit is the one taken.
            Assert.Equal(new Vector3(-20, 0, 0), Agent.destination);

            Manager.Instance.shooter.position = new Vector3(-10, 0, 2.5f);
            script.Start_c(findExit.getCoroutine());
            Manager.Instance.shooter.position = new Vector3(-5, 0, 0);
            var flee = new State(new Flee_Danger_State(Agent, civilian));
            script.Start_c(flee.getCoroutine());
            script.Start_c(flee.getCoroutine());
            Assert.Equal(new Vector3(-20, 0, 0), Agent.destination);
        }

        [Fact]
        public void SelectStateBuildsAStateWithNewThatSteersTheCivilianToTheClosestExit()
        {
            Build(new Vector3(0, 0, 50), false, false, Vector3.zero, new Vector3(-20, 0, 0), new Vector3(30, 0, 0));
            Manager.Instance.Running = false;
            Host.Frame();
            Manager.Instance.TriggerAvent = true;
            var state = new State(null);
            var script = civilian.GetComponent<Civilian>();

            script.Select_state(state);
            Assert.IsType<Seek_Target_Object_Position>(state.get_action());
            for (int frame = 0; frame < 500 && civilian != null; frame++)
            {
                script.Select_state(state);
                // On every frame the destination must stay between the start at x 0 and the
                // closest exit at x -20.
                Assert.True(Agent.destination.x <= 0 && Agent.destination.x >= -20);
                Host.Frame();
            }
            Assert.True(civilian == null);
        }
    }
}
