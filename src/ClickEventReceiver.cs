using UnityEngine;
using System.Collections;

public class ClickEventReceiver : MonoBehaviour
{
    public GameObject Reciver;
    private string RootName = string.Empty;

    /// <summary>
    /// Passes this GameObject as the single argument, so receiver methods take a GameObject
    /// parameter.
    /// </summary>
    private void _SendMessage(string messageName)
    {
        if (Reciver == null)
        {
            Debug.LogWarning("Not Find Reciver:" + gameObject.name);
            return;
        }
        //객체에 지정된 함수(문자열)를 호출함
        //매개변수로 전달된 이력 값을 대상 객체에게 전달할 수도 있음.
        //이력 값은 하나만 지정할 수 있으며 생략할 수도 있음
        Reciver.SendMessage(messageName, gameObject);
    }

    void Awake()
    {
        // Cached so Start can look up the object named "GUI@" plus the root name.
        RootName = transform.root.name;
    }
    
    IEnumerator Start()
    {
        
        if (Reciver == null)
        {
            Reciver = GameObject.Find("GUI@" + RootName);
        }
        
        // Retries every Util.yieldTime seconds (0.03 by default) until a receiver exists, then
        // sends OnCreate exactly once.
        while (true)
        {
            if (Reciver != null)
            {
                _SendMessage("OnCreate");
                // no need to check more
                break;
            }
            yield return new WaitForSeconds(Util.yieldTime);
            Reciver = GameObject.Find("GUI@" + RootName);
        }
    }

    void OnClick() { _SendMessage("OnClick"); }

    void OnPress(bool isPressed)
    {
        if (this.enabled)
        {
            //button
            if (isPressed)
            {
                _SendMessage("OnPress");
            }
            else
            {
                //연속으로 버튼을 눌렀을때 이벤트가 제대로 잡히지 않는 부분을 이걸로 좀 해소함
                _SendMessage("OnRelease");
            }
        }
    }

    void OnActivate()
    {
    }
}
