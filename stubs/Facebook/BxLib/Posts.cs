// Stand-in for BxLib's Facebook feed posts and Open Graph stories: written for this build, not
// BxLib's code. Publishing adds the post to Facebook.Service.Published and answers success at once;
// a story keeps the user, action and data it was published with.
using System;
using System.Collections.Generic;
using Facebook;

namespace BxLib.Facebook
{
	public class Feed
	{
		public string link;
		public string caption;
		public string description;
		public Picture picture;

		public void Publish(Action<Feed, string, bool> callback)
		{
			Service.Published.Add(this);
			callback(this, Service.UserId + "_" + (++Service.s_LastId), true);
		}
	}

	public class OGStory
	{
		public string userId;
		public string action;
		public Dictionary<string, string> data;

		public void Publish(string userId, string appNamespace, string action, Dictionary<string, string> data, Action<OGStory, bool> callback)
		{
			this.userId = userId;
			this.action = action;
			this.data = data;
			Service.Published.Add(this);
			callback(this, true);
		}
	}
}
