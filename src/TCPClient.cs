/*
 * Connects to a local TCP server, sends it the shooter's position on a timer, and turns each message
 * the server sends back into node pairs for the sign system. Start launches a retry coroutine. An
 * attempt that opens the socket starts two things: a background thread that reads from it, and a
 * main-thread coroutine that writes through the same socketConnection. The reader parses every
 * message line by line and keeps the valid pairs, and Update hands them, on the main thread, to the
 * node system's NodePairList, whose setter repaints the signs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class TCPClient : MonoBehaviour
{
    private TcpClient socketConnection;
    private Thread clientReceiveThread;
    // The last pairs that the reader thread received, until Update hands them on.
    private List<int[]> receivedPairs;
    public Transform shooter;

    [Range(1 / 100f, 60)] public int secondsBetweenServerUpdateMessage = 1;
    [Range(1 / 100f, 60)] public int secondsBetweenReconnectAttempt = 10;

    // Use this for initialization 	
    void Start()
    {
        StartCoroutine(AttemptToConnectToServer());
    }

    void Update()
    {
        List<int[]> pairs = Interlocked.Exchange(ref receivedPairs, null);
        if (pairs != null)
        {
            ASTERS.Manager.Instance.nodeSystem.NodePairList = pairs;
        }
    }
    /// <summary>
    /// Retries every secondsBetweenReconnectAttempt seconds until ConnectToTcpServer returns true;
    /// the wait also runs after a successful attempt, which only delays the end of the coroutine.
    /// </summary>
    private IEnumerator AttemptToConnectToServer()
    {
        bool connected;
        do
        {
            connected = ConnectToTcpServer();
            yield return new WaitForSeconds(secondsBetweenReconnectAttempt);
        } while (!connected);
    }

    /// <summary> 	
    /// Setup socket connection. 	
    /// </summary> 	
    private bool ConnectToTcpServer()
    {
        // The socket is opened here, so a refused connection is logged and gives false, and the
        // attempt is made again.
        try
        {
            socketConnection = new TcpClient("localhost", 8052);
            clientReceiveThread = new Thread(new ThreadStart(ListenForData));
            clientReceiveThread.IsBackground = true;
            clientReceiveThread.Start();

            StartCoroutine(UpdateServer());
            return true;
        }
        catch (Exception e)
        {
            Logger.Instance.Err("On client connect exception " + e);
            return false;
        }

    }

    private void SendNodeGraph()
    {
        SendMessage("");
    }

    private void SendTravelTimeGraph()
    {
        SendMessage("");
    }

    private void SendShooterPosition()
    {
        SendMessage(shooter.position.ToString());
    }

    /// <summary>
    /// Sends the two graph messages once, both empty strings, then the shooter's position every
    /// secondsBetweenServerUpdateMessage seconds while the GameObject stays active.
    /// </summary>
    private IEnumerator UpdateServer()
    {
        //Initial messages to server
        SendNodeGraph();
        SendTravelTimeGraph();
        SendShooterPosition();

        //Continuous updates of shooter's position to server
        while (true)
        {
            yield return new WaitForSeconds(secondsBetweenServerUpdateMessage);
            SendShooterPosition();
        }
    }

    /// <summary> 	
    /// Runs in background clientReceiveThread; Listens for incomming data. 	
    /// </summary>     
    private void ListenForData()
    {
        try
        {
            Byte[] bytes = new Byte[1024];
            // Disposing the stream closes the socket, so the loop ends once the server has closed
            // the connection.
            while (socketConnection.Connected)
            {
                // Get a stream object for reading 				
                using (NetworkStream stream = socketConnection.GetStream())
                {
                    int length;
                    string pendingMessage = "";
                    // Read incomming stream into byte array. 					
                    while ((length = stream.Read(bytes, 0, bytes.Length)) != 0)
                    {
                        var incommingData = new byte[length];
                        Array.Copy(bytes, 0, incommingData, 0, length);
                        // Convert byte array to string message. 						
                        string serverMessage = pendingMessage + Encoding.ASCII.GetString(incommingData);
                        // A message can take several reads: while more has come, or its last line
                        // is cut short, the text waits for the rest.
                        string lastLine = Regex.Split(serverMessage, "\r\n|\r|\n").Last();
                        if (stream.DataAvailable || (lastLine.Length > 0 && !lastLine.EndsWith(")")))
                        {
                            pendingMessage = serverMessage;
                            continue;
                        }
                        pendingMessage = "";

                        List<EgressPath> paths = ParseAllPaths(serverMessage);

                        if (paths != null)
                        {
                            // Lines ParsePath rejected are null entries and are dropped here;
                            // "(1,2)\r\n(x,3)" yields the single pair {1,2}.
                            List<int[]> pairs = paths.Where(path => path != null).Select(path => new[] { path.FromNode, path.ToNode }).ToList();

                            // Update assigns them as a whole new list, not adding to the old one,
                            // which is what refreshes the signs, since only the setter invokes the
                            // node system's update event.
                            receivedPairs = pairs;

                            Logger.Instance.Log("ConnectedNodes", 1);
                            foreach (var pair in paths)
                            {
                                Logger.Instance.Log(pair, 1);
                            }
                        }

                        Logger.Instance.Log("server message received as: " + serverMessage);
                    }
                }
            }
        }
        catch (SocketException socketException)
        {
            Logger.Instance.Err("Socket exception: " + socketException);
        }
        catch (System.IO.IOException ioException)
        {
            Logger.Instance.Err("Connection lost: " + ioException.Message);
        }
    }


    /// <summary> 	
    /// Send message to server using socket connection. 	
    /// </summary> 	
    private void SendMessage(string msg)
    {
        if (socketConnection == null)
        {
            return;
        }
        try
        {
            // Get a stream object for writing. 			
            NetworkStream stream = socketConnection.GetStream();
            if (stream.CanWrite)
            {
                byte[] clientMessageAsByteArray = Encoding.ASCII.GetBytes(msg);
                // Write byte array to socketConnection stream.                 
                stream.Write(clientMessageAsByteArray, 0, clientMessageAsByteArray.Length);
                Logger.Instance.Log("Client sent the message - should be received by server");
            }
        }
        catch (SocketException socketException)
        {
            Logger.Instance.Err("Socket exception: " + socketException);
        }
    }

    /// <summary>
    /// Splits on CRLF, CR or LF and keeps one entry per line, null for each rejected line;
    /// "(1,2)\n" gives the path 1→2 followed by a null for the empty last line.
    /// </summary>
    public List<EgressPath> ParseAllPaths(string allPaths)
    {
        return Regex.Split(allPaths, "\r\n|\r|\n").Select(path => ParsePath(path)).ToList();
    }

    public EgressPath ParsePath(string path)
    {
        int minLength = 5;
        if (path.Length < minLength)
            return null;

        if (!path.StartsWith("(") || !path.EndsWith(")"))
            return null;

        string[] nodes = path.Substring(1, path.Length - 2).Split(',');
        if (nodes.Length != 2)
            return null;

        int fromNode;
        int toNode;
        // Default int.TryParse allows surrounding whitespace and a sign, so "(3, 4)" gives 3 and
        // 4, while "(a,2)" fails here. Trace "(6,13)": inner text "6,13", parts "6" and "13",
        // FromNode 6, ToNode 13.
        if (!int.TryParse(nodes[0], out fromNode) || !int.TryParse(nodes[1], out toNode))
            return null;

        return new EgressPath() { FromNode = fromNode, ToNode = toNode };
    }


}
