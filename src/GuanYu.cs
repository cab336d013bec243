/*
 * Shows a panel when clicked. Whenever this component is enabled, it fills a text field with a
 * label followed by the company name from the SDK singleton.
 */
using UnityEngine;
using UnityEngine.UI;
public class GuanYu : MonoBehaviour
{
    [HideInInspector]
    public GameObject guanYu;

    public Text companyNameText;
    public void OnClick()
    {
        guanYu.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        companyNameText.text = "公司名称：" + Singleton<UnityCallSDK>.Instance.companyName;
    }
}
