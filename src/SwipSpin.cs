/*
 * Spins a Rigidbody2D from mouse swipes and fills a progress bar while it turns. While isRotating
 * is set, Update reads each press and release and adds torque for qualifying swipes. FixedUpdate
 * advances a counter, text and bar fill from the body's angle. Past 1000, it hides BarCanvas,
 * stops rotating and calls Blast on the ODDScreen9 in the scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwipSpin : MonoBehaviour {
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwip;
    public bool upValue = false;
    public bool downValue = false;

    [SerializeField]
    private float Torque;

    [SerializeField]
    private Rigidbody2D Spin;
    /// <summary>
    /// Grows by one per physics step spent above 190 degrees, not per full turn; the bar fill is
    /// RotationCount / 1000, so 500 fills half.
    /// </summary>
    private int RotationCount = 0;
    public GameObject BarCanvas;

    [SerializeField]
    private Text textmesh;

    public bool isRotating = false;

    float tourqeValue =0;
    // Use this for initialization
    void Start()
    {
        textmesh.text = "00";
        RotationCount = 0;
        upValue = false;
        downValue = false;
        DOTween.Init(null, null, null);
        // Replaces any serialized Spin with this object's own Rigidbody2D.
        Spin = gameObject.GetComponent<Rigidbody2D>();
    }


    private void FixedUpdate()
    {
        if (isRotating)
        {
            if (transform.rotation.eulerAngles.z > 180)
            {
               
                if (transform.rotation.eulerAngles.z > 190)
                {
                    RotationCount++;
                    textmesh.text = "" + RotationCount;
                    GameObject.Find("InnerBar").GetComponent<Image>().fillAmount = RotationCount / 1000f;

                    // Clearing isRotating and hiding BarCanvas stops both the counting and the
                    // swiping, so Blast is called once.
                    if (RotationCount > 1000 && BarCanvas.active)
                    {
                        BarCanvas.SetActive(false);
                        isRotating = false;
                        FindObjectOfType<ODDScreen9>().Blast();
                    }
                }
            }
        }
    }

    // Update is called once per frame

    void Update()
    {
      

        if (isRotating)
        {
            Swipe();
        }

    }

    private void moveUp(float y)
    {
        y += 1.37f;
        tourqeValue += 500;
        Spin.AddTorque(Torque);
        Debug.Log("Up Value is great");


        // Starts the sound if idle; if it is playing and its clip is over 1 s, Play restarts it
        // from the beginning.
        if (GameObject.Find("FidgetFast").GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject.Find("FidgetFast").GetComponent<AudioSource>().Play();
        }
        else
        {
            if (GameObject.Find("FidgetFast").GetComponent<AudioSource>().clip.length > 1)
            {
                GameObject.Find("FidgetFast").GetComponent<AudioSource>().Play();
                Debug.Log("Repeat to new ");
            }
        }


    }

    private void movedown(float y)
    {
        Spin.AddTorque(Torque, ForceMode2D.Force);
        Debug.Log("Up Down is great");
        y -= 1.37f;
    }

    private void setFalse()
    {
        upValue = false;
        downValue = false;
    }


    public void Swipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            currentSwip = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            currentSwip.Normalize();

            // The drag is normalized, so only its direction counts: a drag of (30, 40) gives (0.6,
            // 0.8) and counts as up, while (30, -40) counts as down; both add the same Torque.
            if (currentSwip.y > 0 && currentSwip.x > 0 && currentSwip.x < 1 && upValue == false)
            {
                moveUp(currentSwip.y);
                Debug.Log("up swipe");
            }


            if (currentSwip.y < 0 && currentSwip.x > 0 && currentSwip.x < 1 && downValue == false)
            {
                movedown(currentSwip.y);
                Debug.Log("down swipe");
            }

           

        }
    }
}
