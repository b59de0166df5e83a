// Stand-in for Unity's UnityEngine.CanvasRenderer: holds the alpha a Graphic cross-fades (no drawing).
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        private float m_Alpha = 1f;

        public float GetAlpha()
        {
            return m_Alpha;
        }

        public void SetAlpha(float alpha)
        {
            m_Alpha = alpha;
        }
    }
}
