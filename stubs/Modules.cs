/*
 * A plain stand-in for Unity and TextMeshPro, written from the scripts' calls: flat-floor
 * navigation, the UI image, events, scene loading and the text box. No navigation mesh: a path
 * is the straight line from source to target, and an agent walks it at its speed in x and z.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        public Vector3 velocity { get; private set; }
        bool walking;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            walking = true;
            return true;
        }

        /// <summary>Walks straight at the target in x and z, keeping its own height, and stops on arrival.</summary>
        internal void Step(float deltaTime)
        {
            Vector3 here = transform.position;
            var left = new Vector3(destination.x - here.x, 0, destination.z - here.z);
            if (!walking || left.magnitude == 0)
            {
                walking = false;
                velocity = Vector3.zero;
                return;
            }
            Vector3 move = left.magnitude <= speed * deltaTime ? left : left.normalized * speed * deltaTime;
            transform.position = here + move;
            velocity = move / deltaTime;
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.RequestLoad(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.ActiveScene };
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Civilian only names this namespace; a namespace with no type in it is not seen from another assembly.
    internal static class Placeholder { }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}
