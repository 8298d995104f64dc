using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    // Small helpers for building scene objects the way the Unity editor would have laid them out.
    public static class Build
    {
        private static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

        // The object at a slash path under parent (or among the roots), made with whatever is missing on the way.
        public static GameObject At(string path, GameObject parent = null)
        {
            GameObject current = parent;
            foreach (string part in path.Split('/'))
            {
                Transform found = current != null ? current.transform.Find(part) : FindRoot(part);
                if (found == null)
                {
                    GameObject made = new GameObject(part);
                    if (current != null)
                    {
                        made.transform.parent = current.transform;
                    }
                    else
                    {
                        roots[part] = made;
                    }
                    found = made.transform;
                }
                current = found.gameObject;
            }
            return current;
        }

        public static T Add<T>(string path, GameObject parent = null) where T : Component
        {
            return At(path, parent).AddComponent<T>();
        }

        public static Text Text(string path, GameObject parent = null)
        {
            GameObject go = At(path, parent);
            go.AddComponent<RectTransform>();
            return go.AddComponent<Text>();
        }

        public static GameObject Inactive(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        private static Transform FindRoot(string name)
        {
            GameObject root;
            return roots.TryGetValue(name, out root) && root != null ? root.transform : null;
        }
    }
}
