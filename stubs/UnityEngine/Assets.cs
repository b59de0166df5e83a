// Stand-in for the engine's assets: Texture, Texture2D, TextAsset, AudioClip, Material and the renderers
// that hold a material. There is no rendering: a texture is a blank placeholder with a size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        internal TextAsset(string text) { m_Text = text; }
        public string text { get { return m_Text; } }
        public override string ToString() { return m_Text; }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Material(string shaderName) { name = shaderName; }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }
        public Texture mainTexture { get; set; }
        public void SetColor(string name, Color value) { }
    }

    public class Renderer : Component
    {
        Material m_Material;
        [System.NonSerialized] bool m_OwnMaterial;
        // as in the engine, the first read gives this renderer its own copy of the material it shares
        public Material material
        {
            get
            {
                if (!m_OwnMaterial)
                {
                    m_Material = m_Material != null ? new Material(m_Material) : new Material("Default-Material");
                    m_OwnMaterial = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_OwnMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}
