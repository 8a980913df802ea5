// Stands in for the Unity engine: the frame loop, time, randomness and the log. Nothing is rendered,
// and there is no physics or real input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's own frame loop over the scene's objects.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// Runs frames of 0.02 s: each behaviour on an active object gets Start the first time, then
        /// FixedUpdate, then Update. Objects made during a frame join the next one.
        /// </summary>
        public static void Step(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.deltaTime = 0.02f;
                foreach (MonoBehaviour behaviour in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList())
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                    Call(behaviour, "FixedUpdate");
                    Call(behaviour, "Update");
                }
            }
        }

        /// <summary>Empties the scene, as loading another scene does.</summary>
        public static void Clear() => objects.Clear();

        internal static bool Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            return method != null;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
