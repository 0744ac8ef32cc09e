// Stand-in for the SDK singleton bases (Stan's Assets SA.Common.Pattern.Singleton, Day7SDK.Singleton) and Day7SDK.DataServerCommon.
using UnityEngine;

namespace SA.Common.Pattern {
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
        static T _instance;

        // Finds the live object of type T or makes one; a destroyed instance is looked up again.
        public static T Instance {
            get {
                if (_instance == null) {
                    _instance = UnityEngine.Object.FindObjectOfType<T>();
                    if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}

namespace Day7SDK {
    // The same find-or-make singleton under the Day7 SDK's name.
    public abstract class Singleton<T> : SA.Common.Pattern.Singleton<T> where T : MonoBehaviour {
    }

    public static class DataServerCommon {
        // The success code the stand-in servers send.
        public static string NORMAL_CONNECTION_CODE = "0000";
    }
}
