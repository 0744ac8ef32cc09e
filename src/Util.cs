/*
 * Scene-wide helper component plus static utilities. Awake registers the Util found in the scene
 * as s_instance and destroys duplicates; instance methods map mouse and screen sizes onto the
 * MAX_SCREENSIZE canvas (800x480 by default), while static helpers restart UITweener tweens, set
 * transform axes and search or toggle child objects.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Util : MonoBehaviour
{
    private static Util s_instance = null;
    public static Util Instance
    {
        get { return s_instance; }
    }

    public bool RunInBackGround = false;

    // 캔버스 크기
    public Vector2 MAX_SCREENSIZE = new Vector2(800, 480);
    // 캔버스 크기가 변했나?
    public Vector2 SCREENRATE = Vector2.zero;

    // 현재 화면 크기
    public int CurScreen_width = 0;
    public int CurScreen_height = 0;

    public Vector2 m_vMousePos = Vector2.zero;

    /// <summary>
    /// Polling interval in seconds; ClickEventReceiver waits this long between searches for its
    /// receiver.
    /// </summary>
    public static float yieldTime = 0.03f;

    void Awake()
    {
        if (s_instance != null && Instance != this)
        {
            Destroy(gameObject); return;
        }

        //이미 있는지 체크한다.
        s_instance = (Util)FindObjectOfType(typeof(Util));
        if (s_instance == null)
        {
            Debug.LogError("an instance of is need in the scene, but ther is none.");
        }

        if (RunInBackGround)
        {
            Application.runInBackground = true;
        }
    }

    void OnApplicationQuit()
    {
        s_instance = null;
    }

    public Vector2 GetMousePosition()
    {
        return m_vMousePos;
    }

    public void UpdateMousePosition()
    {
        Vector2 retval;
        // Example: on a 1600x960 screen with the mouse at (400, 240), v is (0.5, 0.5) and the
        // result is (200, 360); Y is flipped so 0 is the top edge.
        Vector2 v = new Vector2(MAX_SCREENSIZE.x / Screen.width, MAX_SCREENSIZE.y / Screen.height);

        retval.x = Input.mousePosition.x * v.x;
        retval.y = (Screen.height - Input.mousePosition.y) * v.y;

        m_vMousePos = retval;
    }

    public Rect GetCenterScreen(float w, float h)
    {
        // Centers a w by h rect on the virtual canvas: 200x100 gives (300, 190, 200, 100).
        return new Rect(MAX_SCREENSIZE.x * 0.5f - w * 0.5f, MAX_SCREENSIZE.y * 0.5f - h * 0.5f, w, h);
    }

    public void SetChangeScreen()
    {
        // 윈도우 모드에서 화면 크기 변경 시, 픽셀 크기가 변하도록 대응
        int w = Screen.width;
        int h = Screen.height;
        // CurScreen starts at 0, so the first call always computes SCREENRATE; a 1600x960 window
        // gives (2, 2).
        if (w != CurScreen_width || h != CurScreen_height)
        {
            CurScreen_width = w;
            CurScreen_height = h;
            SCREENRATE = new Vector2(w / MAX_SCREENSIZE.x, h / MAX_SCREENSIZE.y);
        }

        if (SCREENRATE.x != 1.0f || SCREENRATE.y != 1.0f)
            GUIUtility.ScaleAroundPivot(SCREENRATE, Vector2.zero);
    }

    public IEnumerator TimeEventPause(float ScaleFactor, float ResumeTime)
    {
        Time.timeScale = 1f;
        Time.timeScale = ScaleFactor;

        // Real time ignores timeScale, so the pause ends after ResumeTime seconds even when
        // ScaleFactor is 0.
        float startTime = Time.realtimeSinceStartup;

        while (true)
        {
            if (Time.realtimeSinceStartup >= startTime + ResumeTime)
            {
                Time.timeScale = 1f;
                break;
            }

            yield return null;
        }
    }

    public static void TweenResetStart(GameObject go, bool reverse = false, float duration = -1f, float delay = -1f)
    {
        TweenResetStart<UITweener>(go, reverse, duration, delay);
    }

    /// <summary>
    /// A duration or delay of -1 keeps the tweener's current value; a missing T component causes a
    /// NullReferenceException.
    /// </summary>
    public static void TweenResetStart<T>(GameObject go, bool reverse, float duration = -1f, float delay = -1f) where T : UITweener
    {
        go.SetActive(true);

        T twn0 = go.GetComponent<T>();
        twn0.ResetToBeginning();
        twn0.Play(!reverse);
        if (duration != -1f)
            twn0.duration = duration;
        if (delay != -1f)
            twn0.delay = delay;

        // Restarting after the overrides makes the new duration and delay apply from the
        // beginning.
        twn0.ResetToBeginning();
        twn0.Play(!reverse);
    }

    public static UnityEngine.Color Convert_Color(int r, int g, int b)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, 1.0f);
    }

    public static long GetClientTime()
    {
        // 시스템 시간을 초 단위로 반환
        System.TimeSpan cspan = new System.TimeSpan(System.DateTime.Now.Ticks);
        // Local DateTime ticks since year 1 become whole seconds; Convert.ToInt64 rounds to
        // nearest, halves to even.
        return System.Convert.ToInt64(cspan.TotalSeconds);
    }


    public static void SetX(ref Transform transform, float x)
    {
        // Changes world position, keeping the other two axes; SetY and SetZ do the same for their
        // axis.
        Vector3 pos = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = pos;
    }

    public static void SetY(ref Transform transform, float y)
    {
        Vector3 pos = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = pos;
    }

    public static void SetZ(ref Transform transform, float z)
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = pos;
    }


    //////////////////////////////////////////////////////////////
    // 타입 게임오브젝트의 컴퍼넌트를 얻는다.
    //////////////////////////////////////////////////////////////
    public static T GetSafeComponent<T>(GameObject obj) where T : MonoBehaviour
    {
        T retval = obj.GetComponent<T>();

        if (retval == null)
        {
            Debug.LogError("Expected to find component of type " + typeof(T) + " but found none", obj);
        }

        return retval;
    }

    //////////////////////////////////////////////////////////////
    // 게임오브젝트의 자식중 이름이 만족하는 오브젝트가 있나
    //////////////////////////////////////////////////////////////
    public static GameObject FindInChildren(GameObject go, string name)
    {

        // The true argument includes inactive children, and go itself is also checked; the first
        // match in hierarchy order is returned, null if none.
        foreach (Transform tr in go.GetComponentsInChildren<Transform>(true))
        {
            if (tr.gameObject.name == name)
            {
                return tr.gameObject;
            }
        }

        return null;
    }

    internal static void SetActive(GameObject obj, bool state)
    {
        obj.SetActive(state); // 게임오브젝트의 활성상태를 변환한다.
    }

    internal static bool GetActive(GameObject obj)
    {
        return obj.activeInHierarchy; // 게임오브젝트의 활성상태를 알려준다.
    }

    internal static void SetActiveRecursively(GameObject rootObject, bool active)
    {
        rootObject.SetActive(active);
        // The list includes rootObject and inactive descendants, so every object in the tree gets
        // the same state.
        foreach (Transform child in rootObject.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.SetActive(active);
        }
    }
}
