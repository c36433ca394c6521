using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Assets.Scripts.Interface;


public class TCPTestServer : MonoBehaviour
{
    TcpListener tcpListener;
    Thread tcpListenerThread;
    TcpClient connectedTcpClient;

    private int currTestDataSet = 0;

    // Use this for initialization 	
    void Start()
    {
        // Start TcpServer background thread 		
        tcpListenerThread = new Thread(new ThreadStart(ListenForIncommingRequests));
        tcpListenerThread.IsBackground = true;
        tcpListenerThread.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Logger.Instance.Log("Space");
            // The counter grows on every press and the modulo picks the set; with two sets,
            // presses one, two and three send sets 0, 1 and 0.
            SendMessage(NodePairDataSet.Sets[currTestDataSet++ % NodePairDataSet.Sets.Length]);
        }
    }

    /// <summary> 	
    /// Runs in background TcpServerThread; Handles incomming TcpClient requests 	
    /// </summary> 	
    private void ListenForIncommingRequests()
    {
        try
        {
            tcpListener = new TcpListener(IPAddress.Parse("127.0.0.1"), 8052);
            tcpListener.Start();
            Logger.Instance.Log("Server is listening");
            Byte[] bytes = new Byte[1024];
            while (true)
            {
                // When a client disconnects, even abruptly, the using block disposes it and the
                // loop blocks in AcceptTcpClient for the next one, so only one client is served at
                // a time.
                try
                {
                    using (connectedTcpClient = tcpListener.AcceptTcpClient())
                    {
                        // Get a stream object for reading 					
                        using (NetworkStream stream = connectedTcpClient.GetStream())
                        {
                            int length;
                            // Read incomming stream into byte array. 						
                            while ((length = stream.Read(bytes, 0, bytes.Length)) != 0)
                            {
                                var incommingData = new byte[length];
                                Array.Copy(bytes, 0, incommingData, 0, length);
                                // Convert byte array to string message. 							
                                string clientMessage = Encoding.ASCII.GetString(incommingData);
                                Logger.Instance.Log("client message received as: " + clientMessage);
                            }
                        }
                    }
                }
                catch (System.IO.IOException ioException)
                {
                    Logger.Instance.Warn("Client connection lost: " + ioException.Message);
                }
            }
        }
        catch (SocketException socketException)
        {
            Logger.Instance.Err("SocketException " + socketException.ToString());
        }
    }

    /// <summary> 	
    /// Send message to client using socket connection. 	
    /// </summary> 	
    private void SendMessage(string serverMessage)
    {
        // Before any client has connected, the message is dropped and a priority 1 log line is
        // written instead.
        if (connectedTcpClient == null)
        {
            Logger.Instance.Log("Not Connected To Client", 1);
            return;
        }

        try
        {
            // Get a stream object for writing. 			
            NetworkStream stream = connectedTcpClient.GetStream();
            if (stream.CanWrite)
            {
                // Write byte array to socketConnection stream.                 
                byte[] serverMessageAsByteArray = Encoding.ASCII.GetBytes(serverMessage);
                stream.Write(serverMessageAsByteArray, 0, serverMessageAsByteArray.Length);
                Logger.Instance.Log("Server sent the message - should be received by client");
            }
        }
        catch (SocketException socketException)
        {
            Logger.Instance.Err("Socket exception: " + socketException);
        }
    }
}
