// Stand-in for BxLib's Facebook pictures: written for this build, not BxLib's code. Publishing
// adds the picture to Facebook.Service.Published; a download finds its image in
// Facebook.Service.Images, else ends without a texture.
using System;
using System.Collections;
using Facebook;
using UnityEngine;

namespace BxLib.Facebook
{
	public class Picture
	{
		public string source;
		public Texture2D texture;
		/// <summary>The user whose picture it is.</summary>
		public string from;

		public void Publish(string userId, Texture2D texture, string message, Action<Picture, bool> callback)
		{
			from = userId;
			this.texture = texture;
			Service.Published.Add(this);
			callback(this, true);
		}

		public IEnumerator DownloadAsyncCoroutine(string url, Action<Picture> callback)
		{
			yield return null;
			Texture2D image;
			Service.Images.TryGetValue(url, out image);
			texture = image;
			callback(this);
		}
	}
}
