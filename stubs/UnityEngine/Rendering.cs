// Stand-in for the Unity engine (UnityEngine), not the engine: only the members that the project's
// scripts, the player, the example and the tests call, behaving as ../shared/standin.md says.
// This file: assets, renderers, cameras, lights, animation, audio, physics and their settings.
// Nothing is drawn: values are stored and read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly string[] sKnown = { "Standard", "Diffuse", "Unlit/Texture", "UI/Default" };
        private static readonly Dictionary<string, Shader> sLoaded = new Dictionary<string, Shader>();

        private Shader() { }

        /// <summary>
        /// The shaders that the stand-in knows by name; null for any other name.
        /// </summary>
        public static Shader Find(string name)
        {
            // Only these four names resolve in this stub, unlike Unity, which finds any shader in
            // the build or loaded at run time.
            if (Array.IndexOf(sKnown, name) < 0)
                return null;
            if (!sLoaded.TryGetValue(name, out var shader) || !shader)
                sLoaded[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT1 = 10 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// mipChain is ignored in this stub, unlike Unity, where it decides whether the texture
        /// gets mipmap levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is dropped in this stub, unlike Unity, which keeps it as the depth
        /// buffer's bit count.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int vertexCount { get { return vertices.Length; } }
        public Color[] colors { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        /// <summary>
        /// Centred on the object's world position, as large as its world scale.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool updateWhenOffscreen { get; set; }
        public SkinQuality quality { get; set; }
    }

    public class CanvasRenderer : Component { }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// The outermost Canvas above this one, or this one.
        /// </summary>
        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                    root = t.GetComponent<Canvas>() ?? root;
                return root;
            }
        }

        public bool isRootCanvas { get { return rootCanvas == this; } }
    }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000;
        public bool orthographic { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
        }
    }

    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public class Light : Behaviour
    {
        public LightShadows shadows { get; set; }
    }

    public class LightmapData { }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300;
    }

    public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
    }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class Animator : Behaviour
    {
        public AnimatorCullingMode cullingMode { get; set; }
    }

    public class Animation : Behaviour { }
    public class AudioSource : Behaviour { }
    public class Terrain : Behaviour { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshCollider : Collider { }

    public struct Ray
    {
        /// <summary>
        /// The direction is stored as given in this stub, unlike Unity, whose Ray normalizes it.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }
    public struct RaycastHit { }

    /// <summary>
    /// No geometry: a cast or an overlap hits every enabled collider whose layer is in the mask,
    /// and so nothing for the mask 0. A cast without a direction hits nothing.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static Collider[] InMask(int layerMask)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
        }

        private static Collider[] Cast(Ray ray, int layerMask)
        {
            var d = ray.direction;
            return d.x == 0 && d.y == 0 && d.z == 0 ? new Collider[0] : InMask(layerMask);
        }

        /// <summary>
        /// maxDistance, radius and position are ignored in this stub, unlike Unity, where they
        /// limit what a query reaches. The hits returned here carry no point or collider.
        /// </summary>
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Cast(ray, layerMask).Length > 0; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[Cast(ray, layerMask).Length]; }
        public static bool SphereCast(Ray ray, float radius, float maxDistance, int layerMask) { return Cast(ray, layerMask).Length > 0; }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask) { return new RaycastHit[Cast(ray, layerMask).Length]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return InMask(layerMask); }
    }

    public class AsyncOperation { }

    public static class Resources
    {
        /// <summary>
        /// Destroys the meshes, materials and textures that no renderer, mesh filter, camera,
        /// Graphic or used material refers to, active or not.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            // Assets are destroyed at once, before the call returns, unlike Unity, where the
            // unload runs asynchronously and the AsyncOperation reports its progress.
            var live = Object.sLive.ToArray();
            var used = new HashSet<Object>();
            foreach (var obj in live)
            {
                if (obj is Renderer renderer) used.UnionWith(renderer.sharedMaterials);
                if (obj is MeshFilter filter) used.Add(filter.sharedMesh);
                if (obj is Camera camera) used.Add(camera.targetTexture);
                if (obj is UI.Graphic graphic) used.Add(graphic.material);
            }
            foreach (var mat in used.OfType<Material>().ToArray())
                used.Add(mat.mainTexture);
            foreach (var obj in live)
                if ((obj is Mesh || obj is Material || obj is Texture) && !used.Contains(obj))
                    obj.DestroyNow();
            return new AsyncOperation();
        }
    }
}
