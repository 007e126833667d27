// Stand-in for the engine's own part, which Unity does and a script never calls: the scene that is
// playing, and a player loop on a simulated clock, so that a run takes no real time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;

        /// <summary>
        /// Raised on each change of an object's active state or of a component's enabled state.
        /// </summary>
        public static Action<GameObject, string> Changed;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float time, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static bool started;

        /// <summary>
        /// Empties the scene, with its pending Invokes and render settings, and sets the clock to 0.
        /// </summary>
        public static void NewScene()
        {
            objects.Clear();
            invokes.Clear();
            started = false;
            Time.time = 0;
            RenderSettings.fog = false;
            RenderSettings.fogDensity = 0;
        }

        /// <summary>
        /// Plays the scene up to the game time until, and on from there at the next call. The first
        /// frame calls Awake on each MonoBehaviour, then Start on each; every frame calls Update, then
        /// each Invoke that is due. A frame also falls on each Invoke's time and on until.
        /// </summary>
        public static void Play(float until)
        {
            if (!started)
            {
                started = true;
                foreach (MonoBehaviour behaviour in Behaviours(false))
                    Call(behaviour, "Awake");
                foreach (MonoBehaviour behaviour in Behaviours(true))
                    Call(behaviour, "Start");
                Frame();
            }
            while (Time.time < until)
            {
                Time.time = Math.Min(invokes.Select(i => i.time).Append(Time.time + FrameTime).Min(), until);
                Frame();
            }
        }

        static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours(true))
                Call(behaviour, "Update");
            while (invokes.Count > 0)
            {
                var next = invokes.OrderBy(i => i.time).First();
                if (next.time > Time.time)
                    break;
                invokes.Remove(next);
                Call(next.behaviour, next.method);
            }
        }

        static List<MonoBehaviour> Behaviours(bool enabledOnly) =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.behaviours).Where(b => b.enabled || !enabledOnly).ToList();

        /// <summary>
        /// Calls a script's method by name, public or private. As the engine does, an exception that it
        /// throws is written to standard error and play goes on.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message} ({behaviour.GetType().Name}.{method})");
            }
        }
    }
}
