/*
 * Sends players to the story's web site. It either opens the site in the browser or shares it
 * through the Prime31 Android Facebook and Twitter plugins.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class SNSmgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	public void gotoLink()
	{
	   Application.OpenURL("http://story-site.example");
	   
	}
	
	public void shareFB(){
	   var linkParams = new Dictionary<string,object>();
			linkParams.Add("link","http://story-site.example");
			linkParams.Add("name","story-site.example");
			linkParams.Add("description","運命を、信じる？「魂の交渉屋とボクの物語」story-site.example #たまボク");
		FacebookAndroid.showFacebookShareDialog( linkParams );
	}
	
	public void postUpdateTW() {
		// Twitter is set up again on every call. With no session, only the login dialog is shown
		// and nothing is posted, so the player has to tap again after logging in.
		TwitterAndroid.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin" );

		if( TwitterAndroid.isLoggedIn() ) {
			TwitterAndroid.postStatusUpdate( "運命を、信じる？「魂の交渉屋とボクの物語」story-site.example #たまボク" );
		} else {
			TwitterAndroid.showLoginDialog( false );
		}
	}
	
}
