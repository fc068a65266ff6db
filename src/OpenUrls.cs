/*
 * Opens external social and store pages through Application.OpenURL. Awake stores the page name
 * and publishes this component as the static Instance that other code calls.
 */
using UnityEngine;

class OpenUrls : MonoBehaviour
{
	private string facebookId;
	private string pageName;

	internal static OpenUrls Instance;

	private void Awake ()
	{
		facebookId = "YOUR_FACEBOOK_ID";
		pageName = "BunnyBonker";
		Instance = this;
	}

	internal void OpenFacebookPage()
	{
		Application.OpenURL ("https://www.facebook.com/" + pageName);
	}

	internal void OpenTwitterPage()
	{
		Application.OpenURL ("https://twitter.com/synobexco");
	}

	internal void OpenStorePage()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.synobex.bunnybonker");
	}
}
