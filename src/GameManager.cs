using UnityEngine;

/// <summary>
/// The game's singleton, kept across scene loads. islog turns the scripts' logging on; ItemColorSelect is the
/// 1-based slime colour picked on the selection screen.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public bool islog;
    public int ItemColorSelect = 1;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
