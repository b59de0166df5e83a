/*
 * Toggles the alpha of the mJump image with DOTween. It fades the image in when it is fully
 * transparent; otherwise it fades it out and then deactivates this object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UI_Fade : MonoBehaviour {
    public GameObject mJump;
    void Start () {
	
	}
    public void SetJumpColorA()
    {
        if (mJump.GetComponent<UnityEngine.UI.Image>().color.a <= 0)
        {
            // Fades in over 0.3 seconds and keeps the image's colour channels.
            DOTween.To(() => mJump.GetComponent<UnityEngine.UI.Image>().color, a => mJump.GetComponent<UnityEngine.UI.Image>().color = a, new Color(mJump.GetComponent<UnityEngine.UI.Image>().color.r, mJump.GetComponent<UnityEngine.UI.Image>().color.g, mJump.GetComponent<UnityEngine.UI.Image>().color.b, 1), 0.3f);

        }
        else
        {
            DOTween.To(() => mJump.GetComponent<UnityEngine.UI.Image>().color, a => mJump.GetComponent<UnityEngine.UI.Image>().color = a, new Color(mJump.GetComponent<UnityEngine.UI.Image>().color.r, mJump.GetComponent<UnityEngine.UI.Image>().color.g, mJump.GetComponent<UnityEngine.UI.Image>().color.b, 0), 0.2f);
            StartCoroutine(DoFade());
        }
    }
    /// <summary>
    /// Waits 0.3 seconds, longer than the 0.2-second fade out, before hiding the object.
    /// </summary>
    IEnumerator DoFade()
    {
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
