// Stand-in for Unity's engine components: 2D, animation and audio (state only, no rendering or sound device),
// and the asset side: Sprite, AudioClip, Resources, JsonUtility, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
        /// <summary>
        /// The size is fixed at one unit by one unit here; Unity works out a sprite's bounds from
        /// its texture rectangle and pixels per unit.
        /// </summary>
        public Bounds bounds => new Bounds { size = new Vector3(1, 1, 0) };
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float angularVelocity { get; set; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// This does nothing in this stub; Unity's ParticleSystem.Play starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class Camera : Behaviour { }

    public class AudioListener : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    // 時間つきのクリップとイベント（シーンを作る側が与える）
    public class Animator : Behaviour
    {
        class Clip { public string trigger; public float length; public (float time, string name)[] events; }
        List<Clip> clips = new List<Clip>();
        Clip current;
        float clock;
        int next;

        public float speed { get; set; } = 1;

        // trigger が null のクリップは有効になった時に始まる
        public Animator AddClip(string trigger, float length, params (float time, string name)[] events)
        {
            clips.Add(new Clip { trigger = trigger, length = length, events = events });
            return this;
        }

        public void SetTrigger(string name) => Play(clips.FirstOrDefault(c => c.trigger == name));

        void Play(Clip c)
        {
            if (c is null) return;
            current = c;
            clock = 0;
            next = 0;
        }

        internal override void Enabled() => Play(clips.FirstOrDefault(c => c.trigger is null));

        internal override void Tick(float dt)
        {
            if (current is null) return;
            clock += dt * speed;
            var c = current;
            while (current == c && next < c.events.Length && c.events[next].time <= clock)
                gameObject.SendMessage(c.events[next++].name);
            if (current == c && clock >= c.length) current = null;
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float left, delay;
        List<(AudioClip clip, float left)> shots = new List<(AudioClip, float)>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying => !paused && (playing || shots.Count > 0);

        internal override Component Copy()
        {
            var c = (AudioSource)base.Copy();
            c.shots = new List<(AudioClip, float)>();
            return c;
        }

        public void Play()
        {
            playing = clip is not null;
            paused = false;
            delay = 0;
            left = clip?.length ?? 0;
        }

        public void PlayDelayed(float delay)
        {
            Play();
            this.delay = delay;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // The volumeScale argument is ignored here; in Unity it scales the one-shot's volume.
            if (clip is not null) shots.Add((clip, clip.length));
        }

        public void Pause() => paused = playing || shots.Count > 0;
        public void UnPause() => paused = false;

        public void Stop()
        {
            playing = paused = false;
            shots.Clear();
        }

        // 聞こえているクリップ（Host の sound）
        public IEnumerable<(AudioClip clip, bool loop)> Sounding()
        {
            if (paused) yield break;
            if (playing && delay <= 0) yield return (clip, loop);
            foreach (var s in shots) yield return (s.clip, false);
        }

        internal override void Tick(float dt)
        {
            if (paused) return;
            if (playing && delay > 0) delay -= dt;
            else if (playing && !loop && (left -= dt) <= 0) playing = false;
            shots = shots.Select(s => (s.clip, s.left - dt)).Where(s => s.Item2 > 0).ToList();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                var file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                var so = (T)JsonUtility.FromJson(File.ReadAllText(file), typeof(T));
                so.name = Path.GetFileName(path);
                return so;
            }
            // Any path that is not a ScriptableObject gives a cached placeholder named after the
            // path, even if no asset exists; Unity's Resources.Load returns null when nothing is
            // found.
            return (T)Placeholder(typeof(T), path);
        }

        public static Object Load(string path) => Placeholder(typeof(AudioClip), path);

        // 敵のシートは立ち絵とやられ絵の二枚
        public static T[] LoadAll<T>(string path) where T : Object =>
            new[] { (T)Placeholder(typeof(T), path + "_0"), (T)Placeholder(typeof(T), path + "_1") };

        /// <summary>
        /// This does nothing in this stub; Unity's version unloads unreferenced assets and returns
        /// an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        // 絵も音も無い：パス名の空の置き物
        static Object Placeholder(Type type, string path)
        {
            if (!assets.TryGetValue(path, out var o) || !type.IsInstanceOfType(o))
                assets[path] = o = type == typeof(Sprite) ? new Sprite(path) : new AudioClip(path);
            return o;
        }
    }

    public static class JsonUtility
    {
        // Unity と同じく public フィールドだけ
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    ti =>
                    {
                        if (ti.Kind != JsonTypeInfoKind.Object) return;
                        // Private fields marked with SerializeField are not included here, whereas
                        // Unity's JsonUtility serializes them too.
                        for (int i = ti.Properties.Count - 1; i >= 0; i--)
                            if (ti.Properties[i].AttributeProvider is PropertyInfo) ti.Properties.RemoveAt(i);
                    }
                }
            }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        internal static object FromJson(string json, Type type)
        {
            try { return JsonSerializer.Deserialize(json, type, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> data;
        static string loadedFrom;
        static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Data
        {
            get
            {
                if (data is null || loadedFrom != File_)
                {
                    loadedFrom = File_;
                    data = File.Exists(File_)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_))
                        : new Dictionary<string, string>();
                }
                return data;
            }
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Data[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(Data));
        }
    }
}
