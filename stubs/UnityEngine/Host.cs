// Stand-in for the Unity engine (not Unity itself): the frame loop that the host drives. The first
// frame calls Awake on every behaviour, then Start; coroutines run at once up to their first yield
// and resume after WaitForSeconds of game time, or in the next frame on anything else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int initialized, frameCount;
        static double time;
        public static bool quitRequested;

        internal static void Register(MonoBehaviour behaviour) => behaviours.Add(behaviour);

        internal static Coroutine Run(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public static void Frame()
        {
            int count = behaviours.Count;
            for (int i = initialized; i < count; i++)
                Call(behaviours[i], "Awake");
            for (int i = initialized; i < count; i++)
                Call(behaviours[i], "Start");
            initialized = count;
            // Coroutines started in this frame are appended and wait for the next one.
            for (int i = 0; i < coroutines.Count; i++)
            {
                Coroutine c = coroutines[i];
                if (!c.done && c.stepFrame < frameCount && time >= c.resumeAt)
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
            time += Time.deltaTime;
            frameCount++;
        }

        // Runs frames for this much game time.
        public static void Wait(float seconds)
        {
            for (double end = time + seconds; time < end && !quitRequested;)
                Frame();
        }

        // Empties the scene, the clock and the input, for a new scene.
        public static void Clear()
        {
            behaviours.Clear();
            coroutines.Clear();
            initialized = frameCount = 0;
            time = 0;
            quitRequested = false;
            Input.Clear();
            EventSystem.current.pointerOverUI = false;
        }

        static void Call(MonoBehaviour behaviour, string message) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        // As in Unity, an exception ends that coroutine alone and is logged.
        static void Step(Coroutine c)
        {
            c.stepFrame = frameCount;
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
                c.done = true;
            }
            if (!c.done)
                c.resumeAt = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : time;
        }
    }
}
