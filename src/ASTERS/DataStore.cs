using System.Collections.Generic;
using UnityEngine;
using System;

namespace ASTERS
{
    public class DataStore
    {
        public int Agent_count { get; set; }
        public int Shooter_count { get; set; }
        public Transform Shooter_T { get; set; }
        public int shooter_node_id { get; set; }
        public DateTime startTime;
        public DateTime emdTime;
        public Dictionary<int, DataAgent> agentDictionary;

        public DataStore()
        {
            agentDictionary = new Dictionary<int, DataAgent>();
            startTime = DateTime.Now;
        }

        /// <summary>
        /// increase the count of civilians in the simulation
        /// </summary>
        public void increase_civ_count()
        {
            Agent_count++;
        }

        /// <summary>
        /// increase the count of shooters in the simulation
        /// </summary>
        public void increase_shooter_count()
        {
            Shooter_count++;
        }

        /// <summary>
        /// adds a new dataagent to the dictionary
        /// </summary>
        /// <param name="id"> id of the agent being added</param>
        /// <param name="g"> gameobject associated with the agent being added</param>
        /// <returns></returns>
        public DataAgent addNewAgent(int id, GameObject g)
        {
            
            DataAgent t = new DataAgent(id, g.transform, g);
            agentDictionary.Add(id, t);
            return t;
        }

        public DataAgent getDataAgent(int id)
        {
            return agentDictionary[id];
        }

        public StoredData getData(int agentcount,int shooterCount,DateTime startTime, DateTime endTime)
        {
            return new StoredData(agentcount, shooterCount, startTime, endTime);
        }
    }

    public class StoredData
    {
        public int agentNum;
        public int shooterNum;
        public DateTime startTime;
        public DateTime endTime;

        public StoredData(int agentcount, int shooterCount, DateTime startTime, DateTime endTime)
        {
            agentNum = agentcount;
            shooterNum = shooterCount;
            this.startTime = startTime;
            this.endTime = endTime;
        }
    }
}
