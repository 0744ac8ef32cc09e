using UnityEngine;
using System.Collections.Generic;

public class ResourceManager : ClassSingleton<ResourceManager>
{
    private Dictionary<string, GameObject> _cache = new Dictionary<string, GameObject>();
    private Dictionary<string, Sprite> _cacheAtles = new Dictionary<string, Sprite>();

    //////////////////////////////////////////////////////////////
    /// 폴더 안의 파일를 전부 로딩하여 키값으로 이름으로 해쉬에 담아둔다.
    public void Load(string subfolder)
    {
        foreach (Object obj in Resources.LoadAll(subfolder))
        {
            GameObject go = obj as GameObject;
            // Keyed by asset name, so a later asset with the same name replaces the earlier entry.
            _cache[go.name] = go;
        }
    }

    // 이름을 키값으로 해쉬에서 얻는다.
    public GameObject Get(string key)
    {
        // A missing key throws KeyNotFoundException rather than returning null; GetAtles behaves
        // the same.
        return _cache[key];
    }

    // 이름을 키값으로 해쉬에서 제거한다.
    public void Remove(params string[] keys)
    {
        for (int i = 0; i < keys.Length; i++)
        {
            // Keys not in the cache are ignored.
            _cache.Remove(keys[i]);
        }
    }

    //////////////////////////////////////////////////////////////
    public void RemoveAll()
    {
        // Clears only the prefab cache; sprites loaded by LoadAtles stay.
        _cache.Clear();
    }

    // atles용 
    // subfolder 안의 파일를 전부 로딩하여 키값으로 이름으로 해쉬에 담아둔다.
    public void LoadAtles(string subfolder)
    {
        foreach (Sprite obj in Resources.LoadAll<Sprite>(subfolder))
        {
            _cacheAtles[obj.name] = obj;
        }
    }

    // 이름을 키값으로 해쉬에서 얻는다.
    public Sprite GetAtles(string key)
    {
        return _cacheAtles[key];
    }

    // 이름을 키값으로 해쉬에서 제거한다.
    public void RemoveAtles(params string[] keys)
    {
        for (int i = 0; i < keys.Length; i++)
        {
            _cacheAtles.Remove(keys[i]);
        }
    }
}
