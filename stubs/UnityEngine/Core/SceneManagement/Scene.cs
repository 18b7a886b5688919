// Stand-in for Unity's UnityEngine.SceneManagement.Scene: the loaded scene (name, build index) and its root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal const int DontDestroyHandle = -1;
        readonly int handle;

        internal Scene(string name, int buildIndex, int handle)
        {
            this.name = name;
            this.buildIndex = buildIndex;
            this.handle = handle;
        }

        internal static Scene DontDestroyScene => new Scene("DontDestroyOnLoad", -1, DontDestroyHandle);

        public string name { get; }
        public int buildIndex { get; }
        public bool isLoaded => handle != 0 && (handle == DontDestroyHandle || handle == Engine.activeSceneHandle);
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => handle != 0;

        /// <summary>
        /// Gives an empty array for a scene that is not loaded, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            if (!isLoaded) return list.ToArray();
            bool ddol = handle == DontDestroyHandle;
            foreach (var g in Engine.roots)
                if (!g.destroyed && g.dontDestroy == ddol) list.Add(g);
            return list.ToArray();
        }

        public override bool Equals(object other) => other is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
    }
}
