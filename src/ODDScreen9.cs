/*
 * Runs a fidget-spinner choice screen. FidgetSelection sets the chosen sprite by a 1-based number
 * and brings the NextActive button into view. ActiveBarturnOff hides the choice panel, shows
 * BarCanvas, turns on SwipSpin rotation and plays a looping hand hint. Blast drops coins, adds 100
 * to the coin total and slides the Back and Replay buttons into view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class ODDScreen9 : MonoBehaviour
{
    public GameObject Fidget;
    public Sprite[] fidgetSprite;

    public GameObject BarCanvas;
    public GameObject PanelBtn;
    public Sprite[] PaneBarBtnImage;
    bool barOnOff;

    public  GameObject CoinPreFab;
    GameObject genInstance;
   
    // Start is called before the first frame update
    void Start()
    {
        BarCanvas.SetActive(false);
        // barOnOff starts false, so this first call slides the panel in.
        PanelBarInOut();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FidgetSelection(int num)
    {
        // num is 1-based, so num 1 shows fidgetSprite[0].
        Fidget.GetComponent<SpriteRenderer>().sprite = fidgetSprite[num - 1];
        Fidget.transform.DOLocalJump(new Vector3(0, -2), 2, 1, 0.8f).SetEase(Ease.Linear);
        GameObject.Find("NextActive").transform.DOLocalMove(new Vector3(2f, 0.5f, 0), 1f).SetEase(Ease.Linear);
    }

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
    /// Moves NextActive off to x 12, hides the panel button, shows BarCanvas and lets SwipSpin
    /// rotate.
    /// </summary>
    void ActiveBarturnOff()
    {
        GameObject.Find("Bar").GetComponent<DOTweenAnimation>().DOPlayById("Bar1");
        GameObject.Find("NextActive").transform.DOLocalMove(new Vector3(12, 0.5f, 0), 1f).SetEase(Ease.Linear);
        PanelBtn.SetActive(false);

        BarCanvas.SetActive(true);
        // FindObjectOfType returns the first active SwipSpin it finds, so one must be present in
        // the scene or this line throws.
        FindObjectOfType<SwipSpin>().isRotating = true;
        
        GameObject.Find("HandHint").transform.DOLocalMove(new Vector3(0,-2.5f),0.5f).SetEase(Ease.Linear);
        // The hint waits 0.6 s, until the first move ends, then repeats its swipe motion six
        // times.
        GameObject.Find("HandHint").transform.DOLocalMove(new Vector3(1.5f, -2.3f), 0.5f).SetEase(Ease.Linear).SetDelay(0.6f).SetLoops(6);
        // Shrinks the hand to zero after 1.5 s, which hides the hint.
        GameObject.Find("HandHint").transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.Linear).SetDelay(1.5f);
    }
    /// <summary>
    /// Five coins jump from the origin under CoinSet to random local points with x from -3 to 3 and
    /// y from -2 to -1, and the coin total rises by 100 per call.
    /// </summary>
    public void Blast()
    {
        for (int i = 0; i < 5; i++)
        {
            genInstance = Instantiate(CoinPreFab, Vector2.zero, Quaternion.identity, GameObject.Find("CoinSet").transform);
            genInstance.transform.localScale = new Vector2(0.5f, 0.5f);
            genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, 3f), Random.Range(-2f, -1f)), 2f, 1, 0.8f).SetEase(Ease.OutBounce);
        }
        Debug.Log("Blast call");
        CoinSystem.IncreaseCoin(100);
        GameObject.Find("Back").transform.DOLocalMoveY(-1, 1f).SetEase(Ease.Linear);
        GameObject.Find("Replay").transform.DOLocalMoveY(-1, 1f).SetEase(Ease.Linear);
    }
    void BackToSelection()
    {
        SceneManager.LoadScene(sceneName: "ODSScene2");
    }
    void ReplayTheGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
