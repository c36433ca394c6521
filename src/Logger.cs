/*
 * Keeps one Logger as a static singleton, and any later duplicate destroys its own GameObject.
 * Awake clears DEBUG, so Log prints only once DEBUG is set true afterwards and only when priority
 * reaches priorityLevel; Err and Warn always print.
 */
using UnityEngine;

public class Logger : MonoBehaviour
{
    private static Logger _instance;

    public static Logger Instance { get { return _instance; } }

    public bool DEBUG;
    [Range(0, 3)] public int priorityLevel;

    // Priorities that callers pass to Log; HIGH is the top of priorityLevel's range.
    public static class Debug_level
    {
        public const int HIGH = 3;
    }

    void Awake()
    {
        DEBUG = false;
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            _instance = this;
        }
    }

    public void Log(object value, int priority = 0)
    {
        if (DEBUG && priority >= priorityLevel)
            Debug.Log(value);
    }
    public void Err(object value)
    {
        Debug.LogError(value);
    }

    public void Warn(object value)
    {
        Debug.LogWarning(value);
    }
 }
