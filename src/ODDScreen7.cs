/*
 * Runs a slime-tapping screen. The player picks a slime color, which sets a 1-based
 * SlimeSelectValue used to index several parallel sprite arrays. The side panel slides in and out
 * through DOTween animations on the "Bar" object. Once tapping is enabled (isClickSpawn), touches
 * that hit objects named Box1–Box4 spawn colored blobs under "JelClickSet", raise the shared count
 * and fill the progress bar. A touch arriving at the count limit clears the blobs, shrinks the big
 * slime and scatters slime pieces through Blast. Scene objects are located by name with
 * GameObject.Find, so each named object must exist and be active when its step runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class ODDScreen7 : MonoBehaviour
{
    public Sprite[] BowlColorLayer;
    /// <summary>
    /// Blobs spawned from Box1–Box3 take ColorSpriteClick and blobs from Box4 take
    /// FrontColorSpriteClick, both at index SlimeSelectValue - 1, so each array needs at least as
    /// many entries as the highest color number passed to SlimeColorSeletion.
    /// </summary>
    public Sprite[] ColorSpriteClick,FrontColorSpriteClick;
    /// <summary>
    /// Prefab spawned for every counted tap; it must carry a SpriteRenderer because its sprite and
    /// color are set right after Instantiate.
    /// </summary>
    public GameObject clickIns;

    /// <summary>
    /// Indexed by SlimeSelectValue - 1, both for the big slime in SlimeColorSeletion and for the
    /// scattered pieces in Blast.
    /// </summary>
    public Sprite[] SlimeBigLayer;
    public GameObject Bar;
    /// <summary>
    /// False means the next PanelBarInOut call plays the "in" animation; it starts false, so the
    /// call from Start slides the panel in.
    /// </summary>
    bool barOnOff;

    public GameObject PanelBtn;
    public Sprite[] PaneBarBtnImage;
    /// <summary>
    /// 1-based color choice that stays 0 until SlimeColorSeletion runs; index 0 - 1 would be out of
    /// range, so a color must be picked before any tap spawns a blob or Blast runs.
    /// </summary>
    int SlimeSelectValue;

    GameObject containInstance;
    /// <summary>
    /// Gates blob spawning; set by ActiveBarturnOff, BarActive and Rest, and cleared when the count
    /// limit is reached.
    /// </summary>
    bool  isClickSpawn;

    /// <summary>
    /// Number of blobs spawned so far; spawning stops at 50 and only Rest sets it back to 0.
    /// </summary>
    int count;
    public  GameObject CoinPreFab;

    public  GameObject ins; GameObject genInstance;
    List<GameObject> touchList = new List<GameObject>();
    Vector3 screenPoint;
    Vector3 offset;

    /// <summary>
    /// Ensures BtnCall shows the ad at most once per scene load, since Start resets it and a reload
    /// creates a new instance.
    /// </summary>
    bool showAds;
    GameObject[] touchesOld;
    private void Start()
    {
        // The bar stays hidden until tapping is enabled, while the panel animation below is played
        // straight away.
        Bar.SetActive(false);
        showAds = false;
        PanelBarInOut();
    }
    /// <summary>
    /// Toggles the panel using barOnOff: when false it sets the first button sprite and plays
    /// "Bar2"; when true it sets the second sprite and plays "Bar1". It then flips the flag so the
    /// next press reverses the motion.
    /// </summary>
    public void PanelBarInOut()
    {
        if (barOnOff == false)
        {
            PanelBtn.GetComponent<Image>().sprite = PaneBarBtnImage[0];
            // Rewinding first makes "Bar2" start from its opening frame rather than resuming
            // wherever an earlier play stopped.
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
    /// Example: num 3 shows SlimeBigLayer[2] on MBMix3, and the stored value later picks index 2 in
    /// the tap and blast sprite arrays.
    /// </summary>
    public void SlimeColorSeletion(int num)
    {
        SlimeSelectValue = num;
        GameObject.Find("MBMix3").GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[num - 1];
        GameObject.Find("MBMix3").transform.DOLocalJump(new Vector3(0, -1.6f), 2, 1, 0.8f).SetEase(Ease.Linear);
        GameObject.Find("NextActive").transform.DOLocalMove(new Vector3(1.5f, 2.5f, 0), 1f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Slides the panel out and hides its button, enables tapping and the progress bar, then moves
    /// NextActive to x 11.5.
    /// </summary>
    void ActiveBarturnOff()
    {
        GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DOPlayById("Bar1");

        PanelBtn.SetActive(false);
        isClickSpawn = true;
        Bar.SetActive(true);

        GameObject.Find("NextActive").transform.DOLocalMove(new Vector3(11.5f, 2.5f, 0), 1f).SetEase(Ease.Linear);
    }

    // Update is called once per frame
    void Update()
    {
        // TouchInArea runs first, so the same touch can be handled both there and in the loop
        // below within one frame.
        TouchInArea();      

           if (isClickSpawn == true && Input.touchCount > 0)
           {
            touchesOld = new GameObject[touchList.Count];
                foreach (var touch in Input.touches)
                {

                
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;

                // z is forced to 0 so a spawned blob lies on the sprite plane, whatever depth the
                // screen-to-world conversion returns.
                Vector3 point = Camera.main.ScreenToWorldPoint(touch.position);
                point.z = 0;
                // Only touches whose ray hits a 3D collider within 100 units go on to the spawning
                // logic.
                if (Physics.Raycast(ray, out hit, 100))
                {

                    Debug.Log(" " + Input.touchCount);
                        
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 11));
                            break;
                            case TouchPhase.Moved:
                            break;
                        }
                        if (touch.phase == TouchPhase.Began)
                        {
                            // Example: at count 49 a Began touch on a box spawns a blob and count
                            // becomes 50 (fill 1.0); the next Began touch with count 50 takes the
                            // finishing branch instead.
                            if (count < 50)
                            {
                                // A hit on any other collider spawns nothing and leaves count
                                // unchanged, but the fill update and sound below still run.
                                if (hit.collider.name == "Box1" || hit.collider.name == "Box2" || hit.collider.name == "Box3")
                                {
									containInstance = Instantiate(clickIns, point, Quaternion.identity, GameObject.Find("JelClickSet").transform);
									containInstance.GetComponent<SpriteRenderer>().sprite = ColorSpriteClick[SlimeSelectValue - 1];
									containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
									containInstance.transform.DOScale(0.8f, 0.5f);
									count++;
								}
                                else if (hit.collider.name == "Box4")
                                {
                                    containInstance = Instantiate(clickIns, point, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                    containInstance.GetComponent<SpriteRenderer>().sprite = FrontColorSpriteClick[SlimeSelectValue - 1];
                                    containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
                                    containInstance.transform.DOScale(0.8f, 0.5f);
                                    count++;
                                }

                                // Fill is count / 50, so 25 blobs give a half-full bar.
                                GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(count / 50f, 0.5f);
                                GameObject.Find("SlimePunch").GetComponent<AudioSource>().Play();
                            }
                            else
                            {
                                // Clearing the flag first stops any further touches from spawning
                                // before the scene objects are reset.
                                isClickSpawn = false;
                                GameObject.Find("MBMix3").transform.DOScale(Vector2.zero, 0.5f).SetEase(Ease.InBack);
                                // Removes every tap blob so only the blast pieces remain on
                                // screen.
                                foreach (Transform child in GameObject.Find("JelClickSet").transform)
                                {
                                    Destroy(child.gameObject);
                                }
                                GameObject.Find("Back").transform.DOLocalMoveY(-1, 1f).SetEase(Ease.Linear);
                                GameObject.Find("Replay").transform.DOLocalMoveY(-1, 1f).SetEase(Ease.Linear);
                                // Blast reads MBMix3's position, which is unaffected by the shrink
                                // tween started above, so the pieces still start from where the
                                // slime was.
                                Blast();
                                CoinBlast();
                                SoundManager.PlaySfx("SlimeBreak");
                                Bar.SetActive(false);
                            }
                        }
                    }
                }
           }
        // GetKey stays true on every frame the key is held, so the scene load is requested
        // repeatedly until the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("SlimeSelection");
        }
        
    }

    /// <summary>
    /// Starts the bowl-pouring sequence: the bowl moves, tilts and shrinks, and the end of the
    /// scale tween calls DOExtractFromBowl. Disabling the cs2dButton keeps the sequence from being
    /// started twice.
    /// </summary>
    void BowlClick()
    {
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-2, 2), 1f);
        GameObject.Find("Bowl").transform.DORotate(new Vector3(0, 0, -65), 0.6f,RotateMode.LocalAxisAdd);
        GameObject.Find("Bowl").transform.DOScale( 0.7f, 1f).OnComplete(DOExtractFromBowl);
        GameObject.Find("Bowl").GetComponent<cs2dButton>().enabled = false;
        GameObject.Find("HandHint").transform.DOLocalMove(new Vector3(-2f,-12f),1f);
    }

    void DOExtractFromBowl()
    {
        // MBMix2 is reparented before it jumps, so its jump target is measured in Bottom's local
        // space; sorting order 23 draws it above the other sprites.
        GameObject.Find("MBMix2").transform.SetParent(GameObject.Find("Bottom").transform);
        GameObject.Find("MBMix2").transform.DOLocalJump(new Vector3(0, -1.4f),3,1,1f);
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 23;
        GameObject.Find("MBMix2").transform.DORotate(new Vector3(0, 0, 65), 0.8f, RotateMode.LocalAxisAdd);
        GameObject.Find("MBMix2").transform.DOScale(1f, 1f);
        // Delays time the steps: the bowl leaves after 1 s and Hand1 enters after 1.5 s, once the
        // jump has ended.
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-12,2),1f).SetDelay(1);
        GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(0,-2.5f),1f).SetDelay(1.5f);
    }
    /// <summary>
    /// Enables the bar and tapping and stops the mixing sound.
    /// </summary>
    public void BarActive()
    {
        Bar.SetActive(true);
        isClickSpawn = true;
        GameObject.Find("SlimeMixing").GetComponent<AudioSource>().Stop();
    }
   /// <summary>
   /// Spawns five coins at the world origin under CoinSet, each jumping to a random local point
   /// with x from -3 to 3 and y from -2 to -1, then adds 100 coins once per call.
   /// </summary>
   void CoinBlast()
    {
        for (int i = 0; i < 5; i++)
        {
            genInstance = Instantiate(CoinPreFab, Vector2.zero, Quaternion.identity, GameObject.Find("CoinSet").transform);
            genInstance.transform.localScale = new Vector2(0.5f,0.5f);
            genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, 3f), Random.Range(-2f, -1f)), 2f, 1, 0.8f).SetEase(Ease.OutBounce);
        }
        Debug.Log("Blast call");
        CoinSystem.IncreaseCoin(100);
    }

    /// <summary>
    /// Five slime pieces share the chosen color. Each one starts at the world origin, scales to 0.2
    /// and jumps to a random local point in its own x band, from -3 to -1.5 on the left through to
    /// 2 to 3 on the right, which spreads them across the scene.
    /// </summary>
    void Blast()
    {
        // Moving JelSet onto MBMix3 makes the local jump targets below land around the slime's
        // position.
        GameObject.Find("JelSet").transform.position = GameObject.Find("MBMix3").transform.position;
        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        Debug.Log("Slime "+ SlimeBigLayer.Length+ " :  slime vale " + SlimeSelectValue);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[SlimeSelectValue - 1];
        genInstance.transform.DOScale(0.2f, 0.2f);
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, -1.5f), Random.Range(-1f, 1f)), 2f, 1, 1f);
        // Blast2
        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[SlimeSelectValue - 1];
        genInstance.transform.DOScale(0.2f, 0.2f);
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-2f, -1f), Random.Range(-1f, 2f)), 2f, 1, 1f);
        // Blast 3
        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[SlimeSelectValue-1];
        genInstance.transform.DOScale(0.2f, 0.2f);
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-1f, 2f)), 2f, 1, 1f);
        // Blast 4
        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[SlimeSelectValue-1];
        genInstance.transform.DOScale(0.2f, 0.2f);
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(1, 2f), Random.Range(-1f, 2f)), 2f, 1, 1f);
        // Blast5
        genInstance = Instantiate(ins, Vector2.zero, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[SlimeSelectValue-1];
        genInstance.transform.DOScale(0.2f, 0.2f);
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(2f, 3f), Random.Range(-1f, 2f)), 2f, 1, 1f);
    }

    /// <summary>
    /// Starts a new round: count returns to 0, the bar empties, MBMix3 grows back to full size and
    /// the reset button slides away. BtnCall then schedules the navigation buttons.
    /// </summary>
    void Rest()
    {
        isClickSpawn = true;
        count = 0;
        Bar.SetActive(true);
        // With count just reset to 0 the fill target is 0 whatever the divisor.
        GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(count / 20f, 0.1f);
        GameObject.Find("MBMix3").transform.DOScale(Vector2.one, 0.5f).SetEase(Ease.OutBack);
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-12,-2),0.1f);
        BtnCall();
        SoundManager.PlaySfx("SlimePunch");
        
        GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(1.75f, 1, 0), 1f).SetDelay(0.1f);
    }

    /// <summary>
    /// Slides Home, Rate and Back in after a 2.5 s delay; the showAds flag limits the ad to the
    /// first call.
    /// </summary>
    void BtnCall()
    {
        GameObject.Find("Home").transform.DOLocalMove(new Vector3(0.5f,1),1f).SetDelay(2.5f);
        GameObject.Find("Rate").transform.DOLocalMove(new Vector3(-0.7f,1),1f).SetDelay(2.5f);
        GameObject.Find("Back").transform.DOLocalMove(new Vector3(-2f, 1), 1f).SetDelay(2.5f);

        if (showAds == false)
        {
            showAds = true;
            AdsHandler.Instance.ShowUnityAd();
        }
    }
    void BackToSelection()
    {
        SceneManager.LoadScene(sceneName:"ODSScene2");
    }
    /// <summary>
    /// Reloading the active scene recreates this component, which resets count, flags and every
    /// tween.
    /// </summary>
    void ReplayTheGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Rate()
    {
        // Opens the store listing built from this app's own identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id="+ Application.identifier);
    }

    /// <summary>
    /// Handles touches on their Ended phase. It only acts when this component's own object is named
    /// Box1–Box3, and it spawns blobs at the hit object's position rather than at the touch point.
    /// When the limit is reached it shows the reset button instead of the Back and Replay buttons
    /// and gives no coins.
    /// </summary>
    private void TouchInArea()
    {
        if (Input.touchCount > 0)
        {
            // Copies the current touchList into touchesOld before clearing the list for this
            // frame.
            touchesOld = new GameObject[touchList.Count];
            touchList.CopyTo(touchesOld);
            touchList.Clear();
            foreach (var touch in Input.touches)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (transform.name == "Box1" || transform.name == "Box2" || transform.name == "Box3")//move only when its a movable object
                    {
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 11));

                                break;
                            case TouchPhase.Moved:
                                break;
                            case TouchPhase.Ended:
                                Vector3 curScreenPoint = new Vector3(touch.position.x, touch.position.y, 11);
                                Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
                                if (count < 50)
                                {
                                    if (hit.collider.name == "Box1" || hit.collider.name == "Box2" || hit.collider.name == "Box3")
                                    {
                                        containInstance = Instantiate(clickIns, hit.transform.position, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                        containInstance.GetComponent<SpriteRenderer>().sprite = ColorSpriteClick[SlimeSelectValue - 1];
                                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
                                        containInstance.transform.DOScale(0.8f, 0.5f);
                                        count++;
                                    }
                                    else if (hit.collider.name == "Box4")
                                    {
                                        containInstance = Instantiate(clickIns, hit.transform.position, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                                        containInstance.GetComponent<SpriteRenderer>().sprite = FrontColorSpriteClick[SlimeSelectValue - 1];
                                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
                                        containInstance.transform.DOScale(0.8f, 0.5f);
                                        count++;
                                    }

                                    // Here the fill is count / 20, so count 10 already gives a
                                    // half-full bar.
                                    GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(count / 20f, 0.5f);
                                    GameObject.Find("SlimePunch").GetComponent<AudioSource>().Play();
                                }
                                else
                                {
                                    isClickSpawn = false;
                                    GameObject.Find("MBMix3").transform.DOScale(Vector2.zero, 0.5f).SetEase(Ease.InBack);
                                    foreach (Transform child in GameObject.Find("JelClickSet").transform)
                                    {
                                        Destroy(child.gameObject);
                                    }
                                    // The reset button appears after a 1.5 s delay, giving the
                                    // shrink and blast time to play first.
                                    GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0,-4),0.1f).SetDelay(1.5f);
                                    GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(-11.5f, -1.8f, 0), 1f).SetDelay(0.1f);
                                    Blast();
                                    SoundManager.PlaySfx("SlimeBreak");
                                    Bar.SetActive(false);
                                }
                                break;
                        }
                    }


                }
            }
        }
        }
}
