/*
 * Drives one falling gem piece. The spawner calls SetRandomPos or SetTopRandomPos right after
 * Instantiate, and Start later gives the piece a random size and tilt, strong gravity on
 * MyRigidbody2D and a three-second lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
public class DropGen : MonoBehaviour {
    private RectTransform image;
    private MyRigidbody2D _rigidbody;
    private float x, y;
  

    private float _width;
    private float _height
    {
        get
        {
            return _width * 0.96f;
        }
    }

	// Use this for initialization
	void Start () {
        image = GetComponent<RectTransform>();
        _rigidbody = GetComponent<MyRigidbody2D>();
        SetRandomSize();
        SetRandomRotation();
        _rigidbody.gravityScale = 40;
        Destroy(gameObject,3);
    }

    private void SetRandomSize()
    {
        // The integer range gives 55 to 89, and the height is 0.96 of that, so 80 wide gives 76.8
        // high.
        _width = Random.Range(55, 90) ;
        if (image == null)
        {
            image = GetComponent<RectTransform>();
        }
        image.sizeDelta = new Vector2(_width, _height);

    }

    private void SetRandomRotation()
    {
        image.rotation = Quaternion.Euler(0,0,Random.Range(0,360));

    }

    public void SetRandomPos()
    {
        x = Random.Range(-620, 620);
        y = Random.Range(-350, 350);
        // SetRandomPos runs straight after Instantiate, before Start, so the RectTransform may not
        // be cached yet.
        if (image == null) {
            image = GetComponent<RectTransform>();
        }
        image.anchoredPosition = new Vector2(x, y);
        SetRandomV();
    }

    public void SetTopRandomPos(Sprite _spite)
    {
        x = Random.Range(-620, 620);
        y = 390;
        if (!image)
        {
            image = GetComponent<RectTransform>();
        }
        image.anchoredPosition = new Vector2(x, y);
        image.GetComponent<Image>().overrideSprite = _spite;
        SetRandomV();
    }

    private void SetRandomV()
    {
        if (_rigidbody == null) {
            _rigidbody = GetComponent<MyRigidbody2D>();
        }
        // Sets an initial velocity of 10 to 39 along Vector2.down, which MyRigidbody2D then
        // changes every frame.
        _rigidbody._imageV = Vector2.down* Random.Range(10,40);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
