/*
 * Runs a press-and-hold mixing screen whose sprites are chosen by
 * GameManager.Instance.ItemColorSelect. Pressing starts squeeze tweens, and ChangeImage is reached
 * only when the needle rotation runs its full 3 seconds. PressingUp pauses those tweens and eases
 * everything back. ChangeImage counts completed holds: the first shows the second-stage sprites,
 * and later ones show the third stage and call BtnCall, which slides the end buttons in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Screen7 : MonoBehaviour {

    /// <summary>
    /// Indexed by ItemColorSelect - 1, so the selection is 1-based: a value of 1 reads element 0,
    /// and each array needs as many entries as the highest selection.
    /// </summary>
    public Sprite[] Frist, Second, Third;
    /// <summary>
    /// Counts completed needle rotations; ChangeImage picks the sprite stage from it and ResetItems
    /// sets it back to 0.
    /// </summary>
    int numPress = 0;
    /// <summary>
    /// Set on the first BtnCall so the ad is requested at most once per instance.
    /// </summary>
    bool showAds;
    void Start () {
        GameObject.Find("Hand").transform.DOLocalMove(new Vector3(1.5f, 3, 0), 1).OnComplete(ChangeLayer);
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = Frist[GameManager.Instance.ItemColorSelect-1];
    }

    /// <summary>
    /// Order 22 draws MBMix2 above lower orders; ChangeImage sets 20 and ResetItems 19, but the
    /// next hand-tween completion sets 22 again.
    /// </summary>
    void ChangeLayer()
    {
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 22;
    }
    void Update () {
		
	}

    /// <summary>
    /// Hands shrink over 1 s while MBMix1 flattens and the needle turns to -180 degrees over 3 s;
    /// releasing sooner lets PressingUp pause the needle before its OnComplete fires.
    /// </summary>
    public void Pressing()
    {
        GameObject.Find("Hand1").transform.DOScale(0.9f, 1).SetEase(Ease.Linear);
        GameObject.Find("Hand2").transform.DOScale(0.9f, 1).SetEase(Ease.Linear);
        GameObject.Find("MBMix1").transform.DOScaleY(0.4f, 3).SetEase(Ease.Linear);
        GameObject.Find("MBMix1").transform.DOScaleX(0.7f, 3).SetEase(Ease.Linear);
        GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0,-180f), 3).SetEase(Ease.Linear).OnComplete(ChangeImage);
        GameObject.Find("Hand").transform.DOLocalMove(new Vector3(1.5f, 1.75f, 0), 2);
    }
    /// <summary>
    /// Each tween is paused before its return tween starts, so the two do not drive one transform
    /// at once.
    /// </summary>
    public void PressingUp()
    {
        GameObject.Find("Hand").transform.DOPause();
        GameObject.Find("Hand").transform.DOLocalMove(new Vector3(1.5f, 3, 0), 0.8f);
        GameObject.Find("Hand1").transform.DOPause();
        GameObject.Find("Hand1").transform.DOScale(1, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("Hand2").transform.DOPause();
        GameObject.Find("Hand2").transform.DOScale(1, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("MBMix1").transform.DOPause();
        GameObject.Find("MBMix1").transform.DOScaleY(1, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("MBMix1").transform.DOScaleX(0.4f, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("Needle").transform.DOPause();
        GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0f), 1).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Worked through: the first completed hold makes numPress 1 and shows Second; the second makes
    /// it 2, and that hold and each later one show Third, hide MBMix2, send the hand to x 11.5 and
    /// call BtnCall.
    /// </summary>
    public void ChangeImage()
    {
        numPress++;
        if (numPress == 1)
        {
            GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = Second[GameManager.Instance.ItemColorSelect - 1];
            GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = Second[GameManager.Instance.ItemColorSelect - 1];
        }

        else
        {
            GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = Third[GameManager.Instance.ItemColorSelect - 1];
            GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = Third[GameManager.Instance.ItemColorSelect - 1];
            // ChangeLayer runs when this tween ends, after the order 20 set below, so the order
            // ends at 22 with the renderer still disabled.
            GameObject.Find("Hand").transform.DOLocalMove(new Vector3(11.5f, 3, 0), 1).OnComplete(ChangeLayer);
            GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 20;
            GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().enabled = false;
            BtnCall();

            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0f), 1).SetEase(Ease.Linear);



        }
    }
    /// <summary>
    /// Waits 1 s, enables every child renderer under MBMix5, waits 0.8 s more, then calls BtnCall.
    /// </summary>
    IEnumerator ShowSplash()
    {

        yield return new WaitForSeconds(1f);
        for (int i = 0; i < GameObject.Find("MBMix5").transform.childCount; i++)
        {
            GameObject.Find("MBMix5").transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }
        yield return new WaitForSeconds(.5f);

        yield return new WaitForSeconds(0.3f);
        BtnCall();

    }
    void BtnCall()
    {
        // Pausing first keeps a running squeeze tween from overriding the X scale restored to 0.4.
        GameObject.Find("MBMix1").transform.DOPause();
        GameObject.Find("MBMix1").transform.DOScaleX(0.4f, 0.5f).SetEase(Ease.Linear);

        // Buttons arrive staggered: RestBtn after 1.5 s, then Home, Rate and Back at 2.5, 3 and
        // 3.5 s.
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-3, -4, 0), .1f).SetDelay(1.5f);
        GameObject.Find("Home").transform.DOLocalMove(new Vector3(-1.5f, 1, 0), 1).SetDelay(2.5f);
        GameObject.Find("Rate").transform.DOLocalMove(new Vector3(0, 1, 0), 1).SetDelay(3f);
        GameObject.Find("Back").transform.DOLocalMove(new Vector3(1.5f, 1, 0), 1).SetDelay(3.5f);
        if (!showAds)
        {
            showAds = true;
            AdsHandler.Instance.ShowUnityAd();
        }
    }
    /// <summary>
    /// Restores the first stage: MBMix1 scale and sprite, RestBtn moved off to y -13, hand back at
    /// y 3, and numPress zeroed so the next completed hold shows Second.
    /// </summary>
    void ResetItems()
    {
        GameObject.Find("MBMix1").transform.DOScaleY(1, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("MBMix1").transform.DOScaleX(0.4f, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0, -13, 0), .1f);
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = Frist[GameManager.Instance.ItemColorSelect - 1];
        GameObject.Find("Hand").transform.DOLocalMove(new Vector3(1.5f, 3, 0), 1).OnComplete(ChangeLayer);
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 19;
        numPress = 0;
    }
   
    public void Home()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("MainMenuSlim");
    }

    public void Rate()
    {
        SoundManager.PlaySfx("SlimePunch");
        // Opens the Google Play page for this app's Application.identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void Back()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SlimeSelection");
    }

    public void NextActivity()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SMScene10Stratch");

    }
}
