using UnityEngine;

public class ResetToBeginningComponents : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //활성화될 때
    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        // Only tweeners on this object, not on children; each restarts from its beginning and
        // plays forward.
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            tw.ResetToBeginning();
            tw.PlayForward();
        }
    }
}
