/*
 * Helpers that build scene objects. Each takes an optional parent, a local x/y position with z =
 * 0, and an active flag. Label and Text attach a text component with its initial text. Button adds
 * the BoxCollider that Host's click checks and a UIButtonMessage naming the method to call on
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Small builders for scene objects, as the engine's scene files would hold them.</summary>
    static class Make
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            // Position is always set as local, so x and y are relative to the parent when there is
            // one.
            go.transform.localPosition = new Vector3(x, y, 0);
            // Objects built with active = false, such as hidden panels, start switched off.
            go.SetActive(active);
            return go;
        }

        public static UILabel Label(string name, GameObject parent, string text = "")
        {
            UILabel label = Obj(name, parent).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        public static Text Text(GameObject go, string text = "")
        {
            Text t = go.AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A clickable object: a BoxCollider and a UIButtonMessage sending fn to target.</summary>
        public static GameObject Button(string name, GameObject parent, GameObject target, string fn)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<BoxCollider>();
            UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
            msg.target = target;
            msg.functionName = fn;
            return go;
        }
    }
}
