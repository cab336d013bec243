using UnityEngine;

public class StartTime : MonoBehaviour
{
    void Awake()
    {
        // Date fields stay zero until the next whole minute.
        Singleton<LoaclTimeManager>.Instance.GetTime(); // 启动协程更新时间
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
