// Stand-in for the game engine (UnityEngine), not the engine itself: camera, raycast, colliders,
// GUI elements, audio, materials, textures and web downloads, as far as the game's scripts use them.
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The vertical field of view is fixed at 60 degrees, which is Unity's default, and unlike
        /// Unity there is no fieldOfView to change it.
        /// </summary>
        static readonly float tanHalfFieldOfView = (float)Math.Tan(Math.PI / 6);
        static float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Engine.components.OfType<Camera>()
            .FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x / Screen.width * 2 - 1) * tanHalfFieldOfView * aspect,
                (position.y / Screen.height * 2 - 1) * tanHalfFieldOfView, 1);
            return new Ray { origin = transform.position, direction = (transform.rotation * local).normalized };
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((l.x / (l.z * tanHalfFieldOfView * aspect) + 1) / 2 * Screen.width,
                (l.y / (l.z * tanHalfFieldOfView) + 1) / 2 * Screen.height, l.z);
        }
    }

    public static class Physics
    {
        // The nearest enabled collider of an active object, each an axis-aligned box of size 1 around its position.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (var c in Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy))
            {
                var p = c.transform.position;
                float[] centre = { p.x, p.y, p.z };
                float near = 0, far = nearest;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float low = centre[i] - 0.5f, high = centre[i] + 0.5f;
                    if (direction[i] == 0)
                    {
                        if (origin[i] < low || origin[i] > high) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    // Only collider is filled in; point, normal and distance keep their default
                    // values, unlike Unity, which sets them for the hit.
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
        public int fontSize;
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture2D texture;
        public Rect pixelInset;

        // The element's screen rect: its position in screen fractions plus the pixel inset.
        public bool HitTest(Vector3 screenPosition)
        {
            var p = transform.position;
            float x = p.x * Screen.width + pixelInset.x, y = p.y * Screen.height + pixelInset.y;
            return screenPosition.x >= x && screenPosition.x < x + pixelInset.width
                && screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        double startedAt = double.MinValue;

        public bool isPlaying => clip != null && Time.real - startedAt < clip.length;

        public void Play()
        {
            // Play and PlayOneShot only print the clip's name and volume, unlike Unity, which
            // plays the sound.
            startedAt = Time.real;
            Engine.Output.WriteLine(FormattableString.Invariant($"music: {clip?.name} volume {volume}"));
        }

        public void PlayOneShot(AudioClip oneShot) => Engine.Output.WriteLine(FormattableString.Invariant($"sound: {oneShot?.name} volume {volume}"));
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Texture2D : Object
    {
        internal byte[] bytes;
        public Texture2D(string name) { this.name = name; }
    }

    // A real HTTP GET, started at once; a coroutine that yields it resumes when it is done.
    public class WWW
    {
        readonly string url;
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            this.url = url;
            download = Get(url);
        }

        static async Task<byte[]> Get(string url)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                return await client.GetByteArrayAsync(url).ConfigureAwait(false);
        }

        public bool isDone => download.IsCompleted;
        public string error => download.IsFaulted ? download.Exception.GetBaseException().Message : download.IsCanceled ? "timed out" : null;
        public string text => download.IsCompletedSuccessfully ? Encoding.UTF8.GetString(download.Result) : "";
        /// <summary>
        /// The downloaded bytes are stored as they are; unlike Unity, no image is decoded from
        /// them.
        /// </summary>
        public Texture2D texture => new Texture2D(url) { bytes = download.IsCompletedSuccessfully ? download.Result : null };
    }
}
