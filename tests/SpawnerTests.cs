/*
 * Checks the Spawner, which pairs each spawning box with a count at the same index and places
 * copies of a civilian prefab under a parent. Build adds a 40×40 floor whose top is at y 0, then
 * adds 4×4 areas at height 20 and runs one frame. Copies land on the floor below an area, and an
 * area with no floor under it logs a warning per civilian.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace ASTERS.Tests
{
    public class SpawnerTests : World
    {
        Spawner spawner;

        void Build(List<int> counts, params Vector3[] areas)
        {
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                Box(Make("Floor", new Vector3(0, -0.5f, 0), "floor"), new Vector3(40, 1, 40));
                var prefab = Make("Civilian", Vector3.zero, "civ");
                // The template is inactive, so FindGameObjectsWithTag, which returns only active
                // objects, does not count it.
                prefab.SetActive(false);
                spawner = Make("Spawner", Vector3.zero).AddComponent<Spawner>();
                spawner.spawningAreas = new List<BoxCollider>();
                foreach (var at in areas) spawner.spawningAreas.Add(Box(Make("Area", at), new Vector3(4, 1, 4)));
                spawner.spawningAreasNumberOfSpwans = counts;
                spawner.civilianPrefabs = new List<GameObject> { prefab };
                spawner.civilianTransformParent = Make("Civilians", Vector3.zero).transform;
            });
            Host.Frame();
        }

        [Fact]
        public void EachAreaGetsItsCountOfCiviliansOnTheFloor()
        {
            // Two civilians come from the area at x -10 and three from the one at x 10. With a
            // half width of 2, every |x| stays between 8 and 12.
            Build(new List<int> { 2, 3 }, new Vector3(-10, 20, 0), new Vector3(10, 20, 0));

            var civilians = GameObject.FindGameObjectsWithTag("civ");
            Assert.Equal(5, civilians.Length);
            Assert.Equal(2, System.Array.FindAll(civilians, c => c.transform.position.x < 0).Length);
            foreach (var c in civilians)
            {
                Assert.Equal(0, c.transform.position.y, 3);
                Assert.InRange(System.Math.Abs(c.transform.position.x), 8, 12);
                Assert.Same(spawner.civilianTransformParent, c.transform.parent);
            }
        }

        [Fact]
        public void ListsOfDifferentLengthsSpawnNobodyAndLogTheError()
        {
            // Two counts but one area: the lengths differ, so nothing is spawned.
            Build(new List<int> { 2, 3 }, new Vector3(-10, 20, 0));

            Assert.Empty(GameObject.FindGameObjectsWithTag("civ"));
            Assert.Contains("Error: Spawning areas != count array", Printed);
        }

        [Fact]
        public void AnAreaWithNoFloorLogsAWarningForEachCivilian()
        {
            // The area at x 100 lies beyond the floor's edge at x 20, so area 1's only civilian,
            // index 0, is not placed.
            Build(new List<int> { 1, 1 }, new Vector3(0, 20, 0), new Vector3(100, 20, 0));

            Assert.Single(GameObject.FindGameObjectsWithTag("civ"));
            Assert.Contains("Warning: Civilian 0 not spawned in area 1", Printed);
        }
    }
}
