// The frame call of this Unity stand-in: what the engine's player loop does each frame. It
// advances Time, finishes pending scene loads, sends Start, Update and LateUpdate to the running
// behaviours, and carries out the destroys that are due. Tests and stubs/UnityPlayer call it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        /// <summary>
        /// Unlike Unity, where deltaTime is measured from the real clock, each call here advances
        /// time by exactly the given amount, 1/60 s by default, however long the frame really took.
        /// </summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            SceneManagement.SceneManager.FinishLoads();

            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] running = behaviours.ToArray();
            foreach (MonoBehaviour b in running)
            {
                if (b.Running && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in running)
            {
                if (b.Running && b.started)
                {
                    b.Send("Update");
                }
            }
            foreach (MonoBehaviour b in running)
            {
                if (b.Running && b.started)
                {
                    b.Send("LateUpdate");
                }
            }

            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    if (!d.Key.destroyed)
                    {
                        d.Key.DestroyNow();
                    }
                }
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f)
            {
                RunFrame();
            }
        }
    }
}
