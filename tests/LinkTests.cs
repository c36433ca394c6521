using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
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

        /// <summary>Waits in real time, running frames unless told not to, until done or ten seconds have passed.</summary>
        static bool Until(System.Func<bool> done, bool frames = true)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                if (frames) Host.Frame();
                Thread.Sleep(20);
            }
            return done();
        }

        static T Field<T>(object script, string name) =>
            (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);

        [Fact]
        public void TheTestServersSpaceReplacesTheNodeGraphThroughTheClient()
        {
            NodeSystem nodes = null;
            SignController sign = null;
            TCPClient client = null;
            Scene(() =>
            {
                Make("Logger", Vector3.zero).AddComponent<Logger>();
                nodes = Make("Node system", Vector3.zero).AddComponent<NodeSystem>();
                sign = SignTests.Sign(SignController.SignType.HallSign, 1, 2);
                var shooter = Make("shooter", new Vector3(1, 0, 2), "shooter");
                Make("Manager", Vector3.zero).AddComponent<Manager>().nodeSystem = nodes;
                client = Make("Client", Vector3.zero).AddComponent<TCPClient>();
                client.shooter = shooter.transform;
                client.secondsBetweenReconnectAttempt = 3;
            });
            Logger.Instance.DEBUG = true;
            Host.Frame();

            // The client tries again once the server is up, after a client that dropped its
            // connection abruptly has left the server to serve the next one.
            var server = Make("Server", Vector3.zero).AddComponent<TCPTestServer>();
            Assert.True(Until(() => Printed.Contains("Server is listening")));
            new TcpClient("localhost", 8052).Client.Close(0);
            Assert.True(Until(() => Printed.Contains("Client connection lost")));
            Assert.True(Until(() => Printed.Contains("client message received as: (1.00, 0.00, 2.00)")));

            // The signs repaint in a frame, on the main thread, not on the reader thread.
            nodes.NodePairList = new List<int[]>();
            Assert.Equal("stop/stop", SignTests.Shows(sign));
            Input.PressKey(KeyCode.Space);
            Host.Frame();
            Assert.True(Until(() => Printed.Contains("server message received as"), frames: false));
            Assert.Empty(nodes.NodePairList);
            Host.Frame();

            Assert.Equal(27, nodes.NodePairList.Count);
            Assert.Equal(new[] { 23, 5 }, nodes.NodePairList[26]);
            Assert.Equal("stop/reverse", SignTests.Shows(sign));
            Assert.Contains("(6,13)", Printed);

            // A message that comes in two reads, cut inside a line, is read whole.
            var toClient = Field<TcpClient>(server, "connectedTcpClient");
            toClient.GetStream().Write(Encoding.ASCII.GetBytes("(1,2)\n(2,"));
            Thread.Sleep(200);
            toClient.GetStream().Write(Encoding.ASCII.GetBytes("3)\n(3,4)"));
            Assert.True(Until(() => nodes.NodePairList.Count == 3));
            Assert.Equal(new[] { 2, 3 }, nodes.NodePairList[1]);

            // Once the server closes the connection, the client's reader ends.
            toClient.Client.Shutdown(SocketShutdown.Send);
            Assert.True(Field<Thread>(client, "clientReceiveThread").Join(5000));
        }
    }
}
