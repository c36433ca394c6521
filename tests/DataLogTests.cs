/*
 * Checks the data log that the agents write. The logger's static path, file flag and Buffer.jobs
 * are reset, then a scene with a player, a shooter and one node is built. The test log file is
 * read back after two seconds of game time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ASTERS.Tests
{
    public class DataLogTests : World
    {
        static string[] Rows()
        {
            // Shares read and write access, so the file opens even while the logger still holds it
            // for writing.
            using var file = new FileStream("Assets/Logs/log.ASTERS.test.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return new StreamReader(file).ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0).ToArray();
        }

        [Fact]
        public void TheStateOfEachDataAgentIsWrittenTenTimesASecondAfterTheFirstSecond()
        {
            FileLoggingAbstract.path = "";
            FileLoggingAbstract.NewFile = true;
            Buffer.jobs = null;
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                Box(Make("Node3_lobby", new Vector3(0, 1, 0), "node"), new Vector3(10, 2, 10), true);
                Make("Player", new Vector3(1, 0, 2)).AddComponent<Player>();
                var shooter = Make("shooter", new Vector3(0, 0, 50), "shooter");
                shooter.AddComponent<UnityEngine.AI.NavMeshAgent>();
                shooter.AddComponent<Shooter>();
                Make("Manager", Vector3.zero).AddComponent<Manager>().shooter = shooter.transform;
            });

            Host.Run(0.9f);
            Assert.Empty(Rows());

            Host.Run(1.1f);
            var rows = Rows();
            Assert.StartsWith("agentId, CurrentPosition, CurrentNode", rows[0]);
            Assert.InRange(rows.Count(r => r.StartsWith("1000, ")), 18, 21);
            Assert.Equal(rows.Count(r => r.StartsWith("1000, ")), rows.Count(r => r.StartsWith("100, ")));
            var last = rows.Last(r => r.StartsWith("1000, "));
            Assert.StartsWith("1000, 1.9", last);
            // The position (1; 0; 2) is where the player was made, written with semicolons, and 3
            // is the number in the only node's name, Node3_lobby.
            Assert.Contains("(1; 0; 2) , 3,", last);
        }
    }
}
