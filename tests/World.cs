/*
 * Each test builds a small scene on the Unity stand-in, in src/ (Unity's project folder), and reads
 * what the scripts print. The stand-in is static, as Unity is, so tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ASTERS.Tests
{
    public abstract class World : IDisposable
    {
        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();
        readonly string folder = Directory.GetCurrentDirectory();

        protected World()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Assets"))) dir = dir.Parent;
            Directory.SetCurrentDirectory(Path.Combine(dir.FullName, "src"));
            Console.SetOut(TextWriter.Synchronized(output));
            Host.Reset();
        }

        /// <summary>A script's exception, which the stand-in prints as Unity's console does, fails the test.</summary>
        public void Dispose()
        {
            Console.SetOut(console);
            Directory.SetCurrentDirectory(folder);
            Assert.DoesNotContain("Exception: ", Printed);
        }

        protected string Printed => output.ToString();

        /// <summary>Builds one scene, wakes it as Unity does, and loads it.</summary>
        protected static void Scene(Action build)
        {
            Host.AddScene(build);
            Host.Load(0);
        }

        protected static GameObject Make(string name, Vector3 position, string tag = "Untagged")
        {
            var g = new GameObject(name) { tag = tag };
            g.transform.position = position;
            return g;
        }

        protected static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
        {
            var box = g.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }
    }
}
