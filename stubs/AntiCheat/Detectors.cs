// Stands in for Anti-Cheat Toolkit's detectors (CodeStage.AntiCheat.Detectors). StartDetection puts the detector
// on a hidden object that the engine's frame loop updates; the callback fires once, and only when a cheat is
// measured: SpeedHackDetector when the game clock (Time.time) runs ahead of the wall clock,
// InjectionDetector when an assembly is loaded that the game did not ship (neither a platform assembly nor a file
// beside the game's own).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    public abstract class ActDetectorBase : MonoBehaviour
    {
        protected Action onDetection;
        bool detected;

        protected static T Create<T>(Action callback) where T : ActDetectorBase
        {
            var go = new GameObject("Anti-Cheat Toolkit Detectors");
            DontDestroyOnLoad(go);
            T detector = go.AddComponent<T>();
            detector.onDetection = callback;
            return detector;
        }

        protected void OnCheatingDetected()
        {
            if (detected) return;
            detected = true;
            if (onDetection != null) onDetection();
        }
    }

    public class SpeedHackDetector : ActDetectorBase
    {
        const float interval = 1f;          // seconds of wall time between checks
        const float threshold = 0.5f;       // seconds the game clock may gain on the wall clock per check
        const int maxFalsePositives = 3;    // gains tolerated before the callback
        const int coolDown = 30;            // clean checks that forgive the gains

        readonly Stopwatch wall = Stopwatch.StartNew();
        float lastGame;
        double lastWall;
        int falsePositives, cleanChecks;

        public static void StartDetection(Action callback)
        {
            SpeedHackDetector d = Create<SpeedHackDetector>(callback);
            d.lastGame = Time.time;
        }

        void Update()
        {
            double nowWall = wall.Elapsed.TotalSeconds;
            if (nowWall - lastWall < interval) return;
            float nowGame = Time.time;
            double gain = (nowGame - lastGame) - (nowWall - lastWall);
            lastGame = nowGame;
            lastWall = nowWall;
            if (gain > threshold)
            {
                cleanChecks = 0;
                if (++falsePositives > maxFalsePositives) OnCheatingDetected();
            }
            else if (++cleanChecks >= coolDown)
            {
                falsePositives = 0;
            }
        }
    }

    public class InjectionDetector : ActDetectorBase
    {
        readonly Queue<Assembly> loaded = new Queue<Assembly>();
        HashSet<string> shipped;

        public static void StartDetection(Action callback)
        {
            InjectionDetector d = Create<InjectionDetector>(callback);
            d.shipped = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string tpa = AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") as string;
            if (tpa != null) d.shipped.UnionWith(tpa.Split(Path.PathSeparator));
            d.shipped.UnionWith(Directory.GetFiles(AppContext.BaseDirectory, "*.dll"));
            AppDomain.CurrentDomain.AssemblyLoad += d.OnAssemblyLoad;
            lock (d.loaded)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) d.loaded.Enqueue(a);
        }

        void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            lock (loaded) loaded.Enqueue(args.LoadedAssembly);
        }

        // Assemblies that shipped code builds in memory (Reflection.Emit) are not counted; one loaded from bytes is.
        void Update()
        {
            lock (loaded)
            {
                while (loaded.Count > 0)
                {
                    Assembly a = loaded.Dequeue();
                    if (a.IsDynamic) continue;
                    if (string.IsNullOrEmpty(a.Location) || !shipped.Contains(Path.GetFullPath(a.Location)))
                    {
                        AppDomain.CurrentDomain.AssemblyLoad -= OnAssemblyLoad;
                        OnCheatingDetected();
                        return;
                    }
                }
            }
        }
    }
}
