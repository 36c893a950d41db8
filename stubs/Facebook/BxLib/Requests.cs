// Stand-in for BxLib's Facebook requests (invites and gifts): written for this build, not BxLib's
// code. The selector dialog picks the users in Facebook.Service.Recipients; each gets the invite
// or gift, which ReadAll gives back to that user, once signed in, until it is marked as received.
using System;
using System.Collections.Generic;
using Facebook;

namespace BxLib.Facebook
{
	public class Request
	{
		public string senderId;

		internal Request()
		{
			senderId = Service.UserId;
		}
	}

	public class OGObject
	{
		public string objectId;
	}

	public class Invite
	{
		internal string m_To;

		public void SendWithSelectorDialog(string title, string message, Action<Request, string, string[]> callback)
		{
			Request request = new Request();
			string[] recipients = Service.Recipients.ToArray();
			foreach (string to in recipients)
			{
				Invite invite = new Invite();
				invite.m_To = to;
				Service.s_Requests.Add(invite);
			}
			callback(request, recipients.Length > 0 ? (++Service.s_LastId).ToString() : null, recipients);
		}

		public void ReadAll(Action<Invite[]> callback)
		{
			List<Invite> received = new List<Invite>();
			foreach (object sent in Service.s_Requests)
			{
				Invite invite = sent as Invite;
				if (invite != null && FB.IsLoggedIn && invite.m_To == Service.UserId)
					received.Add(invite);
			}
			callback(received.ToArray());
		}

		public void MarkAsReceived()
		{
			Service.s_Requests.Remove(this);
		}
	}

	public class Gift
	{
		public OGObject OGObject;
		public int stock;
		public Request request;
		internal string m_To;

		public void SendWithSelectorDialog(string objectId, int stock, string title, string message, Action<Request, string, string[]> callback)
		{
			Request request = new Request();
			string[] recipients = Service.Recipients.ToArray();
			foreach (string to in recipients)
			{
				Gift gift = new Gift();
				gift.OGObject = new OGObject();
				gift.OGObject.objectId = objectId;
				gift.stock = stock;
				gift.request = request;
				gift.m_To = to;
				Service.s_Requests.Add(gift);
			}
			callback(request, recipients.Length > 0 ? (++Service.s_LastId).ToString() : null, recipients);
		}

		public void ReadAll(Action<Gift[]> callback)
		{
			List<Gift> received = new List<Gift>();
			foreach (object sent in Service.s_Requests)
			{
				Gift gift = sent as Gift;
				if (gift != null && FB.IsLoggedIn && gift.m_To == Service.UserId)
					received.Add(gift);
			}
			callback(received.ToArray());
		}

		public void MarkAsReceived()
		{
			Service.s_Requests.Remove(this);
		}
	}
}
