/*
 * After 1.5 seconds, tweens the object to MovePosition over one second, shrinks it to zero between
 * 0.8 and 1.0 seconds, then destroys it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinMove : MonoBehaviour
{
    public Vector3 MovePosition;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.5f);
        gameObject.transform.DOLocalMove(MovePosition, 1).SetEase(Ease.OutSine);
        gameObject.transform.DOScale(Vector3.zero,0.2f).SetEase(Ease.InBack).SetDelay(0.8f);
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
