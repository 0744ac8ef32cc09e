using UnityEngine;

public class iGoSingleTone<T> : MonoBehaviour where T : MonoBehaviour
{

    protected static T s_instance = null;

    public static T Instance
    {
        // Null until an instance's Awake runs; unlike MonoSingleton, nothing searches the scene on
        // access.
        get { return s_instance; }
    }
    //awake(): 게임오브젝트가 생성될 때 최소 한번은 호출되며 게임 오브젝트에 스크립트 한 개가 붙을 경우만 유효
    //게임오브젝트가 비활성화 상태더라도 awake는 동작
    //start(): awake와 역할은 비슷하지만 이 함수는 게임오브젝트가 활성화된 상태에서만 실행이 된다. awake와 함께 오브젝트 최초 실행 시 한 번만 호출
    protected virtual void Awake()
    {
        // A duplicate destroys its whole GameObject; the survivor takes whatever FindObjectOfType
        // returns.
        if (s_instance != null && Instance != this)
        {
            Destroy(gameObject); return;
        }

        //이미 있는지 체크한다.
        s_instance = (T)FindObjectOfType(typeof(T));
        if (s_instance == null)
        {
            Debug.LogError("an instance of " + typeof(T) + "is need in the scene, but ther is none.");
        }
    }
}
