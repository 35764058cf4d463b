/*
 * Runs a ball-cutting scene in stages: choose a ball, squish it, then drag scissors onto it to
 * cut. SquishBallSelection loads matching sprites for the ball, its squished form and the cut
 * spot, and moves the next-step control into view. ScissorCalling then clears isSquish, which
 * opens the squish and drag steps. While isSquish is false, SquishBallDown and SquishBallUp fade
 * the squished sprite in and out, and Update lets a touch with two or more fingers drag the
 * scissor. Dropping the scissor in the target area sets isSquish again and starts
 * ScissorAnimation, which plays the cut, reveals Back and Replay and pays out through Blast. Start
 * opens the side bar and subscribes a coin sound that OnDestroy removes.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ODSScene6Squish : MonoBehaviour
{
    public ImageSet ballsImage;
    public ImageSet ballSquishImage;
    public ImageSet ballCutSquishImage;
    private Vector3 Pos;
    /// <summary>
    /// Gate for the cut step. It is true from Start until ScissorCalling, false while the scissor
    /// can be dragged, and true again once the scissor lands in the cut area.
    /// </summary>
    private bool isSquish;
    public Sprite[] ScissorImages;
    public GameObject CuttingText;
    public GameObject PanelBtn;
    public Sprite[] PaneBarBtnImage;
    bool barOnOff;
    public GameObject CoinPreFab;
    GameObject genInstance;
    /// <summary>
    /// Used by index: 0 for the squish fade, 1 on selection, 3 and 4 during the cut.
    /// </summary>
    public AudioClip[] mySceneSoundClip;
    void Start()
    {
        PanelBarInOut();
        // Set before any input is read, so Update ignores touches until ScissorCalling clears it.
        isSquish = true;
        Debug.Log("isSquish "+isSquish);
        CuttingText.SetActive(false);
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
        if (isSquish == false)
        {
            Debug.Log("isSquish " + isSquish);
            // Needs at least two fingers. The drag position always comes from the second touch,
            // whichever touch is being handled.
            if (Input.touchCount > 1)
            {
                Touch[] touches = Input.touches;

                foreach (Touch t in touches)
                {
                    // The ray is tested against 3D colliders within 100 units, so Scissor needs a
                    // 3D collider to be dragged.
                    Ray ray = Camera.main.ScreenPointToRay(t.position);
                    RaycastHit hit;

                    Pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                    // Keeps the dragged scissor at z -2, the same depth it returns to on release.
                    Pos.z = -2;
                    Collider2D hitCollider;
                    hitCollider = Physics2D.OverlapPoint(new Vector2(Pos.x, Pos.y));
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        switch (t.phase)
                        {
                            case TouchPhase.Began:
                                // Pausing tweens on Scissor stops the pulse and move started by
                                // SquishBallDown, so the drag controls its position.
                                if (hit.collider.name == "Scissor")
                                {
                                    Debug.Log("Here is the name " + hit.collider.name);
                                    DOTween.Pause(GameObject.Find("Scissor").transform);
                                }
                                break;
                            case TouchPhase.Moved:
                                if (hit.collider.name.Equals("Scissor"))
                                {
                                    hit.collider.gameObject.transform.position = Pos;

                                    // Drop area in local space is x in (-4, 0) and y in (-2, 0),
                                    // bounds excluded. For example, local (-2, -1) snaps the
                                    // scissor to world (-2.5, -0.3) with z 0 and starts the cut.
                                    if (hit.transform.localPosition.x > -4)
                                    {
                                        if (hit.transform.localPosition.x < 0)
                                        {
                                            if (hit.transform.localPosition.y > -2)
                                            {
                                                if (hit.transform.localPosition.y < 0)
                                                {
                                                    Debug.Log("In Area");
                                                    hit.collider.gameObject.transform.position = new Vector2(-2.5f, -0.3f);
                                                    // Setting isSquish here stops Update from handling
                                                    // touches on later frames, so the cut does not start
                                                    // again.
                                                    isSquish = true;
                                                    CuttingText.SetActive(false);
                                                    StartCoroutine(ScissorAnimation());
                                                }
                                            }
                                        }
                                    }
                                }

                                break;
                            case TouchPhase.Ended:
                                {
                                    if (hit.collider.name.Equals("Scissor"))
                                    {
                                        // Lifting a finger over the scissor outside the drop area
                                        // returns it to (-1, 3, -2).
                                        hit.collider.gameObject.transform.position = new Vector3(-1, 3, -2);
                                    }
                                }
                                break;
                        }
                    }
                }
            }

        }
    }
    /// <summary>
    /// Timeline: at 0.5 s ScissorImages[1] shows with a sound, at 0.7 s image 0, and at 0.9 s image
    /// 1. At 1.1 s the spot grows and the scissor slides to local x -10 with another sound. At 1.6
    /// s Ball2 fades out and Ball1 halves in height, and at 2.1 s Back and Replay slide in and
    /// coins pay out.
    /// </summary>
    IEnumerator ScissorAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Scissor").GetComponent<SpriteRenderer>().sprite = ScissorImages[1];
        SoundManager.PlaySfxClip(mySceneSoundClip[3]);
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("Scissor").GetComponent<SpriteRenderer>().sprite = ScissorImages[0];
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("Scissor").GetComponent<SpriteRenderer>().sprite = ScissorImages[1];
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("Spot").transform.DOScale(1, 1);
        GameObject.Find("Scissor").GetComponent<SpriteRenderer>().sprite = ScissorImages[0];
        GameObject.Find("Scissor").transform.DOLocalMove(new Vector3(-10,0),1).SetEase(Ease.Linear);
        SoundManager.PlaySfxClip(mySceneSoundClip[4]);
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Ball2").GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetEase(Ease.Linear);
        GameObject.Find("Ball1").transform.DOScaleY(0.5f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Back").transform.DOLocalMoveY(-1, 1).SetEase(Ease.Linear);
        GameObject.Find("Replay").transform.DOLocalMoveY(-1, 1).SetEase(Ease.Linear);
        Blast();

    }
    /// <summary>
    /// Acts only during the cut step. When the 1-second fade of Ball2 to full opacity completes,
    /// CompleteBall shows the cutting prompt. The scissor moves to local (0, 3.7) in 0.5 s and,
    /// after a 1 s delay, pulses through eight 0.2 s yoyo loops, while Hint slides away to x 12.
    /// </summary>
    void SquishBallDown()
    {
        if (isSquish == false)
        {
            GameObject.Find("Ball2").GetComponent<SpriteRenderer>().DOFade(1, 1).SetEase(Ease.Linear).OnComplete(CompleteBall);
            SoundManager.PlaySfxClip(mySceneSoundClip[0]);
            GameObject.Find("Scissor").transform.DOScale(0.8f, 0.2f).SetLoops(8, LoopType.Yoyo).SetDelay(1);
            GameObject.Find("Scissor").transform.DOLocalMove(new Vector3(0, 3.7f, 0), 0.5f).SetEase(Ease.Linear);
            GameObject.Find("Hint").transform.DOLocalMoveX(12, 1).SetEase(Ease.Linear);
        }
    }
    void CompleteBall()
    {
        CuttingText.SetActive(true);
    }
    /// <summary>
    /// Pausing Ball2's renderer tweens halts a fade still in progress, so CompleteBall does not
    /// fire. The ball then fades back out and the prompt is hidden.
    /// </summary>
    void SquishBallUp()
    {
        if (isSquish == false)
        {
            DOTween.Pause(GameObject.Find("Ball2").GetComponent<SpriteRenderer>());
            GameObject.Find("Ball2").GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetEase(Ease.Linear);
            CuttingText.SetActive(false);

        }

    }
    /// <summary>
    /// num is 1-based and indexes all three ImageSets at num - 1, so the sets must share one order:
    /// num 2 uses element 1 of each.
    /// </summary>
    public void SquishBallSelection(int num)
    {
        GameObject.Find("Ball1").GetComponent<SpriteRenderer>().sprite = ballsImage.Images[num-1];
        GameObject.Find("Ball2").GetComponent<SpriteRenderer>().sprite = ballSquishImage.Images[num - 1];
        GameObject.Find("Spot").GetComponent<SpriteRenderer>().sprite = ballCutSquishImage.Images[num-1];
        GameObject.Find("Ball1").transform.DOLocalJump(new Vector3(0, 0), 2, 1, 0.8f).SetEase(Ease.Linear);
        GameObject.Find("NextActive").transform.DOLocalMove(new Vector3(-1, 2.5f, 0), 1).SetEase(Ease.Linear);
        SoundManager.PlaySfxClip(mySceneSoundClip[1]);
    }

    /// <summary>
    /// Starts the cut step: moves NextActive off to x 11, clears isSquish so that Update reads
    /// touches and SquishBallDown/Up respond, closes the bar, and brings Hint to the origin.
    /// </summary>
    void ScissorCalling()
    {
        GameObject.Find("NextActive").transform.DOLocalMove(new Vector3(11, 2.5f, 0), 1).SetEase(Ease.Linear);
        isSquish = false;
        ActiveBarturnOff();
        GameObject.Find("Hint").transform.DOLocalMove(Vector3.zero, 1).SetEase(Ease.Linear);


    }
    /// <summary>
    /// Alternates on each call. The first call, from Start, rewinds Bar, plays Bar2 and sets button
    /// sprite 0; the next plays Bar1 with sprite 1.
    /// </summary>
    public void PanelBarInOut()
    {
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

    /// <summary>
    /// Closes the bar with Bar1, leaves barOnOff unchanged and hides the panel button.
    /// </summary>
    void ActiveBarturnOff()
    {
        GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DOPlayById("Bar1");
        PanelBtn.SetActive(false);
    }
    /// <summary>
    /// Five half-scale coins spawn at the CoinSet origin and jump in 0.8 s to random local points
    /// with x in -3..3 and y in -2..-1; then 100 coins are added.
    /// </summary>
    void Blast()
    {
        for (int i = 0; i < 5; i++)
        {
            genInstance = Instantiate(CoinPreFab, Vector2.zero, Quaternion.identity, GameObject.Find("CoinSet").transform);
            genInstance.transform.localScale = new Vector2(0.5f, 0.5f);
            genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, 3f), Random.Range(-2f, -1f)), 2, 1, 0.8f).SetEase(Ease.OutBounce);
        }
        Debug.Log("Blast call");
        CoinSystem.IncreaseCoin(100);

    }


    void BackToSelection()
    {
        SceneManager.LoadScene("ODSScene2");
    }

   /// <summary>
   /// Reloads the active scene by its name, so Start sets isSquish to true and the flow begins
   /// again.
   /// </summary>
   void ReplayTheGame()
    { 
    SceneManager.LoadScene(SceneManager.GetActiveScene().name) ;
    }

}
