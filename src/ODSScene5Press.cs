/*
 * Runs a press scene: the player picks an item and presses the power button, and the press crushes
 * the item and pays out coins. PressingitemSelection stores the 1-based item number, shows its
 * sprite and enables the press. HydrolicPress then starts a tween whose completion callback,
 * HydrolicBackGlass for item 5 or HydrolicBack otherwise, shows the broken sprite, reveals the
 * Back and Replay controls and calls Blast, which spawns coin prefabs and adds 100 coins. Start
 * opens the side bar and subscribes a coin sound to CoinSystem's increase event, and OnDestroy
 * removes it. Objects are looked up by name each time, so the scene must hold Hydrolic, PressItem,
 * PowerBtn, Bar, Back, Replay and CoinSet.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ODSScene5Press : MonoBehaviour
{

    public Sprite[] PowerBtn;
    bool isSelectBall;
    public GameObject PanelBtn;
    public Sprite[] PaneBarBtnImage;
    bool barOnOff;
    public GameObject CoinPreFab;
    GameObject genInstance;
    public Sprite[] PressItemImages;
    public Sprite[] PressItemBreakImages;
    /// <summary>
    /// Selected item, 1-based: both sprite arrays are indexed at ItemNumber - 1, so item 3 uses
    /// element 2.
    /// </summary>
    private int ItemNumber;
    /// <summary>
    /// Used by index: 1 when pressing, 2 on selection, 3 for the glass break.
    /// </summary>
    public AudioClip[] mySceneSoundClip;
    void Start()
    {
        PanelBarInOut();
        // Paired with the removal in OnDestroy so that a destroyed scene object stops receiving
        // the static event.
        CoinSystem.OnIncreaseAmount += CoinSystem_OnIncreaseAmount;
    }
    private void CoinSystem_OnIncreaseAmount()
    {
        SoundManager.PlaySfx("Coin2", 2f);
    }
    void OnDestroy()
    {
        CoinSystem.OnIncreaseAmount -= CoinSystem_OnIncreaseAmount;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void HydrolicPress()
    {
        // Does nothing until PressingitemSelection has set isSelectBall.
        if (isSelectBall == true)
        {
            GameObject.Find("PowerBtn").GetComponent<cs2dButton>().enabled = false;

            // Item 5 takes the glass path: the press stops at local y 2.5 after 4 seconds,
            // HydrolicBackGlass runs, and the item gets no squash tweens.
            if (ItemNumber == 5)
            {
                GameObject.Find("Hydrolic").transform.DOLocalMoveY(2.5f, 4).SetEase(Ease.Linear).OnComplete(HydrolicBackGlass);
            }
            else
            {
               // The press reaches y 0 at 8 seconds. The item shrinks to 0.2 in Y between 3 and 8
               // seconds and widens to 1.3 in X between 4 and 8 seconds, so both finish when
               // HydrolicBack fires.
               GameObject.Find("Hydrolic").transform.DOLocalMoveY(0, 8).SetEase(Ease.Linear).OnUpdate(HydroclicSteps).OnComplete(HydrolicBack);
               GameObject.Find("PressItem").transform.DOScaleY(0.2f, 5).SetDelay(3).SetEase(Ease.Linear);
               GameObject.Find("PressItem").transform.DOScaleX(1.3f, 4).SetDelay(4).SetEase(Ease.Linear) ;

            }
            GameObject.Find("PowerBtn").GetComponent<SpriteRenderer>().sprite = PowerBtn[1];
            SoundManager.PlaySfxClip(mySceneSoundClip[1]);
            ActiveBarturnOff();

        }
    }

    /// <summary>
    /// Ends the normal press: shakes the camera, sends the press back up to 3.67, swaps in the
    /// broken sprite, slides Back and Replay to y -1 and pays out through Blast.
    /// </summary>
    void HydrolicBack()
    {
        Camera.main.transform.DOShakeRotation(1f,5,4,5);
        DOTween.Pause(GameObject.Find("Hydrolic").transform);
        GameObject.Find("Hydrolic").transform.DOLocalMoveY(3.67f, 1);
        GameObject.Find("PressItem").GetComponent<SpriteRenderer>().sprite = PressItemBreakImages[ItemNumber-1];
        GameObject.Find("PressItem").transform.DOScale(new Vector2(1,0.7f),1);
        GameObject.Find("Back").transform.DOLocalMoveY(-1, 1).SetEase(Ease.Linear);
        GameObject.Find("Replay").transform.DOLocalMoveY(-1,1).SetEase(Ease.Linear);
        GameObject.Find("PressItem").transform.DOScaleX(1, 0.2f).SetEase(Ease.Linear);
        Blast();
    }
    void HydrolicBackGlass()
    {
        // Like HydrolicBack, but with a one-vibrato shake and an extra sound. It also hides the
        // shadow and moves the press to y 0 over 4 seconds instead of raising it.
        Camera.main.transform.DOShakeRotation(1f, 5, 1, 5);
        PlayIndependentSound(mySceneSoundClip[3]);
        DOTween.Pause(GameObject.Find("Hydrolic").transform);
        GameObject.Find("PShadow").GetComponent<SpriteRenderer>().enabled=false;
        GameObject.Find("Hydrolic").transform.DOLocalMoveY(0, 4);
        GameObject.Find("PressItem").GetComponent<SpriteRenderer>().sprite = PressItemBreakImages[ItemNumber - 1];
        GameObject.Find("PressItem").transform.DOScale(new Vector2(1, 0.7f), 1);
        GameObject.Find("Back").transform.DOLocalMoveY(-1, 1).SetEase(Ease.Linear);
        GameObject.Find("Replay").transform.DOLocalMoveY(-1, 1).SetEase(Ease.Linear);
        GameObject.Find("PressItem").transform.DOScaleX(1, 0.2f).SetEase(Ease.Linear);
        Blast();
    }
    void HydroclicSteps()
    {
        // Runs on every update of the 8-second tween but acts only when the whole local position
        // equals zero, so x and z must also be 0. It then sets the unbroken item sprite again.
        if (GameObject.Find("Hydrolic").transform.localPosition == Vector3.zero)
        {
            GameObject.Find("PressItem").GetComponent<SpriteRenderer>().sprite = PressItemImages[ItemNumber - 1];
        }
    }
    public void PanelBarInOut()
    {
        // Alternates on each call. The first call, from Start, rewinds Bar, plays Bar2 and sets
        // button sprite 0; the next plays Bar1 with sprite 1.
        if (barOnOff == false)
        {
            PanelBtn.GetComponent<Image>().sprite = PaneBarBtnImage[0];
            GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DORewind();
            GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DOPlayById("Bar2");
            barOnOff = true;
            Debug.Log("In");
        }
        else if (barOnOff == true)
        {
            PanelBtn.GetComponent<Image>().sprite = PaneBarBtnImage[1];
            GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DOPlayById("Bar1");
            barOnOff = false;
            Debug.Log("out");
        }
    }

    void ActiveBarturnOff()
    {
        // Plays Bar1 without changing barOnOff, then hides the panel button so the bar can no
        // longer be toggled.
        GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DOPlayById("Bar1");
        PanelBtn.SetActive(false);
    }
    
    void Blast()
    {
        // Spawns five half-scale coins at the CoinSet origin, each jumping in 0.8 seconds to a
        // random local point with x in -3..3 and y in -2..-1, then adds 100 coins.
        for (int i = 0; i < 5; i++)
        {
            genInstance = Instantiate(CoinPreFab, Vector2.zero, Quaternion.identity, GameObject.Find("CoinSet").transform);
            genInstance.transform.localScale = new Vector2(0.5f,0.5f);
            genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, 3f), Random.Range(-2f, -1f)), 2, 1, 0.8f).SetEase(Ease.OutBounce);
        }
        Debug.Log("Blast call");
        CoinSystem.IncreaseCoin(100);

    }
    /// <summary>
    /// Expects a 1-based number: num 1 shows element 0 of PressItemImages.
    /// </summary>
    public void PressingitemSelection(int num)
    {
        ItemNumber = num;
        GameObject.Find("PressItem").GetComponent<SpriteRenderer>().sprite = PressItemImages[num-1];
        GameObject.Find("PressItem").transform.DOLocalMoveX(0, 1).SetEase(Ease.Linear);
        isSelectBall = true;
        // Ten yoyo loops of 0.3 seconds pulse the button to 1.2 and back, giving five out-and-back
        // cycles over 3 seconds.
        GameObject.Find("PowerBtn").transform.DOScale(1.2f,0.3f).SetLoops(10,LoopType.Yoyo);
        SoundManager.PlaySfxClip(mySceneSoundClip[2]);
    }

    void BackToSelection()
    {
        // Loads the selection scene by name; ReplayTheGame instead reloads whichever scene is
        // active.
        SceneManager.LoadScene("ODSScene2");
    }

    void ReplayTheGame()
    {
       SceneManager.LoadScene(SceneManager.GetActiveScene().name) ;
    }
    /// <summary>
    /// Plays a clip on a new GameObject that lives for exactly the clip's length.
    /// </summary>
    public void PlayIndependentSound(AudioClip clip)
    {
        // create a new GO
        GameObject GO = new GameObject(); // our temporary sound gameobject

        // add an audio source and set it up
        GO.AddComponent<AudioSource>();
        GO.GetComponent<AudioSource>().clip = clip;
        GO.GetComponent<AudioSource>().Play();// play the selected audio clip
        // StartCoroutine by name passes one argument, so the object and the float length are
        // packed into an object array that the coroutine unboxes.
        StartCoroutine("destroyEfxIndependentGO", new object[] { GO, GO.GetComponent<AudioSource>().clip.length });
    }
    IEnumerator destroyEfxIndependentGO(object[] parms)
    {
        float time = (float)parms[1];
        yield return new WaitForSeconds(time);
        Destroy((GameObject)parms[0]); // destroy the object
    }

}
