using System;
using System.Collections.Generic;
using UnityEngine;

namespace Market
{
	/// <summary>
	/// A product is an element that can be placed in an inventory. In a RPG example, a product can be a sword or an armor.
	/// </summary>
	
	[Serializable]
	public class Product 
	{
		//--------------------------------------------------------------------------------------------
		// PROTECTED
		
		[SerializeField]
		protected string m_id;
		[SerializeField]
		protected string m_idIAP;		// If this value is not "", it means the product is bought with real money
		[SerializeField]
		protected string m_description;
		[SerializeField]
		protected string m_name;
		[SerializeField]
		protected bool m_equipped;
		[SerializeField]
		protected float m_quantity;		// If it belongs to a player, it states how many players have bought it

		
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
		
		public string IdIAP
		{
			get 
			{ 
				return m_idIAP; 
			}
			set 
			{
				m_idIAP = value;
			}
		}

		public string Description
		{
			get 
			{ 
				return m_description; 
			}
			set 
			{
				m_description = value;
			}
		}

		public string Name
		{
			get 
			{ 
				return m_name; 
			}
			set 
			{
				m_name = value;
			}
		}

		public bool Equipped
		{
			get 
			{ 
				return m_equipped; 
			}
			set 
			{
				m_equipped = value;
			}
		}

		public float Quantity
		{
			get 
			{ 
				return m_quantity; 
			}
			set 
			{
				m_quantity = value;
			}
		}

		//--------------------------------------------------------------------------------------------
		// METHODS
		
		public Product (string id, string inapId, string name, string description, float quantity)
		{
			m_id = id;
			m_idIAP = inapId;
			m_quantity = quantity;
			m_description = description;
			m_name = name;
			m_equipped = false;
		}

		/// <summary>
		/// Returns if this product has been unlocked by the player
		/// </summary>
		public virtual bool IsBought()
		{
			// A quantity of zero or below counts as not bought.
			if ( Quantity > 0 )
			{
				return true;
			}
			return false;
		}

		public virtual bool IsIAP()
		{
			// m_idIAP must not be null; an empty string marks a product that is not an IAP.
			if ( m_idIAP.Length > 0 )
			{
				return true;
			}
			return false;
		}

		// JSON variables
		public virtual Dictionary<string, string> Serialize()
		{
			// Only quantity and equipped state are saved; id, name and description come from the
			// constructor. Equipped is written as "True" or "False", which bool.Parse reads back.
			Dictionary<string, string> _dic = new Dictionary<string, string>();
			_dic.Add("Quantity", Quantity.ToString());
			_dic.Add("Equipped", Equipped.ToString());
			return _dic;
		}
		
		public virtual bool Deserialize(Dictionary<string, string> keys)
		{		
			if (keys == null)
			{
				return false;
			}
			// Only a null dictionary returns false; a missing key throws KeyNotFoundException and
			// unparsable text throws FormatException.
			Quantity = float.Parse(keys["Quantity"]);
			Equipped = bool.Parse(keys["Equipped"]);			
			return true;
		}

		public override bool Equals(object obj)
		{
		    if (obj is Product)
			{
                Product p = (Product)obj;
                // Products are equal by Id alone, whatever their quantity or equipped state.
                // GetHashCode also uses Id, so dictionaries and sets stay consistent. Id must not
                // be null.
                return Id.Equals(p.Id);
            }
			// Anything that is not a Product falls back to reference equality.
			return base.Equals(obj);
		}

	    public override int GetHashCode() 
	    {
	        return Id.GetHashCode();
	    }
	}
}
