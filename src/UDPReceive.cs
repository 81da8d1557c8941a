using System.Threading;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Listens on port 38998 on a background thread. Each non-empty datagram is copied into its own
/// list, and flipFlop decides whether it goes to arrayFlip or arrayFlop.
/// </summary>
public class UDPReceive : MonoBehaviour
{

    static UdpClient udp;
    Thread thread;
    public bool flipFlop;

    public List<List<byte>> arrayFlip = new List<List<byte>>();
    public List<List<byte>> arrayFlop = new List<List<byte>>();

    public GameManager gameManager;

    void Start()
    {
        thread = new Thread(ThreadMethod);
        thread.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    void ThreadMethod()
    {
        udp = new UdpClient(38998);

        while (true)
        {
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, 38998);
            // Blocks until a datagram arrives. remoteEP is filled with the sender.
            byte[] data = udp.Receive(ref remoteEP);
            if (data.Length > 0)
            {
                List<byte> datagram = new List<byte>();
                datagram.AddRange(data);
                // GameManager flips flipFlop under the same lock, so no datagram lands in the list it reads.
                lock (this)
                {
                    if (flipFlop)
                    {
                        arrayFlip.Add(datagram);
                    }
                    else
                    {
                        arrayFlop.Add(datagram);
                    }
                }
            }
        }
    }

    //prevent crashes - close clients and threads properly, on quit or when a scene change destroys it!
    void OnDestroy()
    {
        // The thread sits blocked in Receive, so it is aborted before the socket is closed.
        if (thread != null)
            thread.Abort();
        if (udp != null)
            udp.Close();
    }
}
