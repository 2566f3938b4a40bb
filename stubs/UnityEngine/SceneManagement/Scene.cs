// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a handle on a scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public readonly struct Scene
    {
        private readonly SceneData _data;

        internal Scene(SceneData data)
        {
            _data = data;
        }

        internal SceneData Data => _data;

        public bool isLoaded => _data is { Loaded: true };

        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (var gameObject in Engine.Objects)
            {
                if (gameObject.SceneData == _data && gameObject.transform.parent == null) roots.Add(gameObject);
            }
            return roots.ToArray();
        }
    }
}
