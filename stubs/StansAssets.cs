// Stand-ins for Stan's Assets: the common code (Singleton, Loader, Result), the Facebook plug-in
// (SPFacebook), Game Center and the iOS store. Sign-in and billing services are not rebuilt:
// - SPFacebook signs in the account that FACEBOOK_ACCOUNT names ("id|name"); without it Login fails.
// - GameCenterManager signs in a local player and logs the scores reported to it.
// - The store always answers unpaid: BuyProduct completes as Failed. Only a test's own call of
//   OnTransactionComplete completes a purchase.
using System;
using System.Collections;
using UnityEngine;
using SA.Common.Models;
using SA.Common.Pattern;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject container = new GameObject(typeof(T).Name);
					_instance = container.AddComponent<T>();
					DontDestroyOnLoad(container);
				}
				return _instance;
			}
		}

		public static T instance { get { return Instance; } }
	}
}

namespace SA.Common.Models
{
	public class Error
	{
		public int Code;
		public string Message;
	}

	public class Result
	{
		public Error Error;
		public bool IsSucceeded { get { return Error == null; } }
	}
}

namespace SA.Common.Util
{
	public static class Loader
	{
		class WebTextureLoader : MonoBehaviour { }

		// The picture, or null when the download fails, as with no internet here.
		public static void LoadWebTexture(string url, Action<Texture2D> callback)
		{
			WebTextureLoader loader = new GameObject("WebTextureLoader").AddComponent<WebTextureLoader>();
			loader.StartCoroutine(Load(loader, url, callback));
		}

		static IEnumerator Load(WebTextureLoader loader, string url, Action<Texture2D> callback)
		{
			WWW www = new WWW(url);
			yield return www;
			// Any downloaded bytes count as success, and the texture handed back is blank and
			// named by its URL, not the downloaded picture that the plug-in decodes.
			callback(www.bytesDownloaded > 0 ? new Texture2D { name = url } : null);
			UnityEngine.Object.Destroy(loader.gameObject);
		}
	}
}

public class FB_Result
{
	public bool IsSucceeded;
}

public class FB_UserInfo
{
	public string Id = "", Name = "", FirstName = "", LastName = "", UserName = "", ProfileUrl = "", Email = "", Locale = "", Location = "", Gender = "", AgeRange = "", PictureUrl = "";
	public DateTime Birthday;
}

public class SPFacebook : Singleton<SPFacebook>
{
	public static Action OnInitCompleteAction = delegate { };
	public static Action<bool> OnFocusChangedAction = delegate { };
	public static Action<FB_Result> OnAuthCompleteAction = delegate { };
	public static Action<FB_Result> OnUserDataRequestCompleteAction = delegate { };

	public bool IsLoggedIn;
	public FB_UserInfo userInfo;

	public void Init() { OnInitCompleteAction(); }

	public void Login()
	{
		string account = Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT") ?? string.Empty;
		IsLoggedIn = account.IndexOf('|') > 0;
		Debug.Log("Facebook sign-in: " + (IsLoggedIn ? account : "refused"));
		if (IsLoggedIn)
		{
			string[] parts = account.Split('|');
			string[] names = parts[1].Split(' ', 2);
			userInfo = new FB_UserInfo { Id = parts[0], Name = parts[1], FirstName = names[0], LastName = names.Length > 1 ? names[1] : string.Empty };
		}
		OnAuthCompleteAction(new FB_Result { IsSucceeded = IsLoggedIn });
	}

	/// <summary>
	/// No Graph request is made: this succeeds only after a successful Login has set userInfo, and
	/// every field except Id, Name, FirstName and LastName stays empty.
	/// </summary>
	public void LoadUserData() { OnUserDataRequestCompleteAction(new FB_Result { IsSucceeded = userInfo != null }); }
}

public class GK_Player
{
	public string Id, Alias;
}

public static class GameCenterManager
{
	public static Action<Result> OnAuthFinished = delegate { };
	public static bool IsInitialized, IsPlayerAuthenticated;
	public static GK_Player Player;

	public static void Init()
	{
		IsInitialized = IsPlayerAuthenticated = true;
		Player = new GK_Player { Id = "local", Alias = Environment.UserName };
		OnAuthFinished(new Result());
	}

	public static void ReportScore(double score, string leaderboardId) { Debug.Log("Game Center score: " + score + " on " + leaderboardId); }
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSStoreKitResult
{
	public string ProductIdentifier;
	public InAppPurchaseState State;
	public Error Error;
}

public class IOSStoreKitRestoreResult : Result { }

public class IOSInAppPurchaseManager : Singleton<IOSInAppPurchaseManager>
{
	public static Action<IOSStoreKitResult> OnTransactionComplete = delegate { };
	public static Action<IOSStoreKitRestoreResult> OnRestoreComplete = delegate { };

	/// <summary>
	/// Only logs: forceLoad is ignored and no product list is fetched from the App Store.
	/// </summary>
	public void LoadStore(bool forceLoad) { Debug.Log("Store loaded"); }

	public void BuyProduct(string productIdentifier)
	{
		Debug.Log("Store: buy " + productIdentifier);
		OnTransactionComplete(new IOSStoreKitResult { ProductIdentifier = productIdentifier, State = InAppPurchaseState.Failed, Error = new Error { Code = 2, Message = "Payment not taken: the store stand-in is unpaid" } });
	}
}
