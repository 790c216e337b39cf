// Stand-in for UnityEngine's screen UI (GUIElement, GUITexture, GUIText, TextMesh, GUI) and Camera/Ray
// (engine replacement; Unity is not available here). Nothing is drawn; state and hit tests only.
using System;

namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        internal virtual Rect inset => new Rect(0f, 0f, 0f, 0f);

        // Screen rect: position as a fraction of the screen, localScale times the screen size, plus pixelInset.
        public bool HitTest(Vector3 screenPosition)
        {
            float w = Screen.width, h = Screen.height;
            Vector3 p = transform.position, s = transform.localScale;
            Rect i = inset;
            var r = new Rect(p.x * w - s.x * w / 2f + i.x, p.y * h - s.y * h / 2f + i.y, s.x * w + i.width, s.y * h + i.height);
            return r.Contains(screenPosition);
        }
    }

    public class GUITexture : GUIElement
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
        internal override Rect inset => pixelInset;
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public static class GUI
    {
        // True when the mouse button is released inside the rect (GUI y runs top-down) this frame.
        public static bool Button(Rect position, string text)
        {
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    // Orthographic: the view is orthographicSize * 2 world units high, aspect times that wide.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        public float pixelWidth => Screen.width;
        public float pixelHeight => Screen.height;
        public RenderTexture targetTexture { get; set; }

        public void Render() { }

        // First enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in World.objects)
                {
                    if (go.destroyed || !go.activeInHierarchy || !(go.GetComponent(typeof(Camera)) is Camera c) || !c.enabled) continue;
                    if (go.tag == "MainCamera") return c;
                    first = first ?? c;
                }
                return first;
            }
        }

        // Starts at the screen point in the camera's plane and goes along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float hh = orthographicSize, hw = hh * aspect;
            Transform t = transform;
            Vector3 o = t.position + t.right * ((position.x / Screen.width * 2f - 1f) * hw)
                        + t.up * ((position.y / Screen.height * 2f - 1f) * hh);
            return new Ray(o, t.forward);
        }

        // Pixels from the bottom left; z is the distance along the camera's forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hh = orthographicSize, hw = hh * aspect;
            return new Vector3((d.x / hw + 1f) / 2f * Screen.width, (d.y / hh + 1f) / 2f * Screen.height, d.z);
        }
    }
}
