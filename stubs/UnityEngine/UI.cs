// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems), not the engine: only
// the members that the project's scripts, the example and the tests call.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private static Material sDefaultMaterial;
        private Material mMaterial;

        public bool raycastTarget { get; set; } = true;

        /// <summary>
        /// Its own material if one was set, else the default UI material that all share.
        /// </summary>
        public Material material
        {
            get
            {
                if (mMaterial != null) return mMaterial;
                if (!sDefaultMaterial) sDefaultMaterial = new Material(Shader.Find("UI/Default"));
                return sDefaultMaterial;
            }
            set { mMaterial = value; }
        }
    }

    public class Text : Graphic { }
    public class GraphicRaycaster : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
