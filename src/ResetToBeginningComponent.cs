using UnityEngine;

public class ResetToBeginningComponent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Restarts this object's first UITweener from the start every time it is enabled.
        Util.TweenResetStart(gameObject);
    }
}
