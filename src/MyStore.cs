/*
 * Runs one persistent shop on top of the Market.Store base. Start registers inspector-filled
 * arrays of cosmetic, food and in-app products with the base catalogue, then loads their saved
 * state through a StoragePlayerPrefs component. Save writes that state back, and it also runs when
 * the live instance is destroyed. Each cosmetic category has its own equip logic that flips
 * Equipped flags, and hair and hat clear each other. Purchases go through OpenIAB-based
 * transactions whose Success handlers grant coins, unlock every cosmetic or notify BxAds, while
 * getRandomProduct and PurchaseFacebookProducts grant items directly.
 */
using UnityEngine;
using Market;
using OnePF;
using BxLib.BxAds;

/// <summary>
/// The attribute makes the engine add a StoragePlayerPrefs next to this component, which Start
/// fetches; Read and Save both go through it.
/// </summary>
[RequireComponent(typeof(StoragePlayerPrefs))]
public class MyStore : Market.Store
{
    /// <summary>
    /// Assigned in Start just before Read; Read and Save dereference it, so neither can be used
    /// before Start has run.
    /// </summary>
    StoragePlayerPrefs storage;

    /* Food data */
    [System.Serializable]
    public class ProductFood : Product
    {
        /// <summary>
        /// Key that getFood(eFoods) and buyLevelRequest match on, and that the gift code passes to
        /// the prefab list to find the matching sprite.
        /// </summary>
        [SerializeField]
        public eFoods _foodType;
        /// <summary>
        /// Grouping that getFoodWithClass filters on, independent of whether the food is owned.
        /// </summary>
        [SerializeField]
        public eFoodsClass _foodClass;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        /// <summary>
        /// PurchaseFacebookProducts has no loop over foods, so this flag is not read for foods in
        /// this class.
        /// </summary>
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductFood(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    /// <summary>
    /// Food catalogue filled in the inspector; Start registers every element with the base store,
    /// and the food lookups read each element's fields without a null check.
    /// </summary>
    [SerializeField]
    ProductFood[] m_foods = null;

    /// <summary>
    /// Lamp entries share the food entry's shape minus the class grouping; equipLamp clears the
    /// previously equipped lamp when a new one is equipped.
    /// </summary>
    [System.Serializable]
    public class ProductLamps : Product
    {
        [SerializeField]
        public eLamps _lampType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductLamps(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductLamps[] m_lamps = null;

    [System.Serializable]
    public class ProductPlant : Product
    {
        [SerializeField]
        public ePlant _plantType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductPlant(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductPlant[] m_plants = null;

    [System.Serializable]
    public class ProductSoaps : Product
    {
        [SerializeField]
        public eSoaps _soapType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductSoaps(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductSoaps[] m_soaps = null;

    [System.Serializable]
    public class ProductShowers : Product
    {
        [SerializeField]
        public eShowers _showerType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductShowers(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductShowers[] m_showers = null;

    [System.Serializable]
    public class ProductPotas : Product
    {
        [SerializeField]
        public ePotas _potaType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductPotas(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductPotas[] m_potas = null;

    [System.Serializable]
    public class ProductBalls : Product
    {
        [SerializeField]
        public eBalls _ballsType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductBalls(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductBalls[] m_balls = null;

    /// <summary>
    /// Hair entries; equipping one also clears every hat through unequipHat, and equipHat clears
    /// hair the same way, so the two slots are never set together by these methods.
    /// </summary>
    [System.Serializable]
    public class ProductHair : Product
    {
        [SerializeField]
        public eHairs _hairType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductHair(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductHair[] m_hair = null;

    [System.Serializable]
    public class ProductHat : Product
    {
        [SerializeField]
        public eHat _hatType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductHat(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductHat[] m_hat = null;

    [System.Serializable]
    public class ProductClothes : Product
    {
        [SerializeField]
        public eClothes _clotheType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductClothes(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductClothes[] m_clothes = null;

    /// <summary>
    /// Custom items use the rarest gift roll in getRandomProduct, 1 in 2300 per item instead of 1
    /// in 210.
    /// </summary>
    [System.Serializable]
    public class ProductCustom : Product
    {
        [SerializeField]
        public eCustom _customType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductCustom(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductCustom[] m_custom = null;

    [System.Serializable]
    public class ProductGlasses : Product
    {
        [SerializeField]
        public eGlasses _glassType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductGlasses(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductGlasses[] m_glasses = null;

    [System.Serializable]
    public class ProductEyelash : Product
    {
        [SerializeField]
        public eEyelash _eyelashType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductEyelash(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductEyelash[] m_eyelash = null;

    [System.Serializable]
    public class ProductMoustaches : Product
    {
        [SerializeField]
        public eMoustaches _moustacheType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductMoustaches(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductMoustaches[] m_moustaches = null;

    /// <summary>
    /// Backgrounds have only lookups in this class, no equip method, but unlockAll, getHaveAll, and
    /// the gift roll all include them.
    /// </summary>
    [System.Serializable]
    public class ProductBackground : Product
    {
        [SerializeField]
        public eBackground _BackgroundType;
        [SerializeField]
        public float Price;
        [SerializeField]
        public int LevelRequest;
        [SerializeField]
        public bool BuyLevelRequest;
        [SerializeField]
        public bool IsFacebookProduct;

        public ProductBackground(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductBackground[] m_background = null;

    /// <summary>
    /// Carries only a price and no type key; Start registers these entries with the base catalogue,
    /// and none of the type lookups below read them.
    /// </summary>
    [System.Serializable]
    public class ProductIap : Product
    {
        [SerializeField]
        public float Price;
        
        public ProductIap(string id, string inapId, string name, string description, float quantity)
            : base(id, inapId, name, description, quantity) { }
    }
    [SerializeField]
    ProductIap[] m_productIap = null;

    /// <summary>
    /// Registered with the base store in Start and also walked directly by Read and Save; the
    /// "coin" entry is what getCoins, buyCoins and BuyMyProductX look up.
    /// </summary>
    [SerializeField]
    Market.Currency[] currencies = null;

    /// <summary>
    /// Transaction for the unlock-everything ticket; it only forwards success to the base class,
    /// while the unlock itself happens in the unlockAll handler that buyUnlockAll attaches to
    /// Success.
    /// </summary>
    public class TransactionUnlockAll : TransactionOpenIAB
    {
        /// <summary>
        /// Passes 1 and the caller's buyOnce flag to the base; buyUnlockAll passes true.
        /// </summary>
        public TransactionUnlockAll(Product ticket, bool buyOnce)
            : base(ticket, 1, buyOnce)
        {
        }

        protected override void PurchaseSucceded(Purchase obj)
        {
            base.PurchaseSucceded(obj);
        }
    }

    /// <summary>
    /// Same forwarding shape as TransactionUnlockAll; the follow-up work lives in RemoveAds, which
    /// buyRemoveAds attaches to Success.
    /// </summary>
    public class TransactionRemoveAds : TransactionOpenIAB
    {
        public TransactionRemoveAds(Product ticket, bool buyOnce)
            : base(ticket, 1, buyOnce)
        {
        }

        protected override void PurchaseSucceded(Purchase obj)
        {
            base.PurchaseSucceded(obj);
        }
    }

    /// <summary>
    /// Paid coin pack: on success it credits the stored currency first, then lets the base handle
    /// the purchase, then tells BxAds a purchase completed.
    /// </summary>
    public class TransactionGiveCoins : TransactionOpenIAB
    {
        /// <summary>
        /// Amount credited on success, fixed when buyCoins builds the transaction.
        /// </summary>
        float _quantity;
        Currency m_currency;

        /// <summary>
        /// buyOnce is fixed to false here, unlike the unlock-all and remove-ads tickets, which pass
        /// true.
        /// </summary>
        public TransactionGiveCoins(Product ticket, Currency c, float quantity)
            : base(ticket, 1, false)
        {
            m_currency = c;
            _quantity = quantity;
        }

        protected override void PurchaseSucceded(Purchase obj)
        {
            // Credits through Store.Current, which Start sets to this instance. The balance is
            // already raised by the time base.PurchaseSucceded runs.
            Store.Current.Give(m_currency, _quantity);
            base.PurchaseSucceded(obj);
            BxAds.GetInstance().OnPurchaseCompleted();
        }
    }

    /// <summary>
    /// Prefab lookup used only by getRandomProduct to fetch the sprite of the gifted item by its
    /// type.
    /// </summary>
    [SerializeField]
    PrefabsList _prefabs;

    /// <summary>
    /// Holds the first MyStore to wake; later copies destroy themselves in Awake.
    /// </summary>
    static MyStore s_instance = null;
    /// <summary>
    /// Null before the first Awake and again after the live instance has been destroyed.
    /// </summary>
    public static MyStore Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// Keeps one store across scene loads. The first instance is kept alive through loads; any
    /// other copy destroys its GameObject and returns before base.Awake, so the duplicate never
    /// initialises the base store.
    /// </summary>
    protected virtual void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (s_instance != this)
        {
            // Destroy only takes effect at the end of the frame, hence the explicit return to stop
            // the rest of Awake.
            Destroy(gameObject);
            return;
        }

        // Only the surviving instance reaches the base Awake.
        base.Awake();
    }


    /// <summary>
    /// Builds the catalogue, then loads saved state, then runs the sample purchase. The order
    /// matters because Read walks the base Products list and needs storage, and BuyMyProductX looks
    /// products and currencies up by id.
    /// </summary>
    protected virtual void Start()
    {
        // Base setup runs first, before any product or currency is registered here.
        base.Start();

        // Makes this the store that TransactionGiveCoins credits through Store.Current.
        Store.Current = this;

        // Every inspector entry of each category is handed to AddProduct so FindProduct and the
        // base Products list can see it.
        foreach (Product item in m_foods)
        {
            AddProduct(item);
        }

        foreach (Product item in m_lamps)
        {
            AddProduct(item);
        }

        foreach (Product item in m_plants)
        {
            AddProduct(item);
        }

        foreach (Product item in m_soaps)
        {
            AddProduct(item);
        }

        foreach (Product item in m_showers)
        {
            AddProduct(item);
        }

        foreach (Product item in m_potas)
        {
            AddProduct(item);
        }

        foreach (Product item in m_balls)
        {
            AddProduct(item);
        }

        foreach (Product item in m_hair)
        {
            AddProduct(item);
        }

        foreach (Product item in m_hat)
        {
            AddProduct(item);
        }

        foreach (Product item in m_clothes)
        {
            AddProduct(item);
        }

        foreach (Product item in m_custom)
        {
            AddProduct(item);
        }

        foreach (Product item in m_glasses)
        {
            AddProduct(item);
        }

        foreach (Product item in m_eyelash)
        {
            AddProduct(item);
        }

        foreach (Product item in m_moustaches)
        {
            AddProduct(item);
        }

        foreach (Product item in m_background)
        {
            AddProduct(item);
        }

        foreach (Product item in m_productIap)
        {
            AddProduct(item);
        }

        // Currencies are added after all products; Read later loads them from this same array.
        foreach (Market.Currency item in currencies)
        {
            AddCurrency(item);
        }

        // Fetched only now, after registration; Read on the next line is its first user.
        storage = GetComponent<StoragePlayerPrefs>();

        Read();

        // Runs on every start, after loading, so the attempt sees the restored coin balance.
        BuyMyProductX();
    }

    /// <summary>
    /// Only the live singleton saves and tears down the base. A duplicate removed in Awake also
    /// gets OnDestroy but skips this block, so it does not write its own unloaded state over the
    /// saved data.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (s_instance == this)
        {
            Save();
            base.OnDestroy();
            // Cleared last, after Save and the base teardown, so a store created later can
            // register itself as the instance.
            s_instance = null;
        }
    }

    /// <summary>
    /// Sample virtual purchase of the product with id "product-1", paid in "coin". It does nothing
    /// if either id is missing from the catalogue, and it reports the outcome only through the log
    /// handlers below.
    /// </summary>
    public void BuyMyProductX()
    {
        Product productToBuy = FindProduct("product-1");
        Currency coinsCurrency = FindCurrency("coin");
        if (productToBuy != null && coinsCurrency != null)
        {
            // The two numeric arguments go straight to TransactionVirtual together with buyOnce
            // set to false.
            TransactionVirtual t = new TransactionVirtual(5f, 1f, productToBuy, coinsCurrency, false);
            t.Success += ProductXSuccess;
            t.Fail += ProductXFail;
            Buy(t);
        }
    }

    /// <summary>
    /// Failure and success of the sample purchase are only logged; no state is changed here.
    /// </summary>
    void ProductXFail(ITransaction transaction)
    {
        Debug.LogError("Product X transaction faileded");
    }

    void ProductXSuccess(ITransaction transaction)
    {
        Debug.Log("Product X transaction succeded");
    }

    /// <summary>
    /// Loads saved state into objects that are already registered. For each product and currency it
    /// asks storage for a key/value map, passing the object's current Serialize output. It calls
    /// Deserialize only when a map comes back, so a null result leaves the inspector values in
    /// place.
    /// </summary>
    public void Read()
    {
        string info = string.Empty;
        // The info text that storage fills is not read afterwards.
        storage.Read(out info);

        // Read products
        foreach (Product product in Products)
        {
            System.Collections.Generic.Dictionary<string, string> deserializeValue = storage.GetProduct(product.Id, product.Serialize());

            if (deserializeValue != null)
            {
                product.Deserialize(deserializeValue);
            }
        }

        // Read currencies
        foreach (Market.Currency currency in currencies)
        {
            // Currencies are read from the local array, the same one Start registered.
            System.Collections.Generic.Dictionary<string, string> deserializeValue = storage.GetCurrency(currency.Id, currency.Serialize());

            if (deserializeValue != null)
            {
                currency.Deserialize(deserializeValue);
            }
        }
    }

    /// <summary>
    /// SyncParse and SaveParse have empty bodies, so calling them has no effect.
    /// </summary>
    public void SyncParse() { }
    /// <summary>
    /// Mirrors Read: writes every registered product and every currency into storage, then asks
    /// storage to persist. It is called from OnDestroy, from each buy method, and from the unlock
    /// and remove-ads handlers.
    /// </summary>
    public void Save()
    {
        foreach (Product product in Products)
        {
            storage.SetProduct(product.Id, product.Serialize());
        }

        // Save currencies
        foreach (Market.Currency currency in currencies)
        {
            storage.SetCurrency(currency.Id, currency.Serialize());
        }

        string info = string.Empty;
        // The commit runs last, so every Set call above is included in it.
        storage.Save(out info);
    }
    public void SaveParse() { }

    /// <summary>
    /// Returns whatever FindCurrency yields for the "coin" id.
    /// </summary>
    public Market.Currency getCoins()
    {
        Market.Currency pCurrency = FindCurrency("coin");
		return pCurrency;
    }

    /** Food function **/
    public ProductFood[] getFood()
    {
        // Packs owned foods (Quantity above zero) at the front of an array the size of the whole
        // catalogue, and the remaining slots stay null. Example: quantities 0, 2, 1 give [food 1,
        // food 2, null], so callers must stop at the first null.
        ProductFood[] pList = new ProductFood[m_foods.Length];
        int i = 0;
        for (int j = 0; j < m_foods.Length; j++)
        {
            // Clearing slot j never overwrites a packed entry, because i never exceeds j.
            pList[j] = null;
            if (m_foods[j].Quantity > 0)
            {
                pList[i] = m_foods[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Same packing as getFood, but filtered on _foodClass and ignoring ownership; unmatched slots
    /// at the end stay null.
    /// </summary>
    public ProductFood[] getFoodWithClass(eFoodsClass pClass)
    {
        ProductFood[] pList = new ProductFood[m_foods.Length];
        int i = 0;
        for (int j = 0; j < m_foods.Length; j++)
        {
            pList[j] = null;
            if (m_foods[j]._foodClass == pClass)
            {
                pList[i] = m_foods[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Returns the first food of the given type, or null if there is none. It stops at the first
    /// hit, unlike the other type lookups in this class, which keep scanning and return the last
    /// match.
    /// </summary>
    public ProductFood getFood(eFoods pType)
    {
        ProductFood pList = null;
        for (int j = 0; j < m_foods.Length; j++)
        {
            if (m_foods[j]._foodType == pType)
            {
                pList = m_foods[j];
                break;
            }
        }
		return pList;
    }

    /// <summary>
    /// Sets Equipped on the first food of the given type and leaves other foods untouched; nothing
    /// here saves the change.
    /// </summary>
    public void buyLevelRequest(eFoods pType)
    {
        for (int j = 0; j < m_foods.Length; j++)
        {
            if (m_foods[j]._foodType == pType)
            {
                m_foods[j].Equipped = true;
                break;
            }
        }
    }

    /** Pota function **/
    public ProductPotas[] getPotas()
    {
        // Same packing of owned entries as getFood, applied to potas.
        ProductPotas[] pList = new ProductPotas[m_potas.Length];
        int i = 0;
        for (int j = 0; j < m_potas.Length; j++)
        {
            pList[j] = null;
            if (m_potas[j].Quantity > 0)
            {
                pList[i] = m_potas[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Returns the last pota of the given type, or null.
    /// </summary>
    public ProductPotas getPotas(ePotas pType)
    {
        ProductPotas pList = null;
        for (int j = 0; j < m_potas.Length; j++)
        {
            if (m_potas[j]._potaType == pType)
            {
                pList = m_potas[j];
            }
        }
		return pList;
    }
	
	/// <summary>
	/// Hands back the field itself rather than a copy, so changes to its elements change the
	/// store's own products.
	/// </summary>
	public ProductPotas[] getAllPotas()
    {
		return m_potas;
    }

    /** Soaps function **/
    public void equipSoap(eSoaps pType)
    {
        // Equips the soap of the given type only if it is owned and not already equipped, then
        // clears one other soap that was equipped. Example: soap 0 is equipped and soap 2 is
        // owned, so equipSoap with soap 2's type sets soap 2, records unequip 0, and clears soap
        // 0. If the target is unowned or already equipped, newProduct stays false and nothing is
        // cleared.
        bool newProduct = false;
        int unequip = 0;
        int pSoapEquiped = 0;
        for (int j = 0; j < m_soaps.Length; j++)
        {
            if (m_soaps[j]._soapType == pType)
            {
                if (m_soaps[j].Quantity > 0 && !m_soaps[j].Equipped)
                {
                    m_soaps[j].Equipped = true;
                    newProduct = true;
                    pSoapEquiped = j;
                }
            }
            else
            {
                // Records the index of the last other equipped soap seen; if several others are
                // equipped, only that last one is cleared below.
                if (m_soaps[j].Equipped)
                {
                    unequip = j;
                }
            }
        }

        // When no other soap was equipped, unequip is still 0. If the new soap is not at index 0,
        // this clears index 0, which was already off; if it is at index 0, the guard skips the
        // step.
        if (newProduct && unequip != pSoapEquiped)
        {
            m_soaps[unequip].Equipped = false;
        }
    }

    /// <summary>
    /// Returns the last equipped soap in array order, or null when none is equipped.
    /// </summary>
    public ProductSoaps getSoapEquipped()
    {
        ProductSoaps pList = null;
        for (int j = 0; j < m_soaps.Length; j++)
        {
            if (m_soaps[j].Equipped)
            {
                pList = m_soaps[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Returns the live array, not a copy.
    /// </summary>
    public ProductSoaps[] getSoaps()
    {
        return m_soaps;
    }

    /// <summary>
    /// Returns the last soap of the given type, or null.
    /// </summary>
    public ProductSoaps getSoap(eSoaps pType)
    {
        ProductSoaps pList = null;
        for (int j = 0; j < m_soaps.Length; j++)
        {
            if (m_soaps[j]._soapType == pType)
            {
                pList = m_soaps[j];
            }
        }
        return pList;
    }

    /** Shower function **/
    public void equipShower(eShowers pType)
    {
        // Same one-at-a-time rule as equipSoap, applied to showers, including the index-0 default
        // for the slot to clear.
        bool newProduct = false;
        int unequip = 0;
        int pShowerEquiped = 0;
        for (int j = 0; j < m_showers.Length; j++)
        {
            if (m_showers[j]._showerType == pType)
            {
                if (m_showers[j].Quantity > 0 && !m_showers[j].Equipped)
                {
                    m_showers[j].Equipped = true;
                    newProduct = true;
                    pShowerEquiped = j;
                }
            }
            else
            {
                if (m_showers[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pShowerEquiped)
        {
            m_showers[unequip].Equipped = false;
        }
    }

    /// <summary>
    /// Returns the last equipped shower in array order, or null.
    /// </summary>
    public ProductShowers getShowerEquipped()
    {
        ProductShowers pList = null;
        for (int j = 0; j < m_showers.Length; j++)
        {
            if (m_showers[j].Equipped)
            {
                pList = m_showers[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Returns the last shower of the given type, or null.
    /// </summary>
    public ProductShowers getShower(eShowers pType)
    {
        ProductShowers pList = null;
        for (int j = 0; j < m_showers.Length; j++)
        {
            if (m_showers[j]._showerType == pType)
            {
                pList = m_showers[j];
            }
        }
		return pList;
    }

    public ProductShowers[] getShowers()
    {        
        return m_showers;
    }

    /** Lamps function **/
    public ProductLamps[] getLamps()
    {
        // Returns the live lamp array.
        return m_lamps;
    }

    /// <summary>
    /// Returns the last lamp matching the type, or null.
    /// </summary>
    public ProductLamps getLamp(eLamps pType)
    {
        ProductLamps pList = null;
        for (int j = 0; j < m_lamps.Length; j++)
        {
            if (m_lamps[j]._lampType == pType)
            {
                pList = m_lamps[j];
            }
        }
		
		return pList;
    }

    /// <summary>
    /// Equips an owned lamp that is not yet equipped and clears the last other equipped lamp, with
    /// the same index-0 default as equipSoap.
    /// </summary>
    public void equipLamp(eLamps pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pRoomEquiped = 0;
        for (int j = 0; j < m_lamps.Length; j++)
        {
            if (m_lamps[j]._lampType == pType)
            {
                if (m_lamps[j].Quantity > 0 && !m_lamps[j].Equipped)
                {
                    m_lamps[j].Equipped = true;
                    newProduct = true;
                    pRoomEquiped = j;
                }
            }
            else
            {
                if (m_lamps[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pRoomEquiped)
        {
            m_lamps[unequip].Equipped = false;
        }
    }

    /// <summary>
    /// Returns the last equipped lamp, or null.
    /// </summary>
    public ProductLamps getLampEquipped()
    {
        ProductLamps pList = null;
        for (int j = 0; j < m_lamps.Length; j++)
        {
            if (m_lamps[j].Equipped)
            {
                pList = m_lamps[j];
            }
        }
		return pList;
    }

    /** plants function **/
    public ProductPlant[] getPlants()
    {
        // Returns the live plant array; the overload below looks an entry up by type.
        return m_plants;
    }

    public ProductPlant getPlants(ePlant pType)
    {
        ProductPlant pList = null;
        for (int j = 0; j < m_plants.Length; j++)
        {
            if (m_plants[j]._plantType == pType)
            {
                pList = m_plants[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Same equip rule as equipSoap, for plants.
    /// </summary>
    public void equipPlant(ePlant pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pPlantEquiped = 0;
        for (int j = 0; j < m_plants.Length; j++)
        {
            if (m_plants[j]._plantType == pType)
            {
                if (m_plants[j].Quantity > 0 && !m_plants[j].Equipped)
                {
                    m_plants[j].Equipped = true;
                    newProduct = true;
                    pPlantEquiped = j;
                }
            }
            else
            {
                if (m_plants[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pPlantEquiped)
        {
            m_plants[unequip].Equipped = false;
        }
    }

    public ProductPlant getPlantEquipped()
    {
        ProductPlant pList = null;
        for (int j = 0; j < m_plants.Length; j++)
        {
            if (m_plants[j].Equipped)
            {
                pList = m_plants[j];
            }
        }
		return pList;
    }

    /**    Background   **/
    public ProductBackground[] getBackground()
    {
        // Returns the live background array; there is no equip method for backgrounds.
        return m_background;
    }

    /// <summary>
    /// Returns the last background of the given type, or null.
    /// </summary>
    public ProductBackground getBackground(eBackground pType)
    {
        ProductBackground pList = null;
        for (int j = 0; j < m_background.Length; j++)
        {
            if (m_background[j]._BackgroundType == pType)
            {
                pList = m_background[j];
            }
        }
		return pList;
    }

    /** balls function **/
    public ProductBalls[] getBalls()
    {
        return m_balls;
    }

    public ProductBalls getBalls(eBalls pType)
    {
        ProductBalls pList = null;
        for (int j = 0; j < m_balls.Length; j++)
        {
            if (m_balls[j]._ballsType == pType)
            {
                pList = m_balls[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Same equip rule for balls; an item counts as owned when its Quantity is above zero.
    /// </summary>
    public void equipBall(eBalls pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pBallEquiped = 0;
        for (int j = 0; j < m_balls.Length; j++)
        {
            if (m_balls[j]._ballsType == pType)
            {
                if (m_balls[j].Quantity > 0 && !m_balls[j].Equipped)
                {
                    m_balls[j].Equipped = true;
                    newProduct = true;
                    pBallEquiped = j;
                }
            }
            else
            {
                if (m_balls[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pBallEquiped)
        {
            m_balls[unequip].Equipped = false;
        }
    }

    public ProductBalls getBallEquipped()
    {
        ProductBalls pList = null;
        for (int j = 0; j < m_balls.Length; j++)
        {
            if (m_balls[j].Equipped)
            {
                pList = m_balls[j];
            }
        }
		return pList;
    }

    /** hair function **/
    public ProductHair getHair(eHairs pType)
    {
        // Returns the last hair of the given type, or null.
        ProductHair pList = null;
        for (int j = 0; j < m_hair.Length; j++)
        {
            if (m_hair[j]._hairType == pType)
            {
                pList = m_hair[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Returns the last equipped hair, or null.
    /// </summary>
    public ProductHair getHairEquiped()
    {
        ProductHair pList = null;
        for (int j = 0; j < m_hair.Length; j++)
        {
            if (m_hair[j].Equipped)
            {
                pList = m_hair[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Clears Equipped on every hair; equipHat calls it so that a hat and hair are not equipped
    /// together.
    /// </summary>
    public void unequipHair()
    {
        for (int j = 0; j < m_hair.Length; j++)
        {
            if (m_hair[j].Equipped)
            {
                m_hair[j].Equipped = false;
            }
        }
    }

    public ProductHair[] getHair()
    {
        return m_hair;
    }

    /// <summary>
    /// Same packing as getFood: owned hair first, null padding after.
    /// </summary>
    public ProductHair[] getHairBought()
    {
        ProductHair[] pList = new ProductHair[m_hair.Length];
        int i = 0;
        for (int j = 0; j < m_hair.Length; j++)
        {
            pList[j] = null;
            if (m_hair[j].Quantity > 0)
            {
                pList[i] = m_hair[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Works like equipSoap, but equipping a hair also calls unequipHat, which removes any equipped
    /// hat. Hats are left alone if the chosen hair is unowned or already equipped.
    /// </summary>
    public void equipHair(eHairs pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pBallEquiped = 0;
        for (int j = 0; j < m_hair.Length; j++)
        {
            if (m_hair[j]._hairType == pType)
            {
                if (m_hair[j].Quantity > 0 && !m_hair[j].Equipped)
                {
                    m_hair[j].Equipped = true;
                    newProduct = true;
                    pBallEquiped = j;
                    // unequipHat only touches the hat array, so calling it inside the hair loop
                    // does not disturb this scan.
                    unequipHat();
                }
            }
            else
            {
                if (m_hair[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pBallEquiped)
        {
            m_hair[unequip].Equipped = false;
        }
    }

    /** hat function **/
    public ProductHat getHat(eHat pType)
    {
        ProductHat pList = null;
        for (int j = 0; j < m_hat.Length; j++)
        {
            if (m_hat[j]._hatType == pType)
            {
                pList = m_hat[j];
            }
        }
		return pList;
    }

    public ProductHat getHatEquiped()
    {
        ProductHat pList = null;
        for (int j = 0; j < m_hat.Length; j++)
        {
            if (m_hat[j].Equipped)
            {
                pList = m_hat[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Mirror of unequipHair: clears every hat, and equipHair calls it.
    /// </summary>
    public void unequipHat()
    {
        for (int j = 0; j < m_hat.Length; j++)
        {
            if (m_hat[j].Equipped)
            {
                m_hat[j].Equipped = false;
            }
        }
    }

    public ProductHat[] getHat()
    {
        return m_hat;
    }

    /// <summary>
    /// Owned hats are packed first, with nulls after.
    /// </summary>
    public ProductHat[] getHatBought()
    {
        ProductHat[] pList = new ProductHat[m_hat.Length];
        int i = 0;
        for (int j = 0; j < m_hat.Length; j++)
        {
            pList[j] = null;
            if (m_hat[j].Quantity > 0)
            {
                pList[i] = m_hat[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Mirror of equipHair: equipping a hat also clears every hair through unequipHair.
    /// </summary>
    public void equipHat(eHat pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pBallEquiped = 0;
        for (int j = 0; j < m_hat.Length; j++)
        {
            if (m_hat[j]._hatType == pType)
            {
                if (m_hat[j].Quantity > 0 && !m_hat[j].Equipped)
                {
                    m_hat[j].Equipped = true;
                    newProduct = true;
                    pBallEquiped = j;
                    unequipHair();
                }
            }
            else
            {
                if (m_hat[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pBallEquiped)
        {
            m_hat[unequip].Equipped = false;
        }
    }

    /** Glasses function **/
    public ProductGlasses getGlasses(eGlasses pType)
    {
        // Returns the last glasses entry of the given type, or null.
        ProductGlasses pList = null;
        for (int j = 0; j < m_glasses.Length; j++)
        {
            if (m_glasses[j]._glassType == pType)
            {
                pList = m_glasses[j];
            }
        }
		return pList;
    }

    public ProductGlasses getGlassesEquiped()
    {
        ProductGlasses pList = null;
        for (int j = 0; j < m_glasses.Length; j++)
        {
            if (m_glasses[j].Equipped)
            {
                pList = m_glasses[j];
            }
        }
        return pList;
    }

    /// <summary>
    /// Clears every equipped glasses entry; unlike hair and hat, no equip method in this class
    /// calls it.
    /// </summary>
    public void unequipGlasses()
    {
        for (int j = 0; j < m_glasses.Length; j++)
        {
            if (m_glasses[j].Equipped)
            {
                m_glasses[j].Equipped = false;
            }
        }
    }

    public ProductGlasses[] getGlasses()
    {
        return m_glasses;
    }

    /// <summary>
    /// Owned glasses are packed first, with nulls after.
    /// </summary>
    public ProductGlasses[] getGlassesBought()
    {
        ProductGlasses[] pList = new ProductGlasses[m_glasses.Length];
        int i = 0;
        for (int j = 0; j < m_glasses.Length; j++)
        {
            pList[j] = null;
            if (m_glasses[j].Quantity > 0)
            {
                pList[i] = m_glasses[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Same equip rule for glasses, with no link to other slots.
    /// </summary>
    public void equipGlasses(eGlasses pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pBallEquiped = 0;
        for (int j = 0; j < m_glasses.Length; j++)
        {
            if (m_glasses[j]._glassType == pType)
            {
                if (m_glasses[j].Quantity > 0 && !m_glasses[j].Equipped)
                {
                    m_glasses[j].Equipped = true;
                    newProduct = true;
                    pBallEquiped = j;
                }
            }
            else
            {
                if (m_glasses[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pBallEquiped)
        {
            m_glasses[unequip].Equipped = false;
        }
    }

    /** Eyelash function **/
    public ProductEyelash getEyelash(eEyelash pType)
    {
        ProductEyelash pList = null;
        for (int j = 0; j < m_eyelash.Length; j++)
        {
            if (m_eyelash[j]._eyelashType == pType)
            {
                pList = m_eyelash[j];
            }
        }
        return pList;
    }

    public ProductEyelash getEyelashesEquiped()
    {
        ProductEyelash pList = null;
        for (int j = 0; j < m_eyelash.Length; j++)
        {
            if (m_eyelash[j].Equipped)
            {
                pList = m_eyelash[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Clears all eyelashes; no equip method in this class calls it.
    /// </summary>
    public void unequipEyelashes()
    {
        for (int j = 0; j < m_eyelash.Length; j++)
        {
            if (m_eyelash[j].Equipped)
            {
                m_eyelash[j].Equipped = false;
            }
        }
    }

    public ProductEyelash[] getEyelashes()
    {
        return m_eyelash;
    }

    /// <summary>
    /// Owned eyelashes are packed first, with nulls after.
    /// </summary>
    public ProductEyelash[] getEyelashesBought()
    {
        ProductEyelash[] pList = new ProductEyelash[m_eyelash.Length];
        int i = 0;
        for (int j = 0; j < m_eyelash.Length; j++)
        {
            pList[j] = null;
            if (m_eyelash[j].Quantity > 0)
            {
                pList[i] = m_eyelash[j];
                i++;
            }
        }

		return pList;
    }

    /// <summary>
    /// Same equip rule for eyelashes.
    /// </summary>
    public void equipEyelashes(eEyelash pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pBallEquiped = 0;
        for (int j = 0; j < m_eyelash.Length; j++)
        {
            if (m_eyelash[j]._eyelashType == pType)
            {
                if (m_eyelash[j].Quantity > 0 && !m_eyelash[j].Equipped)
                {
                    m_eyelash[j].Equipped = true;
                    newProduct = true;
                    pBallEquiped = j;
                }
            }
            else
            {
                if (m_eyelash[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pBallEquiped)
        {
            m_eyelash[unequip].Equipped = false;
        }
    }

    /** Clothes function **/
    public ProductClothes getClothe(eClothes pType)
    {
        // Returns the last clothe of the given type, or null.
        ProductClothes pList = null;
        for (int j = 0; j < m_clothes.Length; j++)
        {
            if (m_clothes[j]._clotheType == pType)
            {
                pList = m_clothes[j];
            }
        }
		return pList;
    }

    public ProductClothes getClotheEquiped()
    {
        ProductClothes pList = null;
        for (int j = 0; j < m_clothes.Length; j++)
        {
            if (m_clothes[j].Equipped)
            {
                pList = m_clothes[j];
            }
        }
		return pList;
    }

    /// <summary>
    /// Clears Equipped on all clothes.
    /// </summary>
    public void unequipClothe()
    {
        for (int j = 0; j < m_clothes.Length; j++)
        {
            if (m_clothes[j].Equipped)
            {
                m_clothes[j].Equipped = false;
            }
        }
    }

    public ProductClothes[] getClothes()
    {
        return m_clothes;
    }

    /// <summary>
    /// Owned clothes are packed first, with nulls after.
    /// </summary>
    public ProductClothes[] getClothesBought()
    {
        ProductClothes[] pList = new ProductClothes[m_clothes.Length];
        int i = 0;
        for (int j = 0; j < m_clothes.Length; j++)
        {
            pList[j] = null;
            if (m_clothes[j].Quantity > 0)
            {
                pList[i] = m_clothes[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Same equip rule for clothes.
    /// </summary>
    public void equipClothe(eClothes pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pClotheEquiped = 0;
        for (int j = 0; j < m_clothes.Length; j++)
        {
            if (m_clothes[j]._clotheType == pType)
            {
                if (m_clothes[j].Quantity > 0 && !m_clothes[j].Equipped)
                {
                    m_clothes[j].Equipped = true;
                    newProduct = true;
                    pClotheEquiped = j;
                }
            }
            else
            {
                if (m_clothes[j].Equipped)
                {
                    unequip = j;
                }
            }
        }

        if (newProduct && unequip != pClotheEquiped)
        {
            m_clothes[unequip].Equipped = false;
        }
    }

    /** Custoom function **/
    public ProductCustom getCustom(eCustom pType)
    {
        ProductCustom pList = null;
        for (int j = 0; j < m_custom.Length; j++)
        {
            if (m_custom[j]._customType == pType)
            {
                pList = m_custom[j];
            }
        }
        return pList;
    }

    public ProductCustom getCustomEquiped()
    {
        ProductCustom pList = null;
        for (int j = 0; j < m_custom.Length; j++)
        {
            if (m_custom[j].Equipped)
            {
                pList = m_custom[j];
            }
        }
        return pList;
    }

    /// <summary>
    /// Clears Equipped on all custom items.
    /// </summary>
    public void unequipCustom()
    {
        for (int j = 0; j < m_custom.Length; j++)
        {
            if (m_custom[j].Equipped)
            {
                m_custom[j].Equipped = false;
            }
        }
    }

    public ProductCustom[] getCustom()
    {
        return m_custom;
    }

    /// <summary>
    /// Owned custom items are packed first, with nulls after.
    /// </summary>
    public ProductCustom[] getCustomBought()
    {
        ProductCustom[] pList = new ProductCustom[m_custom.Length];
        int i = 0;
        for (int j = 0; j < m_custom.Length; j++)
        {
            pList[j] = null;
            if (m_custom[j].Quantity > 0)
            {
                pList[i] = m_custom[j];
                i++;
            }
        }
		return pList;
    }

    /// <summary>
    /// Same equip rule for custom items.
    /// </summary>
    public void equipCustom(eCustom pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pCustomEquiped = 0;
        for (int j = 0; j < m_custom.Length; j++)
        {
            if (m_custom[j]._customType == pType)
            {
                if (m_custom[j].Quantity > 0 && !m_custom[j].Equipped)
                {
                    m_custom[j].Equipped = true;
                    newProduct = true;
                    pCustomEquiped = j;
                }
            }
            else
            {
                if (m_custom[j].Equipped)
                {
                    unequip = j;
                }
            }
        }

        if (newProduct && unequip != pCustomEquiped)
        {
            m_custom[unequip].Equipped = false;
        }
    }

    /** Moustaches function **/
    public ProductMoustaches getMoustache(eMoustaches pType)
    {
        ProductMoustaches pList = null;
        for (int j = 0; j < m_moustaches.Length; j++)
        {
            if (m_moustaches[j]._moustacheType == pType)
            {
                pList = m_moustaches[j];
            }
        }
		return pList;
    }

    public ProductMoustaches getMoustacheEquiped()
    {
        ProductMoustaches pList = null;
        for (int j = 0; j < m_moustaches.Length; j++)
        {
            if (m_moustaches[j].Equipped)
            {
                pList = m_moustaches[j];
            }
        }
        return pList;
    }

    /// <summary>
    /// Clears Equipped on all moustaches.
    /// </summary>
    public void unequipMoustache()
    {
        for (int j = 0; j < m_moustaches.Length; j++)
        {
            if (m_moustaches[j].Equipped)
            {
                m_moustaches[j].Equipped = false;
            }
        }
    }

    public ProductMoustaches[] getMoustache()
    {
        return m_moustaches;
    }

    /// <summary>
    /// Owned moustaches are packed first, with nulls after.
    /// </summary>
    public ProductMoustaches[] getMoustachesBought()
    {
        ProductMoustaches[] pList = new ProductMoustaches[m_moustaches.Length];
        int i = 0;
        for (int j = 0; j < m_moustaches.Length; j++)
        {
            pList[j] = null;
            if (m_moustaches[j].Quantity > 0)
            {
                pList[i] = m_moustaches[j];
                i++;
            }
        }

		return pList;
    }

    /// <summary>
    /// Same equip rule for moustaches.
    /// </summary>
    public void equipMoustaches(eMoustaches pType)
    {
        bool newProduct = false;
        int unequip = 0;
        int pBallEquiped = 0;
        for (int j = 0; j < m_moustaches.Length; j++)
        {
            if (m_moustaches[j]._moustacheType == pType)
            {
                if (m_moustaches[j].Quantity > 0 && !m_moustaches[j].Equipped)
                {
                    m_moustaches[j].Equipped = true;
                    newProduct = true;
                    pBallEquiped = j;
                }
            }
            else
            {
                if (m_moustaches[j].Equipped)
                {
                    unequip = j;
                }
            }
        }
        if (newProduct && unequip != pBallEquiped)
        {
            m_moustaches[unequip].Equipped = false;
        }
    }

    /** Coins function **/
    public void buyCoins(string pTicketName, float pCoins, TransactionHandler buySuccess)
    {
        // Builds a coin-pack transaction for the product named by pTicketName, which credits
        // pCoins to "coin" on success, and attaches the caller's handler. Save runs as soon as Buy
        // returns, whether or not the purchase has succeeded by then.
        TransactionGiveCoins transaction = new TransactionGiveCoins(FindProduct(pTicketName),
                                                                    FindCurrency("coin"),
                                                                    pCoins);
        transaction.Success += buySuccess;
        Buy(transaction);
        Save();
    }

    /// <summary>
    /// Buys the "unlockall" ticket as a buy-once transaction. unlockAll is attached before the
    /// caller's handler, and delegates run in the order they were added, so on success the items
    /// are granted before the caller is told.
    /// </summary>
    public void buyUnlockAll(TransactionHandler buySuccess)
    {
        Product ticket = FindProduct("unlockall");
        TransactionUnlockAll transaction = new TransactionUnlockAll(ticket, true);
        transaction.Success += unlockAll;
        transaction.Success += buySuccess;
        Buy(transaction);
        Save();
    }

    /// <summary>
    /// Same shape for "removeads": on success RemoveAds runs first, then the caller's handler.
    /// </summary>
    public void buyRemoveAds(TransactionHandler buySuccess)
    {
        Product ticket = FindProduct("removeads");
        TransactionRemoveAds transaction = new TransactionRemoveAds(ticket, true);
        transaction.Success += RemoveAds;
        transaction.Success += buySuccess;
        Buy(transaction);
        Save();
    }

    /// <summary>
    /// Success handler for remove-ads: it notifies BxAds and saves, so the ticket state reaches
    /// storage after the purchase succeeds.
    /// </summary>
    void RemoveAds(ITransaction transaction)
    {
        BxAds.GetInstance().OnPurchaseCompleted();
        Save();
    }

    /// <summary>
    /// Adds pCant straight to the currency stock, with no transaction involved.
    /// </summary>
    void buyCurrencies(Currency c, int pCant)
    {
        c.Stock += pCant;
    }

    /// <summary>
    /// Success handler for unlock-all. It sets Quantity to 1 on every entry of thirteen cosmetic
    /// categories, so each entry counts as owned for the equip methods, the Bought lists and
    /// getHaveAll. Foods, potas and in-app products are left unchanged.
    /// </summary>
    void unlockAll(ITransaction transaction)
    {
        foreach (ProductBalls item in m_balls)
        {
            item.Quantity = 1;
        }

        foreach (ProductClothes item in m_clothes)
        {
            item.Quantity = 1;
        }

        foreach (ProductGlasses item in m_glasses)
        {
            item.Quantity = 1;
        }

        foreach (ProductHair item in m_hair)
        {
            item.Quantity = 1;
        }

        foreach (ProductLamps item in m_lamps)
        {
            item.Quantity = 1;
        }

        foreach (ProductMoustaches item in m_moustaches)
        {
            item.Quantity = 1;
        }

        foreach (ProductShowers item in m_showers)
        {
            item.Quantity = 1;
        }

        foreach (ProductSoaps item in m_soaps)
        {
            item.Quantity = 1;
        }

        foreach (ProductHat item in m_hat)
        {
            item.Quantity = 1;
        }

        foreach (ProductCustom item in m_custom)
        {
            item.Quantity = 1;
        }

        foreach (ProductEyelash item in m_eyelash)
        {
            item.Quantity = 1;
        }

        foreach (ProductBackground item in m_background)
        {
            item.Quantity = 1;
        }

        foreach (ProductPlant item in m_plants)
        {
            item.Quantity = 1;
        }

        // Also grants the remove-ads ticket, so haveRemoveAds reports true afterwards.
        Product ticket = FindProduct("removeads");
        ticket.Quantity = 1;

        // Then notifies BxAds and saves everything that was granted.
        BxAds.GetInstance().OnPurchaseCompleted();

        Save();
    }

    /// <summary>
    /// Returns true only when every entry of the same thirteen categories that unlockAll covers has
    /// Quantity of at least 1. It returns false at the first unowned entry, and an empty category
    /// passes.
    /// </summary>
    public bool getHaveAll()
    {
        bool result = false;

        foreach (ProductBalls item in m_balls)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductClothes item in m_clothes)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductGlasses item in m_glasses)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductHair item in m_hair)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductLamps item in m_lamps)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductMoustaches item in m_moustaches)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductShowers item in m_showers)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductSoaps item in m_soaps)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductHat item in m_hat)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductCustom item in m_custom)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductEyelash item in m_eyelash)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductBackground item in m_background)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        foreach (ProductPlant item in m_plants)
        {
            if (item.Quantity < 1)
            {
                return result;
            }
        }

        // The achievement request is made every time the check passes, not only the first time.
        BxAds.GetInstance().GPUnlockAchievement(string.Empty);
        return true;
    }

    /// <summary>
    /// Returns true when the "removeads" ticket has Quantity of at least 1, whether it was bought
    /// or granted by unlockAll.
    /// </summary>
    public bool haveRemoveAds()
    {
        bool result = false;

        Product ticket = FindProduct("removeads");
        if (ticket.Quantity < 1)
        {
            return result;
        }

        return true;
    }

    /// <summary>
    /// Picks one gift. Each item gets an independent roll as the method walks the categories in a
    /// fixed order. The first hit grants that item (Quantity plus one) and returns its sprite,
    /// display scale and message key. If no roll hits in a full pass, the method calls itself and
    /// starts over.
    /// </summary>
    public sGiftSprite getRandomProduct()
    {
        /** Food Gift!**/
        foreach (ProductFood item in m_foods)
        {
            // Random.Range with int bounds excludes the upper bound, so it yields 0 to 209 and
            // each item hits with a chance of 1 in 210. Foods are rolled first and are granted
            // even when already owned, so their Quantity can grow past 1.
            if (Random.Range(0, 210) == 23)
            {
                item.Quantity += 1;

                GameObject glassReference = _prefabs.getFood(item._foodType);
                // pData is a struct local, so every field has to be assigned before it can be
                // returned.
                sGiftSprite pData;
                pData.spriteSizeX = 1f;
                pData.spriteSizeY = 1f;
                // The prefab is found by the item's type, and its component supplies the sprite;
                // the scale values differ per category.
                pData.giftSprite = glassReference.GetComponent<Food>().getSpriteRenderer();
                pData._message = "GiftFood";
                return pData;
            }
        }

        /** Balls Gift!**/
        foreach (ProductBalls item in m_balls)
        {
            if (Random.Range(0, 210) == 23)
            {
                // From here on a category only gifts unowned items; a hit on an owned item is
                // ignored and the loop moves on to the next item.
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getBall(item._ballsType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.7f;
                    pData.spriteSizeY = 0.7f;
                    pData.giftSprite = glassReference.GetComponent<Ball>().getSpriteRenderer();
                    pData._message = "GiftBalls";
                    return pData;
                }
            }
        }

        /** Clothe Gift!**/
        foreach (ProductClothes item in m_clothes)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getClothe(item._clotheType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.55f;
                    pData.spriteSizeY = 0.55f;
                    pData.giftSprite = glassReference.GetComponent<Clothe>().getSprite();
                    pData._message = "GiftClothe";
                    return pData;
                }
            }
        }
        /** Glass Gift!**/
        foreach (ProductGlasses item in m_glasses)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getGlasses(item._glassType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.55f;
                    pData.spriteSizeY = 0.55f;
                    pData.giftSprite = glassReference.GetComponent<Glass>().getSprite();
                    pData._message = "GiftGlass";
                    return pData;
                }
            }
        }

        /** Hair Gift!**/
        foreach (ProductHair item in m_hair)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getHair(item._hairType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.5f;
                    pData.spriteSizeY = 0.5f;
                    pData.giftSprite = glassReference.GetComponent<Hair>().getSprite();
                    pData._message = "GiftHair";
                    return pData;
                }
            }
        }

        /** Moustaches Gift!**/
        foreach (ProductMoustaches item in m_moustaches)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getMoustache(item._moustacheType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.6f;
                    pData.spriteSizeY = 0.6f;
                    pData.giftSprite = glassReference.GetComponent<Moustach>().getSprite();
                    pData._message = "GiftMoustaches";
                    return pData;
                }
            }
        }

        /** Shower Gift!**/
        foreach (ProductShowers item in m_showers)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getShowers(item._showerType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 1;
                    pData.spriteSizeY = 1;
                    pData.giftSprite = glassReference.GetComponent<Shower>().getSpriteRenderer();
                    pData._message = "GiftShower";
                    return pData;
                }
            }
        }

        /** Soaps Gift!**/
        foreach (ProductSoaps item in m_soaps)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getSoaps(item._soapType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 1;
                    pData.spriteSizeY = 1;
                    pData.giftSprite = glassReference.GetComponent<Soap>().getSpriteRenderer();
                    pData._message = "GiftSoaps";
                    return pData;
                }
            }
        }

        /** Hat Gift!**/
        foreach (ProductHat item in m_hat)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getHat(item._hatType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.5f;
                    pData.spriteSizeY = 0.5f;
                    pData.giftSprite = glassReference.GetComponent<Hat>().getSprite();
                    pData._message = "GiftHat";
                    return pData;
                }
            }
        }

        /** Custom Gift!**/
        foreach (ProductCustom item in m_custom)
        {
            // Custom items roll 0 to 2299, so each hits with a chance of 1 in 2300, about eleven
            // times rarer than the other categories.
            if (Random.Range(0, 2300) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getCustom(item._customType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.35f;
                    pData.spriteSizeY = 0.35f;
                    pData.giftSprite = glassReference.GetComponent<Custom>().getSprite();
                    pData._message = "GiftCustom";
                    return pData;
                }
            }
        }

        /** Eyelashes Gift!**/
        foreach (ProductEyelash item in m_eyelash)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getEyelash(item._eyelashType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.7f;
                    pData.spriteSizeY = 0.7f;
                    pData.giftSprite = glassReference.GetComponent<Eyelashes>().getSprite();
                    pData._message = "GiftEyelash";
                    return pData;
                }
            }
        }

        /** Background Gift!**/
        foreach (ProductBackground item in m_background)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getBackground(item._BackgroundType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.09f;
                    pData.spriteSizeY = 0.09f;
                    pData.giftSprite = glassReference.GetComponent<Background>().getSprite();
                    pData._message = "GiftBackground";
                    return pData;
                }
            }
        }


        /** Plant Gift!**/
        foreach (ProductPlant item in m_plants)
        {
            if (Random.Range(0, 210) == 23)
            {
                if (item.Quantity < 1)
                {
                    item.Quantity += 1;

                    GameObject glassReference = _prefabs.getPlant(item._plantType);
                    sGiftSprite pData;
                    pData.spriteSizeX = 0.7f;
                    pData.spriteSizeY = 0.7f;
                    pData.giftSprite = glassReference.GetComponent<Plant>().getSpriteRenderer();
                    pData._message = "GiftPlant";
                    return pData;
                }
            }
        }

        // Nothing was gifted on this pass, so the whole walk repeats with fresh rolls.
        return getRandomProduct();
    }

    /// <summary>
    /// Grants every product flagged IsFacebookProduct in ten categories. Potas gain one per call,
    /// while the others are set to owned (Quantity 1). Foods, lamps, soaps, showers and backgrounds
    /// are not touched, and the method does not call Save itself.
    /// </summary>
    public void PurchaseFacebookProducts()
    {        
        foreach (ProductPotas item in m_potas)
        {
            if (item.IsFacebookProduct)
            {
                // Potas stack, so repeated calls add up, unlike the fixed value of 1 used for the
                // other categories below.
                item.Quantity++;
            }
        }

        foreach (ProductPlant item in m_plants)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductEyelash item in m_eyelash)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductCustom item in m_custom)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductHat item in m_hat)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductMoustaches item in m_moustaches)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductHair item in m_hair)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductBalls item in m_balls)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

        foreach (ProductClothes item in m_clothes)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }
        foreach (ProductGlasses item in m_glasses)
        {
            if (item.IsFacebookProduct)
            {
                item.Quantity = 1;
            }
        }

    }
}
