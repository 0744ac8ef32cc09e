// Stand-in for UnityEngine.Events (Unity engine).
namespace UnityEngine.Events {

public delegate void UnityAction();
}
