// Stand-in for UnityEngine.ParticleSystem, its module structs, ParticleSystemRenderer, ParticleCollisionEvent and
// ParticlePhysicsExtensions: no particles exist; the system keeps its play state and the module values set on it
// (the module structs write through to their system, as Unity's do).
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal T Get<T>(string key, T fallback) => values.TryGetValue(key, out var v) ? (T)v : fallback;
        internal void Set(string key, object value) => values[key] = value;

        public bool isPlaying { get; private set; } = true;
        public bool isStopped => !isPlaying;
        public bool isPaused { get; private set; }
        /// <summary>
        /// The time set here is only stored. It does not seek the playback and does not advance
        /// while playing, whereas Unity's time moves forward as the system runs.
        /// </summary>
        public float time { get; set; }
        public int particleCount => 0;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public RotationOverLifetimeModule rotationOverLifetime => new RotationOverLifetimeModule(this);
        public CollisionModule collision => new CollisionModule(this);

        public void Play() => Play(true);
        /// <summary>
        /// withChildren is ignored in this stub, so only this system changes state. Unity also
        /// plays, stops or pauses child particle systems when it is true.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { isPlaying = false; isPaused = false; }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { isPlaying = false; isPaused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }

        public struct MinMaxCurve
        {
            /// <summary>
            /// In this stub constant, constantMin and constantMax are three separate fields, and
            /// setting one leaves the others alone. In Unity, constant reads and writes the same
            /// value as constantMax, and a mode field chooses which values apply.
            /// </summary>
            public float constant;
            public float constantMin;
            public float constantMax;
            public MinMaxCurve(float constant) { this.constant = constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color;
            public Color colorMin;
            public Color colorMax;
            public MinMaxGradient(Color color) { this.color = colorMin = colorMax = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            // src/ assigns Color32 values straight to startColor.
            public static implicit operator MinMaxGradient(Color32 color) => new MinMaxGradient(color);
        }

        public struct MainModule
        {
            private readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => ps.Get("main.startColor", new MinMaxGradient(Color.white)); set => ps.Set("main.startColor", value); }
            public MinMaxCurve startSize { get => ps.Get("main.startSize", new MinMaxCurve(1f)); set => ps.Set("main.startSize", value); }
            public MinMaxCurve startSpeed { get => ps.Get("main.startSpeed", new MinMaxCurve(5f)); set => ps.Set("main.startSpeed", value); }
            public MinMaxCurve startLifetime { get => ps.Get("main.startLifetime", new MinMaxCurve(5f)); set => ps.Set("main.startLifetime", value); }
            public float simulationSpeed { get => ps.Get("main.simulationSpeed", 1f); set => ps.Set("main.simulationSpeed", value); }
            public float duration { get => ps.Get("main.duration", 5f); set => ps.Set("main.duration", value); }
            public bool loop { get => ps.Get("main.loop", true); set => ps.Set("main.loop", value); }
            public int maxParticles { get => ps.Get("main.maxParticles", 1000); set => ps.Set("main.maxParticles", value); }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.Get("emission.enabled", true); set => ps.Set("emission.enabled", value); }
            public MinMaxCurve rateOverTime { get => ps.Get("emission.rateOverTime", new MinMaxCurve(10f)); set => ps.Set("emission.rateOverTime", value); }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.Get("shape.enabled", true); set => ps.Set("shape.enabled", value); }
            public Vector3 scale { get => ps.Get("shape.scale", Vector3.one); set => ps.Set("shape.scale", value); }
            public float radius { get => ps.Get("shape.radius", 1f); set => ps.Set("shape.radius", value); }
        }

        public struct RotationOverLifetimeModule
        {
            private readonly ParticleSystem ps;
            internal RotationOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.Get("rotationOverLifetime.enabled", false); set => ps.Set("rotationOverLifetime.enabled", value); }
        }

        public struct CollisionModule
        {
            private readonly ParticleSystem ps;
            internal CollisionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.Get("collision.enabled", false); set => ps.Set("collision.enabled", value); }
            public void SetPlane(int index, Transform transform) => ps.Set("collision.plane" + index, transform);
            public Transform GetPlane(int index) => ps.Get<Transform>("collision.plane" + index, null);
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 velocity { get; internal set; }
    }

    public static class ParticlePhysicsExtensions
    {
        /// <summary>No particles fly here, so no collision events exist: the list is emptied.</summary>
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            return 0;
        }
    }
}
