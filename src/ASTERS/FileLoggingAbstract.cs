/*
 * Writes log rows for every Buffer to one shared text file. path, the writer and NewFile are
 * static, so the first CreateText sets up the file for all agents and the header is written once
 * per run, before the first row.
 */
using System;
using UnityEngine;

namespace ASTERS
{
    public abstract class FileLoggingAbstract : MonoBehaviour
    {
        public static string path = "";
        static System.IO.FileStream FileStream;
        static System.IO.StreamWriter sw;
        public static bool NewFile = true;
        public void CreateText()
        {
            // ToFileTimeUtc gives the current UTC time as a count of 100-nanosecond ticks, used as
            // the file name suffix.
            path = Application.dataPath + "/Logs/log.ASTERS." + DateTime.UtcNow.ToFileTimeUtc() + ".txt";
            // Only when no file exists at that name does the path switch to the fixed
            // log.ASTERS.test.txt name and a writer open there; AutoFlush pushes each line to disk
            // as it is written.
            if (!System.IO.File.Exists(path))
            {
                path = Application.dataPath + "/Logs/log.ASTERS.test.txt";
                sw = System.IO.File.CreateText(path);
                sw.AutoFlush = true;
            }
        }

        public void printToFile(int Shooter_count, int Agent_count, DataUnitAbstract unit)
        {
            // When the file is missing the unit is dropped after an error message.
            if (System.IO.File.Exists(path))
            {
                if (NewFile)
                {
                    string columnHeaders = "agentId, CurrentPosition, CurrentNode, ";
                    columnHeaders += "agentCurrntT.position, data.room, data.state, ";
                    columnHeaders += "shooterCount, agentCount" + Environment.NewLine;
                    try
                    {
                        sw.WriteLine(columnHeaders);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("failed headers line 57 :" + Environment.NewLine + e);
                    }
                    NewFile = false;
                }

                // WriteLine adds its own line break after the appended NewLine, so each row is
                // followed by an empty line.
                string taskLine = unit.ToString() + ", " + Shooter_count + ", " + Agent_count + Environment.NewLine;
                try
                {
                    sw.WriteLine(taskLine);
                }
                catch (Exception e)
                {
                    Debug.Log("failed writing to file line 62 :" + Environment.NewLine + e);
                }
                
            }
            else
            {
                Debug.Log("ERROR could not find file to print data to");
            }
        }

        public string serializesDataAgent(DataAgent agent)
        {
            return "\n";
        }

        /// <summary>
        /// DateTime.Subtract ignores Kind, so t must already be in UTC for the result to be elapsed
        /// milliseconds.
        /// </summary>
        public double differenceInMill(DateTime t)
        {
            DateTime localTime = DateTime.Now;
            localTime = localTime.ToUniversalTime();
            return (localTime.Subtract(t).TotalMilliseconds);
        }
    }
}
