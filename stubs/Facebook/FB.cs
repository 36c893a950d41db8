// Stand-in for the Facebook SDK's FB and FBResult: written for this build, not Facebook's code.
// Init is done at once; Login signs in the account of Facebook.Service, without a dialog.
using System;

public static class FB
{
	public static bool IsLoggedIn
	{
		get { return Facebook.Service.s_SignedIn; }
	}

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		Facebook.Service.s_SignedIn = true;
		callback(new FBResult());
	}
}

public class FBResult
{
	/// <summary>Null when the call succeeded.</summary>
	public string Error;
}

namespace Facebook.Unity
{
}
