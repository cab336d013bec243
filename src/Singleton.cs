/*
 * Instance looks the component up lazily, once, and keeps it; whether found or newly created, it
 * is marked to survive scene loads.
 */
using UnityEngine;

/// <summary>
/// 单例基类：Instance 先找场景里已有的那个，没有就新建一个以类型命名的物体，切换场景时保留。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                // This also runs for an instance found in the scene, so a scene-placed one
                // outlives its scene after first access.
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
}
