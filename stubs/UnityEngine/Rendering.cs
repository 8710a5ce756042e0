// Stand-in for the Unity engine: renderers, materials, sprites, textures, camera and screen (values held, nothing drawn).
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 }

    public enum SpriteDrawMode { Tiled }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        [SerializeField] private Material _material;
        [System.NonSerialized] private bool _ownMaterial;

        /// <summary>This renderer's own material: a copy of the shared one made on first read.</summary>
        public Material material
        {
            get
            {
                if (!_ownMaterial)
                {
                    _material = _material != null ? new Material(_material) : new Material();
                    _ownMaterial = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _ownMaterial = true;
            }
        }

        public Material sharedMaterial
        {
            get { return _material; }
            set
            {
                _material = value;
                _ownMaterial = false;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteDrawMode drawMode;
        public Vector2 size = Vector2.one;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        internal Material(Material source)
        {
            name = source.name;
            foreach (var pair in source._floats) _floats[pair.Key] = pair.Value;
        }

        public void SetFloat(string propertyName, float value)
        {
            _floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float value;
            return _floats.TryGetValue(propertyName, out value) ? value : 0f;
        }
    }

    public class Sprite : Object
    {
        private Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // Every argument is ignored in this stub, so the sprite holds no texture, rect or
            // pivot, unlike Unity's Sprite.Create.
            return new Sprite();
        }
    }

    public class Texture2D : Object
    {
        private readonly byte[] _rgb;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            // The format and mipChain arguments are ignored in this stub, which always holds three
            // bytes per pixel and no mipmaps.
            _rgb = new byte[width * height * 3];
        }

        public int width { get; }
        public int height { get; }

        /// <summary>Nothing is drawn, so the screen is the main camera's background colour (black without a camera or a level).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Camera camera = Camera.main;
            Color c = camera != null ? camera.backgroundColor : Color.black;
            byte r = toByte(c.r), g = toByte(c.g), b = toByte(c.b);
            for (int y = destY; y < destY + (int)source.height && y < height; y++)
                for (int x = destX; x < destX + (int)source.width && x < width; x++)
                {
                    int i = (y * width + x) * 3;
                    _rgb[i] = r;
                    _rgb[i + 1] = g;
                    _rgb[i + 2] = b;
                }
        }

        private static byte toByte(float channel)
        {
            return (byte)System.Math.Round(System.Math.Clamp(channel, 0f, 1f) * 255);
        }

        /// <summary>
        /// This does nothing in this stub, while Unity uploads the changed pixels to the GPU here.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToJPG(int quality)
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(_rgb, width, height, ColorComponents.RedGreenBlue, stream, quality);
                return stream.ToArray();
            }
        }
    }

    public class Font : Object
    {
    }

    public class TextMesh : Component
    {
        public string text;
        public int fontSize;
        public Color color = Color.white;
        public bool richText = true;
        public Font font;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;
        public float orthographicSize = 5f;

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Host.findAll<Camera>())
                    if (camera.enabled && camera.CompareTag("MainCamera")) return camera;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            // This stub treats the camera as orthographic and unrotated, while Unity projects
            // through the camera's own projection and rotation, perspective by default.
            float scale = Screen.height / (2f * orthographicSize);
            return new Vector3((position.x - cam.x) * scale + Screen.width / 2f,
                (position.y - cam.y) * scale + Screen.height / 2f, position.z - cam.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            // As in WorldToScreenPoint, this stub ignores the camera's projection mode and
            // rotation, unlike Unity.
            float scale = 2f * orthographicSize / Screen.height;
            return new Vector3((position.x - Screen.width / 2f) * scale + cam.x,
                (position.y - Screen.height / 2f) * scale + cam.y, cam.z + position.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>Stand-in for the device's screen size.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
