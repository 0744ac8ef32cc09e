// Stand-in for the device and social plugins (Day7AdPlugin.AndroidInterface, AndroidToast, TwitterManager, ScreenshotManager, Facebook.Unity.FB): it prints what it is asked and lets the code run.
using System;
using System.IO;
using UnityEngine;

namespace Day7AdPlugin {
    public static class AndroidInterface {
        static bool granted;

        public static bool checkPermission() { return granted; }

        public static void requestPermission() {
            Engine.Print("permission: requested and granted");
            granted = true;
        }
    }
}

namespace Facebook.Unity {
    public static class FB {
        public static void Init(Action onInitComplete, Action<bool> onHideUnity) {
            Engine.Print("facebook: Init");
            if (onInitComplete != null) onInitComplete();
        }
    }
}

public static class AndroidToast {
    public static void ShowToastNotification(string message, int duration) { Engine.Print("toast: " + message); }
}

public class TwitterManager {
    public static TwitterManager Instance { get; } = new TwitterManager();

    public event Action<bool> OnTwitterPostSuccess;

    public void TwitterPostSend(string message, Texture2D image) {
        Engine.Print("twitter: " + message + (image != null ? " [image " + image.name + "]" : ""));
        if (OnTwitterPostSuccess != null) OnTwitterPostSuccess(true);
    }
}

public static class ScreenshotManager {
    public static event Action<string> OnImageSaved;

    // Writes an empty (blank) image file under persistentDataPath and reports its path.
    public static void SaveImage(Texture2D texture, string fileName, string a, string b) {
        string path = Path.Combine(Application.persistentDataPath, fileName + "." + a);
        File.WriteAllBytes(path, new byte[0]);
        Engine.Print("screenshot: saved " + path);
        if (OnImageSaved != null) OnImageSaved(path);
    }
}
