using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ASTERS
{
    public class Buffer : FileLoggingAbstract
    {
        public static jobsQueue jobs;
        bool printIsRunning;
        int count;

        public DataAgent thisAgent { get; set; }

        void Start()
        {
            if (path == "")
            {
                CreateText();
            }
            
            count = 0;
            // One queue serves every agent's buffer, so a later buffer keeps what the others queued.
            if (jobs == null) jobs = new jobsQueue();
            startBufferCorutine();
        }

        /// <summary>
        /// starts the buffer corutine
        /// </summary>
        public void startBufferCorutine()
        {
            StartCoroutine(Buffer_coroutine());
        }

        /// <summary>
        /// a corutine that adds new job requests to the buffer every 0.1 second until the the simulation stops runnig
        /// after the simulation stops it waits 1 second for the jobs in the buffer to be printed to file
        /// </summary>
        /// <returns></returns>
        IEnumerator Buffer_coroutine()
        {
            while (Manager.Instance.Running)
            {
                addJob(new DataUnit(thisAgent.buildCivDataunit(), thisAgent.agentGameObject.transform));
                yield return new WaitForSecondsRealtime(0.1f);
            }
            yield return new WaitForSecondsRealtime(1);
        }

        public void addJob(DataUnitAbstract dd)
        {
            jobs.add(dd);
            // check if print coroutine is running if not start it
            if (!printIsRunning)
            {
                StartCoroutine(printCoroutine());
            }
        }

        public DataUnitAbstract removeJobs()
        {
            return jobs.remove();
        }

        IEnumerator printCoroutine()
        {
            printIsRunning = true;
            while (Time.time > 1 && System.IO.File.Exists(path) && jobs.count() != 0)
            {
                printToFile(Manager.Instance.data.Shooter_count, Manager.Instance.data.Agent_count, removeJobs());
            }
            printIsRunning = false;
            yield return null;
        }
    }
}
