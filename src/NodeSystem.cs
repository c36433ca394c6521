/*
 * Holds the current graph of allowed directed node-to-node moves and repaints every sign in the
 * scene whenever the whole graph is replaced. Start gathers all SignController objects with their
 * node ids, loads a default graph and hooks updateSigns to the UpdateSigns event. Each later
 * assignment to NodePairList, as TCPClient does, fires that event again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class NodeSystem : MonoBehaviour
{
    //Collection of tuples represending all the nodes and their connections

    List<int[]> _nodePairList;

    public List<int[]> NodePairList
    {
        get => _nodePairList;
        // The setter invokes UpdateSigns, so it throws if used before Start has created the event;
        // adding items to the list never triggers a refresh.
        set
        {
            _nodePairList = value;
            UpdateSigns.Invoke();
        }
    }

    //List of all the signs connected to the nodes
    SignController[] AllSigns;

    List<SignVals> SignList;

    //Event triggered when a change in the node list is made


    UnityEvent UpdateSigns;

    Dictionary<string, GameObject[]> cachedGameObjectsWithTag;

    // Start is called before the first frame update
    void Start()
    {
        UpdateSigns = new UnityEvent();
        SignList = new List<SignVals>();
        AllSigns = FindObjectsOfType<SignController>();
        foreach (SignController sign in AllSigns)
        {
            // The constructor takes the "to" id before the "from" id.
            SignVals newSign = new SignVals(sign, sign.toInt, sign.fromInt);
            SignList.Add(newSign);
        }

        // This first assignment fires the event while it has no listeners, so no sign changes
        // until the explicit Invoke below.
        NodePairList = new List<int[]>();

        NodePairList.Add(new int[2] {1, 2});
        NodePairList.Add(new int[2] {2, 3});
        NodePairList.Add(new int[2] {3, 4});
        NodePairList.Add(new int[2] {4, 5});
        NodePairList.Add(new int[2] {5, 6});
        NodePairList.Add(new int[2] {7, 6});
        NodePairList.Add(new int[2] {6, 13});
        NodePairList.Add(new int[2] {7, 8});
        NodePairList.Add(new int[2] {8, 9});
        NodePairList.Add(new int[2] {9, 10});
        NodePairList.Add(new int[2] {10, 11});
        NodePairList.Add(new int[2] {11, 12});
        NodePairList.Add(new int[2] {13, 14});
        NodePairList.Add(new int[2] {14, 15});
        NodePairList.Add(new int[2] {15, 16});
        NodePairList.Add(new int[2] {16, 17});
        NodePairList.Add(new int[2] {17, 18});
        NodePairList.Add(new int[2] {24, 1});
        NodePairList.Add(new int[2] {25, 2});
        NodePairList.Add(new int[2] {26, 3});
        NodePairList.Add(new int[2] {27, 4});
        NodePairList.Add(new int[2] {28, 5});
        NodePairList.Add(new int[2] {19, 1});
        NodePairList.Add(new int[2] {20, 2});
        NodePairList.Add(new int[2] {21, 3});
        NodePairList.Add(new int[2] {22, 4});
        NodePairList.Add(new int[2] {23, 5});


        // The listener is attached only after all 27 default pairs are in, so the refresh that
        // follows sees the full graph.
        UpdateSigns.AddListener(updateSigns);
        UpdateSigns.Invoke();
    }

    //Update the direction in which the arrow on the sign is pointing
    void updateSigns()
    {
        //Loop through the paths of the graph and set the signs accordingly 
        foreach (int[] Path in NodePairList)
        {
            int FromNode = Path[0];
            int ToNode = Path[1];

            //Check to see which Sign matches the most basic path 
            foreach (SignVals SignComponents in SignList)
            {
                //If the sign can be entered to that direction - set the arrow to point forward
                if (ToNode == SignComponents.ToInt && FromNode == SignComponents.FromInt)
                {
                    SignComponents.SignScript.shooterInFront();
                    SignComponents.SignScript.WasUpdated = true;
                }
                //If the sign cannot be entered from that direction - set the arrow to point backwards
                else if (ToNode == SignComponents.FromInt && FromNode == SignComponents.ToInt)
                {
                    SignComponents.SignScript.shooterBehind();
                    SignComponents.SignScript.WasUpdated = true;
                }
            }
        }

        //If a sign was not updated that means that the user was not within nodes listed
        foreach (SignVals sign in SignList)
        {
            if (!sign.SignScript.WasUpdated)
                sign.SignScript.AllDoNotEnter();
            // Clearing the flag on every sign here lets the next refresh start with no sign
            // marked.
            sign.SignScript.WasUpdated = false;

        }

    }

    //Struct for containing all the IDValues of the nodes for a certain sign. 
    struct SignVals
    {
        /// <summary>
        /// An immutable snapshot of a sign and its two node ids, taken once in Start; signs created
        /// later are not tracked.
        /// </summary>
        public SignVals(SignController signScript, int toInt, int fromInt)
        {
            SignScript = signScript;
            ToInt = toInt;
            FromInt = fromInt;
        }


        public SignController SignScript { get; }
        public int ToInt { get; }
        public int FromInt { get; }
    }





}
