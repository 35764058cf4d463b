using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the balance on a TextMesh. It sets it directly on spend and counts up on gain.
/// </summary>
public class CoinDisplay : MonoBehaviour
{
    bool isLog = GameManager.Instance.islog;
    public float duration = 1f;
    private void OnEnable()
    {
        CoinSystem.OnDecreaseAmount += CoinSystem_OnDecreaseAmount;
        CoinSystem.OnIncreaseAmount += CoinSystem_OnIncreaseAmount;
    }

    private void CoinSystem_OnDecreaseAmount()
    {
        gameObject.GetComponent<TextMesh>().text = CoinSystem.GetCoin().ToString();
        // Needs a scene object named CoinDrop with a ParticleSystem.
        GameObject.Find("CoinDrop").GetComponent<ParticleSystem>().Play();
        if (isLog)
            Debug.Log("Decrease amount Change Effect from coin display");
    }
    private void CoinSystem_OnIncreaseAmount()
    {
        StartCoroutine(CountTo());
        if (isLog)
            Debug.Log("Amount  Increase from coin display");
    }

    private void OnDisable()
    {
        CoinSystem.OnDecreaseAmount -= CoinSystem_OnDecreaseAmount;
        CoinSystem.OnIncreaseAmount -= CoinSystem_OnIncreaseAmount;
    }
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<TextMesh>().text = CoinSystem.GetCoin().ToString();

    }

    /// <summary>
    /// Counts from the old balance to old + added. Lerp starts from the updated score each step, so
    /// it eases out.
    /// </summary>
    private IEnumerator CountTo()
    {
 
            int score = CoinSystem.GetOldCoin();
            int target = CoinSystem.GetAdditionalCoin();
            int TargetScore = score + target;
        Debug.Log("progress , score " + score + " : target " + target);
        // Runs 11 frames when duration is 1, with timer at 0, 0.1, up to 1.0. Half a step of margin
        // keeps float steps from skipping the last one, at progress 1, which lands on TargetScore.
        for (float timer = 0; timer <= duration + 0.05f; timer +=0.1f)
            {
                float progress = timer / this.duration;
                score = (int)Mathf.Lerp(score,TargetScore, progress);
                gameObject.GetComponent<TextMesh>().text = score.ToString();
                yield return null;
            }

            // Waits a further duration before writing the final score, TargetScore.
            yield return new WaitForSeconds(duration);
            gameObject.GetComponent<TextMesh>().text = TargetScore.ToString();
        
       
    }


}
