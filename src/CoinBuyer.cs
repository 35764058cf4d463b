/*
 * Shows or hides a purchase UI for one item by the PlayerPrefs string stored under the item's
 * name, and buys the item with coins. Awake sets the UI from that stored value, and Start writes
 * the price into the text object. A click spends coins through CoinSystem when the total covers
 * the price, and otherwise loads a dialog prefab. While enabled, the component listens for
 * CoinSystem's decrease event and hides the UI once the stored value reads Purchased.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinBuyer : MonoBehaviour
{
    public string itemName;
    public int BuyingAmount;
    [SerializeField] GameObject TextObject;
    [SerializeField] GameObject CoinBuyingUI;
    bool isLog = GameManager.Instance.islog;

    private void OnEnable()
    {
        CoinSystem.OnDecreaseAmount += CoinSystem_OnDecreaseAmount;
    }
    private void CoinSystem_OnDecreaseAmount()
    {
        // A missing key returns the default "sellitem", so an item that was never stored keeps its
        // UI and only logs.
        if (PlayerPrefs.GetString(itemName, "sellitem") == "Purchased")
        {
            CoinBuyingUI.SetActive(false);
            if (isLog)
                Debug.Log("Change Effect from buyer at decrease ");
            
        }
        else
        {
            if (isLog)
                Debug.Log(itemName + " Item is not purchased ");
        }
        
    }

    
    private void OnDisable()
    {
        CoinSystem.OnDecreaseAmount -= CoinSystem_OnDecreaseAmount;
    }

    private void Awake()
    {
        if(PlayerPrefs.GetString(itemName, "sellitem") == "Purchased")
        {
            CoinBuyingUI.SetActive(false);
        }
        else
        {
            CoinBuyingUI.SetActive(true);
        }
    }
    void DisplayCoinsOnObject()
    { 
        if(TextObject.GetComponent<TextMesh>())
        TextObject.GetComponent<TextMesh>().text = BuyingAmount.ToString();
        else if (TextObject.GetComponent<UnityEngine.UI.Text>())
            TextObject.GetComponent<UnityEngine.UI.Text>().text = BuyingAmount.ToString();
    }
    public void BuyingItemClick()
    {

        // Equal totals pass, so 50 coins buy a 50-coin item.
        if (CoinSystem.TotalCoins >= BuyingAmount)
        {
            CoinSystem.DecreaseInAmount(BuyingAmount,itemName);
           
        }
        else
        {
            GameObject.Instantiate(Resources.Load("GoldDailouge"));
                    
            if(isLog)
                Debug.Log("You have less coin " + (CoinSystem.TotalCoins - BuyingAmount));
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        DisplayCoinsOnObject();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
