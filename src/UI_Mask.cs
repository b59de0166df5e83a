/*
 * Drives a full-screen fade image. Start hides the mask image and makes the fade image
 * transparent. The public methods start coroutines that wait a delay and then cross-fade the fade
 * image's alpha to black or back.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UI_Mask : MonoBehaviour
{
    public Image mImageMask;
    public Image mImageFade;
    float mDelayTime = 0.52f;

    // Use this for initialization
    void Start()
    {
        mImageMask.gameObject.SetActive(false);
        mImageFade.CrossFadeAlpha(0f, 0.1f, false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowHideMask(bool _show)
    {
    }

    public void BlackMaskFadeInOut(float _mDelayTime)
    {
        Debug.LogError("-BlackMaskFadeInOut--");
        // The delay is kept in a field that a running coroutine reads at each wait, so a later
        // call changes it for fades already in progress.
        mDelayTime = _mDelayTime;
        StartCoroutine(StartFadeInOut());
    }

    public void BlackMaskFadeOut(float _mDelayTime)
    {
        mDelayTime = _mDelayTime;
        StartCoroutine(StartFadeOut());
    }
    public void BlacMaskFadeInForCrash()
    {
        // Fades to black over 0.2 seconds at once, with no delay and no fade back.
        mImageFade.CrossFadeAlpha(1f, 0.2f, false);
    }

    IEnumerator StartFaceIn()
    {
        yield return new WaitForSeconds(mDelayTime);
        mImageFade.CrossFadeAlpha(1f, 0.1f, false);
    }

    IEnumerator StartFadeOut()
    {

        yield return new WaitForSeconds(mDelayTime);
        mImageFade.CrossFadeAlpha(0f, 0.1f, false);

    }
    /// <summary>
    /// Example with a delay of 0.5: the image turns black over 0.3 seconds starting at 0.5 seconds,
    /// and clears over 0.1 seconds starting at 1.0 second.
    /// </summary>
    IEnumerator StartFadeInOut()
    {
        yield return new WaitForSeconds(mDelayTime);
        mImageFade.CrossFadeAlpha(1f, 0.3f, false);

        yield return new WaitForSeconds(mDelayTime);
        mImageFade.CrossFadeAlpha(0f, 0.1f, false);

    }
}
