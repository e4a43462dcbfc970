/*
 * Builds a "more games" screen of app tiles. Start scales the panels to the screen's aspect,
 * copies the package IDs minus this app's own, shuffles them and names each tile sprite after the
 * ID's third dot-separated part. It then requests the installed-app list: on Android through a
 * static Java call, elsewhere by calling receiveList one second later with a fixed list. getGames
 * dims and disables every tile whose app is installed. btnClick maps a clicked tile back to its
 * shuffled package and opens its store page.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreManager : MonoBehaviour
{
	public UISprite[] imgs;
	public UISprite[] getimgs;
	public GameObject closeBtn;

	public GameObject bg;

	public GameObject gamePanel;
	public GameObject btnPanel;

	/// <summary>
	/// The third dot-separated part of each ID must match a sprite name, e.g. "kr.lormelin.bb"
	/// gives "bb".
	/// </summary>
	private string[] apps = { "com.lormelin.blockpuzzle_1", "com.lormelin.block_pop", "com.lormelin.blockpuzzle2", "com.lormelin.tetris", "com.lormelin.blockpuzzle4", "com.lormelin.tetris2",
								"com.lormelin.blockpuzzle8x8", "com.lormelin.bricks", "kr.lormelin.bb", "com.lormelin.brick2", "com.lormelin.popblock", "com.lormelin.bubble_pop",
								"lormelin.banpick.stitch", "com.lormelin.drawpuzzle", "com.lormelin.hexa", "com.lormelin.jewelpuzzle_2", "com.lormelin.maze", "com.lormelin.mazerun", "com.lormelin.monster2048",
								"com.lormelin.newbricks2"
};
	/// <summary>
	/// A shuffled copy of apps, where entry i belongs to imgs[i] and getimgs[i], so both arrays
	/// must be no longer than this list.
	/// </summary>
	private List<string> appname = new List<string>();

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start()
	{
		string thisAppName = "com.lormelin.blockpuzzle_1";

		// 1280/720 is the reference height-to-width ratio; on a 1080x2160 screen the ratio is 2.0,
		// so screenWid is about 0.889 and both panels shrink to that.
		float standardSize = 1.7777778f;
		float thisScreenSize = ( float )Screen.height / ( float )Screen.width;
		float screenWid = standardSize / thisScreenSize;
		Debug.Log( screenWid );
		if( screenWid < 0.9f )
		{
			gamePanel.transform.localScale = new Vector3( screenWid, screenWid, 1 );
			btnPanel.transform.localScale = new Vector3( screenWid, screenWid, 1 );
		}

		// This works out to about 360*screenWid by 640, which puts the close button near the
		// top-right corner of the scaled layout.
		float _x = Screen.width / 2 * ( ( 720 * screenWid ) / Screen.width );
		float _y = Screen.height / 2 * ( 1280f / Screen.height );
		closeBtn.transform.localPosition = new Vector3( _x, _y, 0 );
		bg.transform.localScale = new Vector3( screenWid, 1, 1 );

		for( int i = 0 ; i < apps.Length ; i ++ )
			appname.Add( apps[i] );

		if( appname.Contains( thisAppName ) )
			appname.Remove( thisAppName );

		//섞음
		int r, r2;
		// Makes Count random swaps of two positions; r and r2 may be equal, which leaves the list
		// unchanged for that step.
		for( int i = 0 ; i < appname.Count ; i++ )
		{
			r = Random.Range( 0, appname.Count );
			r2 = Random.Range( 0, appname.Count );

			string s = appname[r];
			appname[r] = appname[r2];
			appname[r2] = s;
		}
		for( int i = 0 ; i < imgs.Length ; i ++ )
		{
			string img = appname[i].Split( '.' )[2];
			imgs[i].spriteName = img;

			getimgs[i].enabled = false;
		}
		if( Application.platform == RuntimePlatform.Android )
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.lormelin.test.MainActivity");
			jc.CallStatic( "loadApps" );
		}
		else
		{
			Invoke( "receiveList", 1 );
		}
	}

	void receiveList()
	{
		//JAVA -> unity
		string s = "com.lormelin.tetris,com.lormelin.blockpuzzle_1,com.lormelin.block_pop,com.lormelin.blockpuzzle4,com.lormelin.brick2,lormelin.banpick.stitch,com.lormelin.maze,com.lormelin.monster2048,";
		getGames( s );
	}

	public void getGames( string installedApps )
	{
		Debug.Log( installedApps ); //all app package names

		// The outer commas make each lookup match a whole entry, so "com.lormelin.tetris" never
		// matches inside "com.lormelin.tetris2".
		string installed = "," + installedApps + ",";
		for( int i = 0 ; i < imgs.Length ; i ++ )
		{
			if( installed.Contains( "," + appname[i] + "," ) )
			{
				imgs[i].GetComponent<UIButtonMessage>().enabled = false;
				imgs[i].GetComponent<UIButtonScale>().enabled = false;
				imgs[i].alpha = 0.4f;
				getimgs[i].enabled = true;
				// Throws if the tile has no child named "hot".
				getimgs[i].transform.Find( "hot" ).gameObject.SetActive( false );
			}
		}
	}

	private void btnClick( GameObject obj )
	{
		// Skips the first four characters of the name and parses the rest as a 1-based tile
		// number, so "btn_3" opens appname[2]; a non-numeric rest throws.
		int _num = int.Parse( obj.name.Substring( 4, obj.name.Length - 4 ) );
		Application.OpenURL( "market://details?id=" + appname[_num - 1] );
	}

	private void more()
	{
		Application.OpenURL( "https://play.google.com/store/apps/dev?id=DEVELOPER_ID" );
	}

	private void next()
	{
		Application.LoadLevel( 1 );
	}
}
