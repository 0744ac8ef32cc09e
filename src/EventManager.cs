using UnityEngine;

// 이 클래스의 이벤트 담당 멤버 함수는 인자로 gameObject를 넘겨 받는다.(ClickEventReceiver에서 넘겨줌)
// 시스템적인 공통 이벤트(Create, Destroy 등)를 처리하려면 "EventManager"를 상속 받은 클래스 객체를 각 GUI 오브젝트 자식으로 추가해줘야 한다.
// 대부분의 Create, Destroy 구문은 인스펙터에서 UIPanelManager로 처리한다.
// UI 컨트롤의 이벤트(Click, Press...)는 인스펙터에서 "RecviveGameObject"에 이벤트 처리 객체를 연결해줘야 한다.
// ex) iGoSingleTone<> 을 상속 받아 만든 클래스를 붙여 놓았다면, iGoSingleTone<클래스이름>.Instance.foo(gameObejct);
// ex) 객체를 붙여 놓지 않았다면, GameObject.Find("BridgeObject".GetComponent<클래스이름>().foo(gameObejct);

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Method names match the messages ClickEventReceiver sends, and each gets the GUI object that
    /// sent it. Override only the events a panel needs; the rest do nothing.
    /// </summary>
    public virtual void OnCreate(GameObject gui) { }

    public virtual void OnClick(GameObject gui) { }
    public virtual void OnPress(GameObject gui) { }
    public virtual void OnRelease(GameObject gui) { }
    public virtual void OnActivate(GameObject gui) { }
}
