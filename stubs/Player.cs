// Stand-in de l'hôte Unity : joue les images (Time, Start, FixedUpdate, Update, invokes,
// coroutines) et envoie les messages d'activation. C'est la part que le lecteur Unity tient ;
// l'exemple et les tests s'en servent pour faire tourner la scène. Ce n'est pas le moteur.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Player
    {
        public const float FixedStep = 0.02f;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double next, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static int frame;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool QuitRequested { get; internal set; }

        // vide la scène et remet le temps à zéro
        public static void Clear()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            invokes.Clear();
            held.Clear();
            time = 0;
            frame = 0;
            QuitRequested = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FixedStep); i > 0; i--) Step();
        }

        // tient la touche pendant une image
        public static void Hold(KeyCode key)
        {
            held.Add(key);
            Step();
            held.Remove(key);
        }

        public static void Step()
        {
            time += FixedStep;
            frame++;
            var live = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken && Alive(b)).ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "FixedUpdate");
            foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "Update");
            foreach (var call in invokes.ToList())
            {
                if (call.next > time + 1e-6 || !call.owner.gameObject.activeInHierarchy || !invokes.Remove(call)) continue;
                invokes.Add((call.owner, call.method, call.next + call.rate, call.rate));
                Send(call.owner, call.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && frame >= c.resumeFrame && time + 1e-6 >= c.resumeTime) Advance(c);
        }

        static bool Alive(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static Coroutine StartCoroutine(Coroutine c)
        {
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.resumeFrame = frame + 1;
            c.resumeTime = c.routine.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) => invokes.Add((owner, method, time + delay, rate));
        internal static void RemoveInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && i.method == method);

        // Awake une seule fois, puis OnEnable si le composant est actif
        internal static void Activate(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        // envoie les messages du sous-arbre dont l'état actif dans la hiérarchie a changé
        internal static void Refresh(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now == go.notified) return;
            go.notified = now;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (now) Activate(b);
                else if (b.awoken && b.enabled) Send(b, "OnDisable");
            }
            if (!now) coroutines.RemoveAll(c => c.owner.gameObject == go);
            foreach (Transform child in go.transform) Refresh(child.gameObject);
        }

        // appelle la méthode sans paramètre de ce nom, privée comprise ; une exception est
        // écrite sur la console et l'image continue, comme dans l'éditeur
        internal static void Send(Behaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            try { m?.Invoke(b, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{b.GetType().Name}.{name}: {e.InnerException}"); }
        }
    }
}
