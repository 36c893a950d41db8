// Stand-in for BxLib's Facebook profiles: written for this build, not BxLib's code. The service
// knows only the account on this device (Facebook.Service); a query answers at once.
using System;
using Facebook;

namespace BxLib.Facebook
{
	public class Profile
	{
		public string userId;
		public string fullName;
		public Picture picture;

		public Profile(string userId)
		{
			this.userId = userId;
		}

		/// <summary>The signed-in user, or null while nobody is signed in.</summary>
		public static Profile current
		{
			get
			{
				if (!FB.IsLoggedIn)
					return null;
				Profile profile = new Profile(Service.UserId);
				profile.fullName = (Service.FirstName + " " + Service.LastName).Trim();
				return profile;
			}
		}

		/// <summary>Fills in what the query asks for: the name of a known user, and the URL of the
		/// picture (its texture is left to DownloadAsyncCoroutine).</summary>
		public void Read(ProfileQuery query, Action<Profile> callback)
		{
			if (userId == Service.UserId)
				fullName = ((query.m_FirstName ? Service.FirstName : "") + " " + (query.m_LastName ? Service.LastName : "")).Trim();
			if (query.m_PictureWidth > 0)
			{
				picture = new Picture();
				picture.from = userId;
				picture.source = "https://graph.facebook.com/" + userId + "/picture?width=" + query.m_PictureWidth + "&height=" + query.m_PictureHeight;
			}
			callback(this);
		}
	}

	/// <summary>The fields a Profile.Read asks for.</summary>
	public class ProfileQuery
	{
		internal bool m_FirstName;
		internal bool m_LastName;
		internal int m_PictureWidth;
		internal int m_PictureHeight;

		/// <summary>The user is the one of the profile that reads the query.</summary>
		public ProfileQuery(string userId)
		{
		}

		public ProfileQuery FirstName()
		{
			m_FirstName = true;
			return this;
		}

		public ProfileQuery LastName()
		{
			m_LastName = true;
			return this;
		}

		public ProfileQuery Picture(int width, int height)
		{
			m_PictureWidth = width;
			m_PictureHeight = height;
			return this;
		}
	}
}
