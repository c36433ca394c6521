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
            using var file = new FileStream("Assets/Logs/log.ASTERS.test.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return new StreamReader(file).ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0).ToArray();
        }

        [Fact]
        public void TheStateOfEachDataAgentIsWrittenTenTimesASecondAfterTheFirstSecond()
        {
            FileLoggingAbstract.path = "";
            FileLoggingAbstract.NewFile = true;
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                Box(Make("Node3_lobby", new Vector3(0, 1, 0), "node"), new Vector3(10, 2, 10), true);
                Make("Player", new Vector3(1, 0, 2)).AddComponent<Player>();
                Make("Manager", Vector3.zero).AddComponent<Manager>();
            });

            Host.Run(0.9f);
            Assert.Empty(Rows());

            Host.Run(1.1f);
            var rows = Rows();
            Assert.StartsWith("agentId, CurrentPosition, CurrentNode", rows[0]);
            Assert.InRange(rows.Length - 1, 18, 21);
            Assert.StartsWith("1000, 1.9", rows[rows.Length - 1]);
            Assert.Contains("(1; 0; 2) , 3,", rows[rows.Length - 1]);
        }
    }
}
