using UnityEngine;

/// <summary>
/// Closes the low-balance dialog.
/// </summary>
public class CoinDailouge : MonoBehaviour
{
    public GameObject Box;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CancelBox()
    {
        // Box should be the dialog root, or parts of it stay on screen.
        Destroy(Box);
    }
}
