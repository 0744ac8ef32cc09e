using UnityEngine;

public abstract class ClassSingleton<T> where T : ClassSingleton<T>, new()//new()인터페이스로 제약을 추가하여 인스턴스화하기 위해 새로운 멤버를 지정
{

    protected static T _instance;

    protected ClassSingleton() { }

    /// <summary>
    /// Builds the instance on first access. Init is not called here, and once _instance is cleared
    /// the next access builds a fresh one.
    /// </summary>
    public static T Instance
    {
        get
        {
            //_instance가 null이면 인스턴스(T)화하자
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    } //property

    public void OnApplicationQuit()
    {
        _instance = null;
    }

    public virtual void Init() { }
}
