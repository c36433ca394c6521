/*
 * Builds the evacuation routing tables once, in the constructor, and only then sets created. CSV
 * rows become int arrays, and scene objects tagged node are indexed by the number in their names.
 * Each row maps the Cantor pair of its first two columns to a target node id. A lookup of (a, b)
 * goes from the grid to the pair key, from pathDict to the node id, and from NodesDict to the
 * GameObject.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq; 
using UnityEngine;
using ASTERS_Unity;

 namespace ASTERS_Unity {
    public class EgressDataStore : EgressAbstract {
        private string path {get;}
        public Dictionary<int, GameObject> NodesDict {get; set;}
        public Dictionary<int, int> pathDict {get; set;}
        public int[,] NodePairlookUp {get; set;}
        public bool created {get; set;}
        public EgressDataStore(){
            created = false;
            path = "Assets/egressCSV/escape_plan_v1.csv";
            if (System.IO.File.Exists(path)) {
                Debug.Log("Found file");
            }
            List<int[]> data = parse();
            postProccessing(data);
            created = true;
        }
        /// <summary>
        /// Throws KeyNotFoundException when the pair has no CSV row or its id has no tagged node,
        /// and a and b must both be below the node count.
        /// </summary>
        public GameObject getNode(int a, int b){
            return NodesDict[pathDict[NodePairlookUp[a, b]]];
        }
        public GameObject getNode(int NodeId){
             return NodesDict[NodeId];
        }
        public int getNodeId(int a, int b){
            return pathDict[NodePairlookUp[a, b]];
        }
        private void postProccessing(List<int[]> data){
            NodesDict = new Dictionary<int, GameObject>();
            GameObject[] results = GameObject.FindGameObjectsWithTag("node");
            // The id comes from the digits at name indexes 4 and 5: '7' followed by a letter gives
            // 7, and '1' followed by '2' gives 12.
            foreach (GameObject result in results) {
                    if (!char.IsNumber(result.name[5])){
                        NodesDict[result.name[4] - '0'] = result;
                    }else{
                        NodesDict[(result.name[4] - '0') * 10 + (result.name[5] - '0')] = result;
                    }

                }
            createPath(data, NodesDict);
            NodePairlookUp = createKeyLookUp(data, results.Length);
        }
        private List<int[]> parse(){
            List<int[]> data = new List<int[]>();
            var lines = System.IO.File.ReadAllLines(path);
            // The first line is a header and is skipped.
            bool first = true;
            foreach(string line in lines){
                if(!first){
                data.Add(ParseIntArray(parseLine(line)));
                }else{
                    first = false;
                }
            }
            return data;
        }

        private string[] parseLine(string line) {
            return line.Split(',');
        }

        private int[] ParseIntArray(string[] s) {
            // Column four opens a quoted, bracketed list that the comma split spreads over the
            // remaining fields, so trimming its opening characters and the last field's closing
            // ones leaves bare integers.
            s[3] = s[3].TrimStart(new char[] {'[', ']', '"', ' '});
            s[3] = s[3].TrimStart(new char[] {'[', ']', '"', ' '});
            // A last field ending in a quote loses two characters, otherwise one, so 9]" and 9]
            // both become 9.
            if (s[s.Length - 1].Last() == '"') {
                s[s.Length - 1] = s[s.Length - 1].Substring(0, s[s.Length - 1].Length - 2);
            } else {
                s[s.Length - 1] = s[s.Length - 1].Substring(0, s[s.Length - 1].Length - 1);
            }
            return s.Select(int.Parse).ToArray();
        }

         private Dictionary<int, int> createPath(List<int[]> data, Dictionary<int, GameObject> NodeLookUP){
            pathDict = new Dictionary<int, int>();
            foreach (int[] row in data)
            {
                // A row with more than four fields stores its fifth value as the node id,
                // otherwise its fourth: row 2,3,0,7 stores 7 under key 18. A repeated pair
                // overwrites the earlier row.
                if(row.Length > 4){
                    pathDict[cantorPairing(row[0], row[1])] = row[4];
                }else{
                    pathDict[cantorPairing(row[0], row[1])] = row[3];
                }  
            }
            return pathDict;
         }
         private int[,] createKeyLookUp(List<int[]> data, int size){
             // Cell (i, j) holds cantorPairing(i, j), so lookups index the array instead of
             // recomputing the pair.
             int[,] lookUp = new int[size, size];
            for(int i = 0; i < size; i++){
                for(int j = 0; j < size; j++){ 
                        lookUp[i, j] = cantorPairing(i,j);
                }
            }
            return lookUp;
         }


         /// <summary>
         /// Debug dump of pathDict and then NodesDict as K/V text, broken into lines by a running
         /// counter.
         /// </summary>
         public void printAllData(){
            string t = "";
         Debug.Log(t);
         t = "";
         int count = 0;
         foreach(var pair in pathDict)
         {
             if(count < 10)
             {
             t+= string.Format("K{0},V{1} ", pair.Key, pair.Value);
             count++;
             }else
             {
                 t+= "\n" + string.Format("K{0},V{1} ", pair.Key, pair.Value);
                 count = 1;
             }

         }

         Debug.Log(t);
         t = "";
         count = 0;
         foreach(var pair in NodesDict)
         {
             if(count < 10)
             {
             t+= string.Format("K{0},V{1} ", pair.Key, pair.Value);
             count++;
             }else
             {
                 t+= "\n" + string.Format("K{0},V{1} ", pair.Key, pair.Value);
                 count = 1;
             }

         }

         Debug.Log(t);
        }


        //Debug function
        public int testlookUp(int a, int b){
        // Each debug method stops one stage further along getNode's chain, so the first one that
        // throws shows which table lacks the key.
        return NodePairlookUp[a,b];
        }
        public int testpathDict(int a, int b){
        return pathDict[NodePairlookUp[a,b]];
        }
        public GameObject testNodesDict (int a, int b){
            return NodesDict[pathDict[NodePairlookUp[a, b]]];
        }
    }

 }
