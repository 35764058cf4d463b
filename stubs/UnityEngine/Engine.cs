// Stand-in for Unity's player loop, which the example drives (it is not Unity's API): each Frame calls the scripts'
// life cycle by reflection, as Unity does, runs physics, mouse events and coroutines, and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<GameObject> prefabs = new List<GameObject>();
        static readonly List<MonoBehaviour> waiting = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static GameObject pressed;
        internal static string nextScene, sceneName = "";
        internal static double time, fixedTime;
        static int frame;

        // The input of the next frame, set by the example: it lasts one frame, but the mouse position stays.
        public static Touch[] Touches = new Touch[0];
        public static Vector3 MousePosition;
        public static bool MouseDown, MouseUp;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        // Takes a built object out of the scene: a prefab, or an asset that Resources.Load finds by name.
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform))
            {
                t.gameObject.live = false;
                objects.Remove(t.gameObject);
            }
            prefabs.Add(prefab);
            return prefab;
        }

        internal static Object Load(string name)
        {
            return prefabs.LastOrDefault(p => p.name == name);
        }

        public static void Frame()
        {
            frame++;
            // Time advances by exactly one sixtieth of a second per frame, so frame 30 gives time
            // 0.5. Unity's time follows the real clock instead.
            time = frame / 60.0;
            List<MonoBehaviour> all = Started();
            // The fixed step is always 0.02 seconds here, whereas Unity uses Time.fixedDeltaTime,
            // which defaults to 0.02 but can be changed. A frame lasts less than one step, so each
            // frame runs zero or one: frame 1 (time 0.0167) runs none, and frame 2 (time 0.0333)
            // runs one and leaves fixedTime at 0.02.
            while (fixedTime + 0.02 <= time + 1e-9)
            {
                fixedTime += 0.02;
                CallStarted(all, "FixedUpdate");
                foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>(false))
                    body.Step(0.02f);
            }
            if (MouseDown)
            {
                Vector2 point = Camera.main.ScreenToWorldPoint(MousePosition);
                Collider hit = Physics.Pick<Collider>(point, c => c.size);
                Collider2D hit2D = Physics.Pick<Collider2D>(point, c => c.size);
                pressed = (hit == null || hit2D != null && hit2D.transform.position.z < hit.transform.position.z ? (Component)hit2D : hit)?.gameObject;
                pressed?.SendMessage("OnMouseDown");
            }
            if (MouseUp && pressed != null)
            {
                pressed.SendMessage("OnMouseUp");
                pressed = null;
            }
            CallStarted(all, "Update");
            foreach (Coroutine routine in coroutines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(routine);
                else if (frame > routine.frame && time >= routine.resume - 1e-6)
                    Step(routine);
            }
            foreach (GameObject go in doomed.ToList())
                DestroyNow(go);
            doomed.Clear();
            Touches = new Touch[0];
            MouseDown = MouseUp = false;
            Keys.Clear();
            if (nextScene != null)
            {
                LoadScene();
                Started();
            }
        }

        // Start, before a behaviour's first Update.
        static List<MonoBehaviour> Started()
        {
            List<MonoBehaviour> all = Object.FindObjectsOfType<MonoBehaviour>(true).ToList();
            foreach (MonoBehaviour behaviour in all.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            return all;
        }

        static void CallStarted(List<MonoBehaviour> all, string name)
        {
            foreach (MonoBehaviour behaviour in all.Where(b => b.started && Running(b)).ToList())
                Call(behaviour, name);
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // A load, at the end of the frame, destroys the scene's objects but the DontDestroyOnLoad ones; the example
        // builds the new scene in sceneLoaded, and its objects wake once all their fields are set, as after Unity
        // reads a scene file.
        static void LoadScene()
        {
            sceneName = nextScene;
            nextScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList())
                DestroyNow(go);
            Console.WriteLine("scene " + sceneName);
            loading = true;
            SceneManager.Loaded(sceneName);
            loading = false;
            foreach (MonoBehaviour behaviour in waiting.ToList())
                Wake(behaviour, true);
            waiting.Clear();
        }

        static IEnumerable<Transform> Tree(Transform root)
        {
            return new[] { root }.Concat(root.children.SelectMany(Tree)).ToList();
        }

        internal static List<MonoBehaviour> Behaviours(GameObject root)
        {
            return Tree(root.transform).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            if (loading)
                waiting.Add(behaviour);
            else
                Wake(behaviour, true);
        }

        // Awake and OnEnable when a behaviour first becomes active, OnEnable and OnDisable after that.
        internal static void Wake(MonoBehaviour behaviour, bool on)
        {
            if (!behaviour.gameObject.live || on && !behaviour.gameObject.activeInHierarchy)
                return;
            if (on && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.enabled)
                    Call(behaviour, "OnEnable");
            }
            else if (behaviour.awoken && behaviour.enabled)
                Call(behaviour, on ? "OnEnable" : "OnDisable");
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed)
                return;
            foreach (MonoBehaviour behaviour in Behaviours(root).Where(b => b.gameObject.activeInHierarchy))
                Wake(behaviour, false);
            foreach (MonoBehaviour behaviour in Behaviours(root).Where(b => b.awoken))
                Call(behaviour, "OnDestroy");
            foreach (Transform t in Tree(root.transform))
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(t.gameObject);
            }
            root.transform.SetParent(null, false);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object inside))
                            field.SetValue(component, inside);
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            Behaviours(copy).ForEach(Added);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform)
                CloneTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            return method;
        }

        // Calls a script's method by name, as Unity's messages do; an IEnumerator one runs as a coroutine.
        // An exception is printed and the frame goes on, as in Unity's console.
        internal static void Call(MonoBehaviour target, string name, object value = null)
        {
            MethodInfo method = Method(target.GetType(), name);
            if (method == null)
                return;
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine)
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message + " in " + coroutine.owner.GetType().Name);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a Coroutine or
            // IEnumerator included, resumes it on the next frame, whereas Unity waits for a
            // yielded coroutine to finish and honours WaitForEndOfFrame and WaitForFixedUpdate.
            coroutine.resume = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }
    }
}
