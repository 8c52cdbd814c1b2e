/*
 * On start, and on each later refresh call, starts a coroutine that, on mobile builds only, posts
 * a form to the price service, parses the reply text as JSON into the static IAPPricing.items and
 * then disposes the request.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class GetPrices : MonoBehaviour 
{
	void Start () 
    {
		refresh();
    }

	public void refresh()
    {
		StartCoroutine(GetAllItems());
    }

	IEnumerator GetAllItems()
	{
		if(GameManager.forMobile)
		{
			WWWForm form = new WWWForm();
			form.AddField("apppassword", "YOUR_APP_PASSWORD");
			UnityEngine.Networking.UnityWebRequest getAllItemsRequest = UnityEngine.Networking.UnityWebRequest.Post("https://prices.example/shop/GetPrices.php", form);
		
			yield return getAllItemsRequest.SendWebRequest();
			IAPPricing.items = JSON.Parse(getAllItemsRequest.downloadHandler.text);
        
            getAllItemsRequest.Dispose();
        }

	}
}


/// <summary>
/// Static holder for the parsed price data and a plain settable counter.
/// </summary>
static class IAPPricing
{
	public static SimpleJSON.JSONNode items;

	static int _getsetcounter = 0;

	static public string HelloWorld()
	{
		return "Hello World";
	}


	static public int getsetcounter
	{
		get{return _getsetcounter;}
		set{_getsetcounter = value;}
	}

}
