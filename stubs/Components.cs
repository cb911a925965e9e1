// Stand-in for the engine's (UnityEngine) built-in components: box colliders, the camera, audio,
// text meshes, GUI textures and the immediate-mode GUI. There is no renderer: what is set is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>Where the ray enters this collider's box, within maxDistance.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Bounds box = bounds;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] center = { box.center.x, box.center.y, box.center.z };
            float[] size = { box.size.x, box.size.y, box.size.z };
            float enter = 0f, leave = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float min = center[i] - size[i] / 2f, max = center[i] + size[i] / 2f;
                if (Math.Abs(direction[i]) < 1e-9f)
                {
                    if (origin[i] < min || origin[i] > max) return false;
                    continue;
                }
                float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
                if (enter > leave) return false;
            }
            hitInfo.transform = transform;
            hitInfo.distance = enter;
            hitInfo.point = ray.origin + ray.direction * enter;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Component
    {
        internal bool enabled = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in World.Behaving<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                eye.y + (position.y - 0.5f) * 2f * orthographicSize, eye.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 0f));
            return new Ray(origin, new Vector3(0f, 0f, 1f));
        }
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>Made by the host: there are no sound files here.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Keeps what it plays: the clips started on it, in order.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = clip;
            if (clip) played.Add(clip);
        }

        public void Pause() { isPlaying = false; }

        public void Stop() { isPlaying = false; }

        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public TextAlignment alignment;
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    public class GUISkin : Object
    {
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Matrix4x4 matrix;

        /// <summary>
        /// Draws nothing here; Unity draws a box on screen.
        /// </summary>
        public static void Box(Rect position, string text)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing here, unlike Unity's editor gizmo.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
