using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the stored e-mail, account name and country to the subscription service, and separately
/// stores a country from the device location.
/// </summary>
public class WWWFormScore : MonoBehaviour
{

	/// <summary>
	/// The url that receives the subscription data
	/// </summary>
	private string subscribeUrl = "www.subscribe.example/xee/subscribe.php";
	private string playName = "Player 1";
	private int score = -1;
	public string playerPrefsKey="Country";
	private string City="";
	private string Name="";
	public enum ChooseAccount
	{
		Melvovel,
		Zennetor,
		Tag,
		Belderix,
		PrireTia,
		Dalnenex,
		Gamebook,
		Velrodex
	}
	public ChooseAccount Account;

	public Text Status;

	private string Email , url;
	private WWWForm form;
	IEnumerator Start()
	{
		// This coroutine yields before storing anything, so the country read below comes from an
		// earlier run.
		getGeographicalCoordinates ();

		// Without a stored "PlayerGPS" e-mail, the base URL is requested with no parameters.
		if (PlayerPrefs.HasKey ("PlayerGPS")) {
			Email = PlayerPrefs.GetString ("PlayerGPS");
			Name = Account.ToString ();
			City = PlayerPrefs.GetString (playerPrefsKey);

			// Each value is escaped so spaces or '&' in it cannot split the query.
			subscribeUrl = "http://www.subscribe.example/xee/subscribe.php?name="+WWW.EscapeURL(Name)+"&email="+WWW.EscapeURL(Email)+"&city="+WWW.EscapeURL(City);

		}

		WWW www = new WWW(subscribeUrl);



		yield return www; 
		if (www.error != null) 
		{
			Debug.LogError ("Loading Error"+ www.error);
		}
		else 
		{
			
			Debug.Log ("Success" + Email);
		}


	}
	public void getGeographicalCoordinates()
	{
		if (Input.location.isEnabledByUser) {
			
			StartCoroutine (getGeographicalCoordinatesCoroutine ());
		}

	}

	IEnumerator getGeographicalCoordinatesCoroutine()
	{
		Status.text = "coroutine Working";
		Input.location.Start ();
		// Wait until service initializes
		int maximumWait = 20;
		// Polls once per second, at most 20 times.
		while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0) {

			Status.text = "Wait Start";
			yield return new WaitForSeconds (1);
			Status.text = "Wait Over";

			maximumWait--;
		}
		// Service didn't initialize in 20 seconds
		if (maximumWait < 1 || Input.location.status == LocationServiceStatus.Failed) {
			Status.text = "Input location Stop";
			Input.location.Stop ();
			yield break;
		}

		float latitude = Input.location.lastData.latitude;
		float longitude = Input.location.lastData.longitude;

		Input.location.Stop ();

		WWW www = new WWW ("http://maps.googleapis.com/maps/api/geocode/xml?" + "latlng=" + latitude + "," + longitude + "&sensor=true");
		yield return www;
		if (www.error != null) {
			Status.text = www.error;
			yield break;
		}

		//get string

		XmlDocument xmlDoc = new XmlDocument ();
		// With no resolver, the parser fetches no external DTDs or entities named in the response.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (www.text);//load the string into the xml document


		Status.text = www.text;
		//check we have results from the api
		if (xmlDoc.GetElementsByTagName ("status").Item (0).ChildNodes.Item (0).Value != "OK")
			yield break;
		//find the results node
		String country = null;
		bool nextIsCountry = false;
		//cycle through the child nodes of the result node
		foreach (XmlNode child in xmlDoc.GetElementsByTagName ("result").Item (0).ChildNodes) {

			if (child.Name == "address_component") {
				//check if it's an address component node
				Status.text = "address.components";
				//cycle through the child nodes of the address component node
				foreach (XmlNode grandchild in child.ChildNodes) {

					Status.text = "in last foreach";
					//check if it's a "type" node

					if (grandchild.Name == "short_name") {
						//and grab its child's value (the country name)
						country = grandchild.FirstChild.Value;
					}
					if (grandchild.Name == "type" && grandchild.FirstChild.Value == "country") {
						nextIsCountry = true;
					}
				}
				//check whether we need to continue searching
				if (nextIsCountry) {
							break;
				}
			}
		}
		//we found the country name
		if (nextIsCountry && country != null) {
			// Stored under playerPrefsKey for the next launch's request.
			PlayerPrefs.SetString (playerPrefsKey, country);
		}
		Status.text = "Coutry "+PlayerPrefs.GetString  (playerPrefsKey); 
	}

}
