using UnityEngine;

/// <summary>
/// A 2D sprite button on an object with a collider. Pressed, it sends DownMessage to Target; released, UpMessage.
/// A plain button has only UpMessage. While disabled it sends nothing.
/// </summary>
public class cs2dButton : MonoBehaviour
{
    public GameObject Target;
    public string DownMessage;
    public string UpMessage;

    private void OnMouseDown()
    {
        Send(DownMessage);
    }

    private void OnMouseUp()
    {
        Send(UpMessage);
    }

    void Send(string message)
    {
        if (enabled && !string.IsNullOrEmpty(message))
            Target.SendMessage(message);
    }
}
