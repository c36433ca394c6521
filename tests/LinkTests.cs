using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Xunit;

namespace ASTERS.Tests
{
    /// <summary>The egress server link. It holds its fixed port, so only one test opens it.</summary>
    public class LinkTests : World
    {
        [Fact]
        public void ParsePathReadsFromToLinesAndRejectsTheRest()
        {
            var client = Make("Client", Vector3.zero).AddComponent<TCPClient>();

            Assert.Equal("(6,13)", client.ParsePath("(6,13)").ToString());
            Assert.Equal("(3,4)", client.ParsePath("( 3, 4 )").ToString());
            Assert.Equal("(-1,2)", client.ParsePath("(-1,+2)").ToString());
            foreach (var wrong in new[] { "(1,2", "[1,2]", "(1,2)x", "(1,2,3)", "(a,2)", " (1,2)" })
                Assert.Null(client.ParsePath(wrong));
            Assert.Equal(new[] { "(1,2)", null, null }, client.ParseAllPaths("(1,2)\r\n(x,3)\n").ConvertAll(p => p?.ToString()));
        }

        static void Until(System.Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Host.Frame();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void TheTestServersSpaceReplacesTheNodeGraphThroughTheClient()
        {
            NodeSystem nodes = null;
            SignController sign = null;
            GameObject shooter = null;
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                nodes = Make("Node system", Vector3.zero).AddComponent<NodeSystem>();
                sign = SignTests.Sign(SignController.SignType.HallSign, 1, 2);
                shooter = Make("shooter", new Vector3(1, 0, 2), "shooter");
                Make("Manager", Vector3.zero).AddComponent<Manager>().nodeSystem = nodes;
                Make("Server", Vector3.zero).AddComponent<TCPTestServer>();
            });
            Logger.Instance.DEBUG = true;
            Until(() => Printed.Contains("Server is listening"));
            Make("Client", Vector3.zero).AddComponent<TCPClient>().shooter = shooter.transform;
            Until(() => Printed.Contains("client message received as: (1.00, 0.00, 2.00)"));

            nodes.NodePairList = new List<int[]>();
            Assert.Equal("stop/stop", SignTests.Shows(sign));
            Input.PressKey(KeyCode.Space);
            Until(() => nodes.NodePairList.Count > 0);

            Assert.Equal(27, nodes.NodePairList.Count);
            Assert.Equal(new[] { 23, 5 }, nodes.NodePairList[26]);
            Assert.Equal("stop/reverse", SignTests.Shows(sign));
            Assert.Contains("(6,13)", Printed);
        }
    }
}
