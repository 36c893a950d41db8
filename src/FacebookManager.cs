/*
 * Wraps the game's Facebook features in one scene object: login, invites, feed and story sharing,
 * photo posts and gifts. Each operation reports through a bool callback, and most give false at
 * once when not logged in or, for stories and photos, when Profile.current is null. Received gifts
 * are kept locally as a JSON list under the "Gifts" PlayerPrefs key. ReceiveGifts appends to that
 * list and ReceiveGift removes from it, both writing back through SetGiftInternalData, which
 * raises giftListChanged when the count changes.
 */
using UnityEngine;
using BxLib.Facebook;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour {

	public delegate void LoginDelegate(bool success);
	public delegate void ReceiveGiftsDelegate(bool receive);
	public delegate void SendGiftDelegate(bool sent);
	public delegate void InviteDelegate(bool success);
	public delegate void ShareDelegate(bool success);	
	public delegate void ShareMinigamesDelegate(bool success);
	public delegate void SharePhotoDelegate(bool success);
	public delegate void GiftChanged(FacebookGift[] all);
	
	public struct FacebookGift {
		public int id;
		public string objectId;
		public int stock;
		public string userId;
	}
	
	public event GiftChanged giftListChanged;
	
	public bool IsLoggedIn {
		get { return FB.IsLoggedIn; }
	}
	
	private static FacebookManager _instance;
	private bool _lockedExit = false;
	
	/// <summary>
	/// Finds the first FacebookManager in the scene on first use and caches it; it returns null
	/// while none exists.
	/// </summary>
	public static FacebookManager instance {
		get {
			if(null == _instance) {
				_instance = (FacebookManager) FindObjectOfType(typeof(FacebookManager));
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// A second manager whose Awake finds another instance already cached destroys its own
	/// GameObject, leaving one manager.
	/// </summary>
	void Awake() {
		if(null != instance && instance != this) {
			Destroy(this.gameObject);
			return;
		}
		
	}
	
	/// <summary>
	/// The first delegate given to FB.Init runs UserConfirmed when FB.IsLoggedIn is already true,
	/// so an existing login loads gifts and invites without Login being called.
	/// </summary>
	void Start() {
		FB.Init(
				delegate()
				{
					// Login
					if (FB.IsLoggedIn)
					{
						this.UserConfirmed();
					}
				},
				delegate(bool hide)
				{
				}
		);
	}
	
	private void SyncWithParse() {
	}
	
	/// <summary>
	/// Requests the email, publish_actions and user_friends permissions only when not logged in. On
	/// success it runs UserConfirmed and MyStore.Instance.PurchaseFacebookProducts, and the
	/// callback then gets FB.IsLoggedIn, so a failed login reports false. When already logged in,
	/// the callback gets true at once and UserConfirmed does not run again.
	/// </summary>
	public void Login(LoginDelegate callback) {
		if(!FB.IsLoggedIn) {
			FB.Login("email,publish_actions,user_friends", 
			delegate(FBResult result) {
					if(null == result.Error && FB.IsLoggedIn) {
						UserConfirmed();
						
						MyStore.Instance.PurchaseFacebookProducts();
					}
					if(null != callback) {
						callback(FB.IsLoggedIn);
					}
					
				});
		} else {
			if(null != callback) {
				callback(true);
			}
		}
	}
	
	
	private void UserConfirmed() {
		ReceiveGifts();
		// Read out received invites
		new Invite().ReadAll(delegate(Invite[] invs) {
			foreach(Invite inv in invs) {
				inv.MarkAsReceived();
			}
		});
	}
	
	public void InviteFriends(InviteDelegate callback) {
		if(FB.IsLoggedIn) {
			new Invite().SendWithSelectorDialog("titulo","message",
				delegate(Request request, string requestId, string[] recipients) {
					if(null != callback) {
					callback(recipients.Length > 0);
				}
			});
		} else {
			if(null != callback) {
				callback(false);
			}
		}
	}
	
	public void Share(ShareDelegate callback) {
		if(FB.IsLoggedIn) {			
			Feed f = new Feed();
			f.link = Common.FeedLink;
			f.caption = Common.FeedCaption;
			f.description = Common.FeedDescription;
			f.picture = new Picture();
			f.picture.source = Common.FacebookPhotoUrl;
			f.Publish(
				delegate(Feed fd, string postId, bool success) {
					if(null != callback) {
						callback(success);
					}
				});
		} else {
			if(null != callback) {
				callback(false);
			}
		}
	}
	
	/// <summary>
	/// Sends pScore as levelid alongside a fixed level object id; the callback receives the publish
	/// result.
	/// </summary>
	public void ShareLevelUp(string pScore, ShareDelegate callback) {
		if(FB.IsLoggedIn) {
			if(Profile.current != null) {
				Dictionary<string,string> data = new Dictionary<string,string>{
							{"level","431886196982574"},
							{"levelid",pScore},
							{"fb:explicitly_shared","true"}
						};
				
				new OGStory().Publish(Profile.current.userId,"mychobi","complete",
									data,
									delegate(OGStory cb, bool b){
										if(null != callback) {
											callback(b);
										}
									});
			} else if(null != callback) {
				callback(false);
			}
		} else {
			if(null != callback) {
				callback(false);
			}
		}
	}
	
	public void ShareMinigames(string pScore, string pMessage, ShareDelegate callback) {
		if(FB.IsLoggedIn) {
			if(Profile.current != null) {
				Dictionary<string,string> data = new Dictionary<string,string>{
							{"minigame","978502315495663"},
							{"fb:explicitly_shared","true"},
							{"score",pScore}
						};
				
				new OGStory().Publish(Profile.current.userId,"mychobi","play",
									  data,
									delegate(OGStory cb, bool b){
										if(null != callback) {
											callback(b);
										}
									});
			} else if(null != callback) {
				callback(false);
			}
		} else {
			if(null != callback) {
				callback(false);
			}
		}
	}
	
	/// <summary>
	/// Picks a story object id for each of seven minigames, whereas the string overload above
	/// always sends one fixed minigame id. An eGames value outside these cases leaves ogObject
	/// empty.
	/// </summary>
	public void ShareMinigames(string pScore, eGames minigameId, ShareDelegate callback) {
		string ogObject = string.Empty;
		
		switch(minigameId) {
		case eGames.FoodDrop :
			ogObject = "1832232400336135";
			break;
			
		case eGames.Memotest :
			ogObject = "711624185639307";
			break;
			
		case eGames.PetFall :
			ogObject = "811092512311457";
			break;
			
		case eGames.Simonpet :
			ogObject = "803874742994271";
			break;
						
		case eGames.PetSort :
			ogObject = "988344424543119";
			break;
			
		case eGames.PetSwim :
			ogObject = "851636224915517";
			break;
			
		case eGames.PetTumble :
			ogObject = "834958119891321";
			break;
		}
		if(FB.IsLoggedIn) {
			if(Profile.current != null) {
				Dictionary<string,string> data = new Dictionary<string,string>{
					{"minigame",ogObject},
					{"fb:explicitly_shared","true"},
					{"score",pScore}
				};

				new OGStory().Publish(Profile.current.userId,"mychobi","play",
				                      data,
				                      delegate(OGStory cb, bool b) {
					if(null != callback) {
						callback(b);
					}
				});
			} else if(null != callback) {
				callback(false);
			}
		} else {
			if(null != callback) {
				callback(false);
			}
		}
	}
	
	public void SendGift(SendGiftDelegate callback) {
		new Gift().SendWithSelectorDialog(Common.GiftObjectId, 1, Common.SendGiftTitle, Common.SendGiftMessage,
			delegate(Request request, string requestId, string[] recipients) {
				if(null != callback) {
					callback(recipients.Length > 0);
				}
		});
	}
	
	/// <summary>
	/// Removes only the first stored gift whose id matches. An unknown id leaves the list as it
	/// was, so the rewrite raises no giftListChanged. Ids are parsed from text so that both a
	/// freshly generated int and a number read back from JSON compare correctly.
	/// </summary>
	public void ReceiveGift(int id) {
		List<object> giftData = GetGiftInternalData();
		int cont = 0;
		int indexFind = -1;
		foreach(Dictionary<string, object> data in giftData) {
			if(int.Parse(data["id"].ToString()) == id) {
				indexFind = cont;
				break;
			}
			cont++;
		}
		
		if(indexFind != -1) {
			giftData.RemoveAt(indexFind);
		}
		
		SetGiftInternalData(giftData);
	}
	
	/// <summary>
	/// Each gift read is appended with an id from GenerateInternalGiftId over the list as it grows,
	/// so ids in one batch keep rising: with stored ids 0 and 3, two new gifts get 4 and 5. Stock
	/// is stored as text, and each gift is marked received once added.
	/// </summary>
	private void ReceiveGifts() {
		new Gift().ReadAll(delegate(Gift[] gifts) {
				
			List<object> data = GetGiftInternalData();
				
			foreach(Gift g in gifts) {					
				Dictionary<string, object> gift = new Dictionary<string, object>();
				gift["id"] = GenerateInternalGiftId(data);
				gift["obj"] = g.OGObject.objectId;
				gift["stk"] = g.stock.ToString();
				gift["user"] = g.request.senderId;
				
				data.Add(gift);
				
				g.MarkAsReceived();
			}
				
			SetGiftInternalData(data);
		});
	}
	
	/// <summary>
	/// Loads the previous list before overwriting the key so the counts can be compared.
	/// giftListChanged fires only when the count differs, so swapping gifts one for one raises no
	/// event.
	/// </summary>
	private void SetGiftInternalData(List<object> data) {
		List<object> giftData = GetGiftInternalData();
		
		PlayerPrefs.SetString("Gifts", Facebook.MiniJSON.Json.Serialize(data));
		
		if(data.Count != giftData.Count && null != giftListChanged) {
			giftListChanged(GetGiftData());
		}
	}
	
	/// <summary>
	/// A missing or empty "Gifts" key gives a new empty list; otherwise the stored JSON is
	/// deserialized into the list of per-gift dictionaries.
	/// </summary>
	private List<object> GetGiftInternalData() {
		if(PlayerPrefs.HasKey("Gifts")) {
			string data = PlayerPrefs.GetString("Gifts", string.Empty);
			if( data.Length > 0){
				return (List<object>) Facebook.MiniJSON.Json.Deserialize(PlayerPrefs.GetString("Gifts"));
			}
			else {
				return new List<object>();
			}
		} else {
			return new List<object>();
		}
	}
	
	/// <summary>
	/// Every stored entry must carry id, obj, stk and user keys; id and stock are parsed from their
	/// text form.
	/// </summary>
	public FacebookGift[] GetGiftData() {
		List<object> data = GetGiftInternalData();
		
		FacebookGift[] all = new FacebookGift[data.Count];
		int index = 0;
		
		foreach(Dictionary<string, object> gift in data) {
			FacebookGift f = new FacebookGift();
			f.id = int.Parse(gift["id"].ToString());
			f.objectId = gift["obj"].ToString();
			f.stock = int.Parse(gift["stk"].ToString());
			f.userId = gift["user"].ToString();
			
			all[index++] = f;
		}	
		
		return all;
	}
	
	/// <summary>
	/// Returns one more than the highest existing id, or 0 for an empty list: ids 0 and
	/// 3 give 4.
	/// </summary>
	public int GenerateInternalGiftId(List<object> data) {
		int myId = 0;
		if (data.Count > 0) {
			foreach(Dictionary<string, object> gift in data) {
				int t = int.Parse(gift["id"].ToString());
				if(t >= myId) {
					myId = t + 1;
				}
			}
		}
		
		return myId;
	}
	
	public void SharePhoto(Texture2D texture, SharePhotoDelegate callback) {
		// With nobody logged in there is no profile to post for: the share fails.
		if(Profile.current == null) {
			if(null != callback) {
				callback(false);
			}
			return;
		}
		Picture p = new Picture();
		p.Publish(Profile.current.userId, texture, null, delegate(Picture pic, bool success) {
				if(null != callback) {
					callback(success);
				}
		});
	}
	
	private void SaveToParse(){
		MyStore.Instance.SaveParse();	
	}
}
