/*
 * Stores market data in Unity's PlayerPrefs as one string entry per serialized field, using
 * dictionaries shaped like those that Currency and Product Serialize return. The Set methods write
 * each pair under a composed key. The Get methods take the same kind of dictionary, using its keys
 * as the fields to look up and its values as fallbacks, and return the pairs found for
 * Deserialize. Writes wait in PlayerPrefs until Save is called, and Read has nothing to load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Market
{
	/// <summary>
	/// Uses PlayerPrefs class to store the market data
	/// </summary>
	
	public class StoragePlayerPrefs : MonoBehaviour
	{
		//--------------------------------------------------------------------------------------------
		// PRIVATE

		[SerializeField]
		private string m_productPrefix = "prd";
		/// <summary>
		/// With the default prefixes, a currency and a product with the same id still get distinct
		/// keys.
		/// </summary>
		[SerializeField]
		private string m_currencyPrefix = "crry";
		[SerializeField]
		private string m_separator = ".";

		//--------------------------------------------------------------------------------------------
		// METHODS	
		public virtual void SetCurrency(string id, Dictionary<string, string> serialization)
		{
			foreach ( KeyValuePair<string, string> kvp in serialization )
			{
				// Pairs with an empty key or value are skipped, so an empty value leaves any older
				// stored entry unchanged.
				if ( kvp.Key != string.Empty && kvp.Value != string.Empty )
				{
					PlayerPrefs.SetString( BuildCurrencyKey(id, kvp.Key), kvp.Value );
				}
			}
		}
		
		public virtual Dictionary<string, string> GetCurrency(string id, Dictionary<string, string> serialization)
		{
			Dictionary<string, string> _keyValues = new Dictionary<string, string>();
			foreach ( KeyValuePair<string, string> kvp in serialization )
			{
				if ( kvp.Key != string.Empty )
				{
					string key = BuildCurrencyKey(id, kvp.Key);
					// Fields with no stored key are left out entirely, while a stored empty string
					// falls back to the value passed in.
					if ( PlayerPrefs.HasKey(key) )
					{
						string data = PlayerPrefs.GetString(key, string.Empty);
						if ( data != string.Empty)
						{
							_keyValues.Add(kvp.Key, data);
						}
						else
						{
							_keyValues.Add(kvp.Key, kvp.Value);
						}

					}
				}
				
			}
			// Gives null rather than an empty dictionary when nothing is stored;
			// Product.Deserialize returns false for null.
			return (_keyValues.Count > 0) ? _keyValues : null;
		}

		public virtual void SetProduct(string id, Dictionary<string, string> serialization)
		{
			foreach ( KeyValuePair<string, string> kvp in serialization )
			{
				if ( kvp.Key != string.Empty && kvp.Value != string.Empty )
				{
					PlayerPrefs.SetString( BuildProductKey(id, kvp.Key), kvp.Value );
				}
			}
		}
		
		public virtual Dictionary<string, string> GetProduct(string id, Dictionary<string, string> serialization)
		{
			Dictionary<string, string> _keyValues = new Dictionary<string, string>();
			foreach ( KeyValuePair<string, string> kvp in serialization )
			{
				if ( kvp.Key != string.Empty )
				{
					string key = BuildProductKey(id, kvp.Key);
					if ( PlayerPrefs.HasKey(key) )
					{
						string data = PlayerPrefs.GetString(key, string.Empty);
						if ( data != string.Empty)
						{
							_keyValues.Add(kvp.Key, data);
						}
						else
						{
							_keyValues.Add(kvp.Key, kvp.Value);
						}
						
					}
				}
				
			}
			return (_keyValues.Count > 0) ? _keyValues : null;
		}
		
		public virtual bool Read(out string errorMsg)
		{
			errorMsg = string.Empty;
			// Nothing to load
			return true;
		}

		public virtual bool Save(out string errorMsg)
		{
			errorMsg = string.Empty;
			// Writes the pending PlayerPrefs changes from the Set methods to disk.
			PlayerPrefs.Save();
			return true;
		}

		// KEY	METHODS
		public string[] BuildCurrencyKey(string id, Dictionary<string, string> serialization)
		{
			List<string> _keys = new List<string>();
			// Gives one full key for each non-empty field name.
			foreach ( KeyValuePair<string, string> kvp in serialization )
			{
				if ( kvp.Key != string.Empty )
				{
					_keys.Add( BuildCurrencyKey(id, kvp.Key) );
				}
			}
			return _keys.ToArray();
		}
		
		//  crryName
		public string BuildCurrencyKey(string id)
		{
			return m_currencyPrefix + m_separator + id;
		}

		public string BuildCurrencyKey(string id, string subK)
		{
			// With the defaults, id "gold" and subK "Stock" give "crry.gold.Stock".
			return BuildCurrencyKey(id) + m_separator + subK;
		}
		
		public string[] BuildProductKey(string id, Dictionary<string, string> serialization)
		{
			List<string> _keys = new List<string>();
			foreach ( KeyValuePair<string, string> kvp in serialization )
			{
				if ( kvp.Key != string.Empty )
				{
					_keys.Add( BuildProductKey(id, kvp.Key) );
				}
			}
			return _keys.ToArray();
		}
		
		//  prdName.quantity
		public string BuildProductKey(string id, string subK)
		{
			// With the defaults, id "sword" and subK "Quantity" give "prd.sword.Quantity".
			return BuildProductKey(id) + m_separator + subK;
		}
		
		// prdName
		public string BuildProductKey(string id)
		{
			return m_productPrefix + m_separator + id;
		}
	}
}
