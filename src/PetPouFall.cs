/*
 * Dresses this object in the cosmetic items equipped in MyStore and moves it by device tilt. Start
 * calls one create method per slot. Each reads the equipped product, fetches the matching prefab
 * from _prefabs and copies its sprite and color into the SpriteRenderer on that slot's Transform,
 * or clears the sprite when nothing is equipped. Update then shifts and rotates the object from
 * the accelerometer's x value, but only while _PouFall reports that play is not paused.
 */
using UnityEngine;

public class PetPouFall : MonoBehaviour {

    [SerializeField]
    private PouFall _PouFall;

    [SerializeField]
    private PrefabsList _prefabs;

    [SerializeField]
    private Transform _hairPosition;

    [SerializeField]
    private Transform _hatPosition;
    
    [SerializeField]
    private Transform _glassesPosition;
    
    [SerializeField]
    private Transform _clothesPosition;
    
    [SerializeField]
    private Transform _customPosition;
    
    [SerializeField]
    private Transform _moustachesPosition;
    
    [SerializeField]
    private Transform _eyelashPosition;

    // Use this for initialization
    void Start () {
        // Each call writes only its own slot's renderer, except createHair, which also sets or
        // clears the hat slot; this is why no separate hat call appears here.
        this.createHair();
        this.createGlasses();
        this.createClothe();
        this.createMoustache();
        this.createCustom();
        this.createEyelashes();
    }
	
	// Update is called once per frame
	void Update () {
        this.Move();
	}

    void Move()
    {
        // The pause flag from the shared PouFall gates all movement, so a paused game freezes both
        // position and rotation.
        if (!_PouFall.getPaused())
        {
            float posX = Input.acceleration.x;
            // Moves only while inside the ±2.6 band in the direction of tilt: right needs x < 2.6
            // and left needs x > -2.6. Each frame adds posX*0.2, so posX 0.5 moves 0.1. From x
            // 2.55, a posX of 1 reaches 2.75, past the bound, and after that only leftward tilt
            // moves it.
            if (posX > 0 && transform.position.x <2.6 || posX < 0 && transform.position.x > -2.6)
            {
                transform.position = new Vector3(transform.position.x + posX * 0.2f, transform.position.y, transform.position.z);
            }

            // The angle is -20 degrees per unit of acceleration, so posX 0.5 gives -10 degrees;
            // when posX is exactly 0 the last rotation is kept.
            if (posX != 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, -posX * 20);
            }
        }
    }

    /// <summary>
    /// Hair and hat share the head. Equipped hair wins and clears the hat sprite. A hat is used
    /// only when no hair is equipped, and then clears the hair sprite. With neither equipped, both
    /// are cleared.
    /// </summary>
    public void createHair()
    {
        MyStore.ProductHair productSelected = MyStore.Instance.getHairEquiped();
        if (productSelected != null)
        {
            GameObject go = _prefabs.getHair(productSelected._hairType);
            // Sprite and color are copied from a component on the prefab; the prefab itself is not
            // instantiated.
            _hairPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Hair>().getSprite().sprite;
            _hairPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Hair>().getSprite().color;
            _hatPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
        else
        {
            MyStore.ProductHat productSelectedHat = MyStore.Instance.getHatEquiped();
            if (productSelectedHat != null)
            {
                GameObject go = _prefabs.getHat(productSelectedHat._hatType);
                _hatPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Hat>().getSprite().sprite;
                _hatPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Hat>().getSprite().color;

                _hairPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
            else
            {
                _hatPosition.GetComponent<SpriteRenderer>().sprite = null;
                _hairPosition.GetComponent<SpriteRenderer>().sprite = null;
            }
        }
    }
    
    /// <summary>
    /// When nothing is equipped only the sprite is set to null, so a color from an earlier item
    /// stays on the renderer; the other slot methods follow the same rule.
    /// </summary>
    public void createGlasses()
    {
        MyStore.ProductGlasses productSelected = MyStore.Instance.getGlassesEquiped();
        if (productSelected != null)
        {
            GameObject go = _prefabs.getGlasses(productSelected._glassType);
            _glassesPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Glass>().getSprite().sprite;
            _glassesPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Glass>().getSprite().color;
        }
        else _glassesPosition.GetComponent<SpriteRenderer>().sprite = null;
    }
    
    public void createEyelashes()
    {
        MyStore.ProductEyelash productSelected = MyStore.Instance.getEyelashesEquiped();
        if (productSelected != null)
        {
            GameObject go = _prefabs.getEyelash(productSelected._eyelashType);
            _eyelashPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Eyelashes>().getSprite().sprite;
            _eyelashPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Eyelashes>().getSprite().color;
        }
        else _eyelashPosition.GetComponent<SpriteRenderer>().sprite = null;
    }
    
    public void createClothe()
    {
        MyStore.ProductClothes productSelected = MyStore.Instance.getClotheEquiped();
        if (productSelected != null)
        {
            GameObject go = _prefabs.getClothe(productSelected._clotheType);
            _clothesPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Clothe>().getSprite().sprite;
            _clothesPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Clothe>().getSprite().color;
        }
        else _clothesPosition.GetComponent<SpriteRenderer>().sprite = null;
    }
    
    public void createCustom()
    {
        MyStore.ProductCustom productSelected = MyStore.Instance.getCustomEquiped();
       
        if (productSelected != null)
        {
            // The custom product's type selects the prefab, in the same way the other slots use
            // their own type field.
            GameObject go = _prefabs.getCustom(productSelected._customType);
            _customPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Custom>().getSprite().sprite;
            _customPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Custom>().getSprite().color;
            
        }
        else
        {
            _customPosition.GetComponent<SpriteRenderer>().sprite = null;
        }
        
    }
    
    public void createMoustache()
    {
        MyStore.ProductMoustaches productSelected = MyStore.Instance.getMoustacheEquiped();
        if (productSelected != null)
        {
            GameObject go = _prefabs.getMoustache(productSelected._moustacheType);
            _moustachesPosition.GetComponent<SpriteRenderer>().sprite = go.GetComponent<Moustach>().getSprite().sprite;
            _moustachesPosition.GetComponent<SpriteRenderer>().color = go.GetComponent<Moustach>().getSprite().color;
        }
        else _moustachesPosition.GetComponent<SpriteRenderer>().sprite = null;
    }
}
