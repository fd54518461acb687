// Stand-in for the Unity engine (not Unity's code): what the editor and the player loop would do,
// for the example host and the tests: the settings, the frame loop, input, the text renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every call made to the device side, one line each.</summary>
        public static IReadOnlyList<string> DeviceCalls { get { return Device.calls; } }
        /// <summary>Exceptions thrown by scripts, which the engine logs and goes on.</summary>
        public static IReadOnlyList<string> Errors { get { return Engine.errors; } }


        static string Setting(string name) { return Environment.GetEnvironmentVariable(name); }

        /// <summary>
        /// A fresh engine, with the settings read again: STANDIN_PREFS (the PlayerPrefs file),
        /// STANDIN_PARAMS (the online parameters file), STANDIN_LANGUAGE, STANDIN_SEED,
        /// STANDIN_RESOURCES (the Resources folder).
        /// </summary>
        public static void Reset()
        {
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.destroyQueue.Clear(); Engine.errors.Clear();
            Physics.Reset();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; physicsTime = 0;
            Application.targetFrameRate = -1;
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.mousePosition = Vector3.zero;
            QuitRequested = false;
            Device.calls.Clear(); Device.answers.Clear(); Device.receiver = null; Device.onlineParams.Clear();
            Social.user = new Social.LocalUser(); Social.reported.Clear();
            ReadSettings();
        }

        internal static void ReadSettings()
        {
            PlayerPrefs.values = null;
            PlayerPrefs.file = Setting("STANDIN_PREFS") ?? "playerprefs.txt";
            Resources.folder = Setting("STANDIN_RESOURCES") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            Application.systemLanguage = Enum.TryParse(Setting("STANDIN_LANGUAGE"), true, out SystemLanguage language) ? language : SystemLanguage.English;
            Random.source = int.TryParse(Setting("STANDIN_SEED"), out int seed) ? new System.Random(seed) : new System.Random();
            Device.paramsFile = Setting("STANDIN_PARAMS");
        }

        static double physicsTime;

        /// <summary>
        /// One frame of 1 / targetFrameRate seconds: the Start of new behaviours, device answers, physics steps (FixedUpdate, then
        /// collision and trigger messages), Update, LateUpdate, then the destroys of the frame.
        /// </summary>
        public static void Frame()
        {
            float frame = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 0.02f;
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live()) if (b.enabled) Engine.StartUp(b);
            Device.Deliver();
            for (physicsTime += Time.deltaTime; physicsTime >= Time.fixedDeltaTime - 1e-6; physicsTime -= Time.fixedDeltaTime)
            {
                Engine.Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Engine.Broadcast("Update");
            Engine.Broadcast("LateUpdate");
            Input.down.Clear(); Input.up.Clear();
            Engine.FlushDestroys();
        }

        public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && Input.held.Add(key)) Input.down.Add(key);
            if (!pressed && Input.held.Remove(key)) Input.up.Add(key);
        }
        public static void SetTouch(Vector2 position) { Input.mousePosition = position; }

        /// <summary>The app goes to the background (true) or comes back.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in Live()) Engine.Send(b, "OnApplicationPause", paused);
            foreach (var b in Live()) Engine.Send(b, "OnApplicationFocus", !paused);
        }

        /// <summary>The app ends: OnApplicationQuit, and the preferences are written.</summary>
        public static void Quit()
        {
            foreach (var b in Live()) Engine.Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static Behaviour[] Live() { return Engine.behaviours.Where(b => b && b.awoken && b.gameObject.activeInHierarchy).ToArray(); }

        /// <summary>Runs a host action as the engine runs a script: an exception is logged, not thrown.</summary>
        public static void Run(Action action) { Engine.Guard(action); }

        /// <summary>Only a test's own call signs the stand-in social user in.</summary>
        public static void SignInSocialUser(string userName) { Social.user.authenticated = true; Social.user.userName = userName; }

        /// <summary>
        /// Fills each unset serialized Component or GameObject field of a script with a new child of
        /// that name (with the component added), as a scene built in the editor would have it.
        /// </summary>
        public static void Wire(Component script)
        {
            for (var t = script.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
                    bool unityType = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    if (!serialized || !unityType || f.FieldType.IsAbstract || (Object)f.GetValue(script)) continue;
                    var child = script.transform is RectTransform ? new GameObject(f.Name, typeof(RectTransform)) : new GameObject(f.Name);
                    child.transform.AttachTo(script.transform);
                    object value = f.FieldType == typeof(GameObject) ? child
                        : typeof(Transform).IsAssignableFrom(f.FieldType) ? child.transform : (object)child.AddComponent(f.FieldType);
                    f.SetValue(script, value);
                    if (value is MonoBehaviour m) Wire(m);
                }
        }

        /// <summary>
        /// The stand-in renderer: each active UI text, image and field, then each active ball (a
        /// rigidbody with a sphere) with its position, scale, face and colour.
        /// </summary>
        public static string Render()
        {
            var text = new StringBuilder();
            foreach (var root in Engine.objects.Where(o => o && o.transform.parent == null && o.activeInHierarchy).ToArray())
                RenderUI(root, root.name, text);
            foreach (var ball in Engine.objects.Where(o => o && o.activeInHierarchy && o.GetComponent<Rigidbody>() && o.GetComponent<SphereCollider>()))
            {
                var materials = ball.GetComponentsInChildren<Renderer>().Where(r => !(r is TrailRenderer)).Select(r => r.material).ToArray();
                var face = materials.Select(m => m.mainTexture).FirstOrDefault(x => x != null);
                var colour = materials.SelectMany(m => m.colors.Values).Select(c => (Color?)c).FirstOrDefault();
                text.AppendLine(string.Format("ball {0} at {1} scale {2:F2} face {3} colour {4}", ball.name, ball.transform.position,
                    ball.transform.lossyScale.x, face == null ? "-" : face.name, colour.HasValue ? colour.ToString() : "-"));
            }
            return text.ToString();
        }

        static void RenderUI(GameObject go, string path, StringBuilder text)
        {
            foreach (var c in go.components)
            {
                if (c is UI.Text t && t.text.Length > 0) text.AppendLine("text  " + path + ": " + t.text);
                if (c is UI.Image i) text.AppendLine("image " + path + ": " + (i.sprite == null ? "-" : i.sprite.name) + " " + i.color);
                if (c is UI.InputField f) text.AppendLine("field " + path + ": [" + f.text + "]");
                if (c is UI.Button) text.AppendLine("button " + path);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) RenderUI(child.gameObject, path + "/" + child.name, text);
        }
    }
}
