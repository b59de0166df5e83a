// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic: colour and the cross-fade of the renderer alpha.
using System.Collections;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        private CanvasRenderer m_CanvasRenderer;
        private int m_TweenId;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null)
                        m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return m_CanvasRenderer;
            }
        }

        // Moves the renderer alpha (not color) to alpha over duration; a newer fade replaces a running one,
        // and an inactive graphic or a zero duration takes the end value at once.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            int id = ++m_TweenId;
            float start = canvasRenderer.GetAlpha();
            if (duration <= 0f || !gameObject.activeInHierarchy)
            {
                canvasRenderer.SetAlpha(alpha);
                return;
            }
            StartCoroutine(FadeAlpha(id, start, alpha, duration, ignoreTimeScale));
        }

        private IEnumerator FadeAlpha(int id, float start, float target, float duration, bool ignoreTimeScale)
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                if (id != m_TweenId)
                    yield break;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(start, target, Mathf.Clamp01(elapsed / duration)));
                yield return null;
            }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
