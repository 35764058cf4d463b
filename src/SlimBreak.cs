/*
 * Fades the sprite to transparent over 2 s after a 2 s delay, then destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class SlimBreak : MonoBehaviour {
    void Start () {
        gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 2).SetDelay(2).OnComplete(FinalComplete);
    }

    void FinalComplete()
    {
        Destroy(gameObject);
    }
	void Update () {
		
	}
}
