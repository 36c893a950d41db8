/*
 * On first trigger contact, adds one coin to PouFall and starts fading the sprite by 0.04 alpha
 * per frame. Later contacts add nothing.
 */
using UnityEngine;

public class CoinPouFall : MonoBehaviour {
    [SerializeField]
    private SpriteRenderer _Sprite;
    private bool ReductAlpha;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (ReductAlpha)
        {
            // Building a new Color also resets RGB to white.
            Color _Color = new Color(1, 1, 1, _Sprite.color.a - 0.04f);
            _Sprite.color = _Color;
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (!ReductAlpha)
        {
            PouFall PouScript = FindObjectOfType<PouFall> ();
            PouScript.addCoin();
        }
        ReductAlpha = true;
    }
}
