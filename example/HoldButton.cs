// Stands in for the scene's pointer-down / pointer-up triggers on a hold button (move, jump).
using UnityEngine;
using UnityEngine.Events;

public class HoldButton : MonoBehaviour
{
    public UnityEvent onDown = new UnityEvent();
    public UnityEvent onUp = new UnityEvent();
}

// Stands in for the scene's starting state of a panel that is shown later: active while the scene
// wakes (so that scripts find it by name), hidden before the first frame's updates.
public class HideOnStart : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }
}
