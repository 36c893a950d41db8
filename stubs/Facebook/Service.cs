// The host side of the Facebook stand-in: written for this build, not part of Facebook's SDK.
// It holds what the service and the device would: the account FB.Login signs in, the friends the
// player picks in a request's selector dialog, the requests waiting for each user, what was
// published and the images served at a URL. Nothing goes over the network.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public static class Service
	{
		internal static bool s_SignedIn;
		internal static int s_LastId;
		/// <summary>Invites and gifts sent and not yet marked as received.</summary>
		internal static readonly List<object> s_Requests = new List<object>();

		/// <summary>The account on this device, signed in by FB.Login.</summary>
		public static string UserId;
		public static string FirstName;
		public static string LastName;

		/// <summary>The user ids the player picks in the selector dialog of an invite or a gift: none
		/// unless the host adds some.</summary>
		public static readonly List<string> Recipients = new List<string>();

		/// <summary>Feed posts, stories and pictures, in the order they were published.</summary>
		public static readonly List<object> Published = new List<object>();

		/// <summary>Images by URL: what Picture.DownloadAsyncCoroutine finds there.</summary>
		public static readonly Dictionary<string, Texture2D> Images = new Dictionary<string, Texture2D>();

		static Service()
		{
			Reset();
		}

		/// <summary>Signs out and forgets every request, post, image and pick; the account is the
		/// device user's again.</summary>
		public static void Reset()
		{
			s_SignedIn = false;
			s_LastId = 0;
			s_Requests.Clear();
			UserId = "1";
			FirstName = System.Environment.UserName;
			LastName = "";
			Recipients.Clear();
			Published.Clear();
			Images.Clear();
		}
	}
}
