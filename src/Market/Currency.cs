using System;
using System.Collections.Generic;
using UnityEngine;

namespace Market
{
	/// <summary>
	/// Different money than a product
	/// It can't be placed in the inventory (for a MOBA example, gambits that increase and fill when the player does certain actions).
	/// </summary>
	[Serializable]
	public class Currency
	{
		
		//--------------------------------------------------------------------------------------------
		// PROTECTED

		[SerializeField]
		protected string m_id;
		[SerializeField]
		protected float m_stock;
		[SerializeField]
		protected string m_name;

	
		//--------------------------------------------------------------------------------------------
		// PUBLIC

		public string Id
		{
			get 
			{ 
				return m_id; 
			}
			set 
			{
				m_id = value;
			} 
		}

		public float Stock 
		{
			get { return m_stock; }
			set { m_stock = value; }
		}

		public string Name 
		{
			get { return m_name; }
			set { m_name = value; }
		}
		
		//--------------------------------------------------------------------------------------------
		// METHODS
		
		public Currency (string id, float stock, string name)
		{
			m_id = id;
			m_stock = stock;
			m_name = name;
		}

		// JSON variables
		public Dictionary<string, string> Serialize()
		{
			// Only the stock is written; id and name come from the constructor. The stock text
			// uses the current culture, and Deserialize parses it with the current culture too.
			Dictionary<string, string> _dic = new Dictionary<string, string>();
			_dic.Add("Stock", Stock.ToString());
			return _dic;
		}
		
		public bool Deserialize(Dictionary<string, string> keys)
		{
			// keys must be non-null and contain "Stock", otherwise this throws instead of
			// returning false.
			Stock = float.Parse(keys["Stock"]);
			return true;
		}

	}
}
