/*
 * Shows three different ads, picked at random from eight. Awake computes a width scale from the
 * screen aspect and moves the close button on narrow screens. Start turns on analytics and fills
 * numList with 0–7. setImg then draws an index from numList for each slot and removes it, so no ad
 * repeats. Each click handler logs an event, opens the matching store URL and leaves for the
 * "menu" scene. Escape also leaves for that scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_FullAd : MonoBehaviour
{
	public UITexture closeBtn;

	public UITexture adImg_1;
	public UITexture adImg_2;
	public UITexture adImg_3;

	/// <summary>
	/// Indexed in parallel with adUrls and adName, so it needs at least eight textures.
	/// </summary>
	public Texture[] imgs;

	private int num_1;
	private int num_2;
	private int num_3;

	private string[] adUrls = {"market://details?id=com.lormelin.tetris", "market://details?id=com.lormelin.bubble_pop", "market://details?id=com.lormelin.blockpuzzle2", 
								"market://details?id=kr.lormelin.bb", "market://details?id=com.lormelin.popblock", "market://details?id=com.lormelin.jewelpuzzle_2",
								"market://details?id=com.lormelin.mazerun", "market://details?id=com.lormelin.drawpuzzle"};
	private string[] adName = {"tetris", "bubble_pop", "blockpuzzle2", 
								"bb", "popblock", "jewelpuzzle_2",
								"mazerun", "drawpuzzle"};
	private List<int> numList = new List<int>();

	private float screenWid;

	void Awake()
	{
		// screenWid starts at zero, so on first Awake it is always computed; 720x1280 gives
		// 1.6666666/1.7778 ≈ 0.9375.
		if( screenWid == 0 )
		{
			float standardSize = 1.6666666f;
			float thisScreenSize = ( float )Screen.height / ( float )Screen.width;
			screenWid = standardSize / thisScreenSize;
		}
		if( screenWid < 1 )
			closeBtn.transform.localPosition = new Vector3( closeBtn.transform.localPosition.x * screenWid, 640 * 1f, 0 );

		
	}
	// Use this for initialization
	void Start()
	{
		// Tracking starts, and the tracker ID is set here, before any click handler sends an
		// event.
		AndroidGoogleAnalytics.instance.StartTracking();
		AndroidGoogleAnalytics.instance.SetTrackerID( "UA-XXXXXXXX-X" );

		numList.Add( 0 );
		numList.Add( 1 );
		numList.Add( 2 );
		numList.Add( 3 );
		numList.Add( 4 );
		numList.Add( 5 );
		numList.Add( 6 );
		numList.Add( 7 );

		for( int i = 0 ; i < 3 ; i ++ )
			setImg( i );

		Debug.Log( num_1 + " , " + num_2 + " , " + num_3 );
	}

	private void setImg( int num )
	{
		if( num == 0 )
		{
			// numList shrinks from 8 to 7 to 6 entries as the slots are filled, and Remove drops
			// the chosen value, so the three picks are always distinct.
			num_1 = numList[Random.Range( 0, numList.Count )];
			adImg_1.mainTexture = imgs[num_1];
			numList.Remove( num_1 );

			if( screenWid < 1 )
			{
				adImg_1.transform.localScale = new Vector3( screenWid, screenWid, 1 );
				// x is reset to 0 and y is scaled, so the ads keep their vertical spacing when
				// shrunk.
				adImg_1.transform.localPosition = new Vector3( 0, adImg_1.transform.localPosition.y * screenWid, 0 );
			}
		}
		else if( num == 1 )
		{
			num_2 = numList[Random.Range( 0, numList.Count )];
			adImg_2.mainTexture = imgs[num_2];
			numList.Remove( num_2 );

			if( screenWid < 1 )
			{
				adImg_2.transform.localScale = new Vector3( screenWid, screenWid, 1 );
				adImg_2.transform.localPosition = new Vector3( 0, adImg_2.transform.localPosition.y * screenWid, 0 );
			}
		}
		else if( num == 2 )
		{
			num_3 = numList[Random.Range( 0, numList.Count )];
			adImg_3.mainTexture = imgs[num_3];
			numList.Remove( num_3 );

			if( screenWid < 1 )
			{
				adImg_3.transform.localScale = new Vector3( screenWid, screenWid, 1 );
				adImg_3.transform.localPosition = new Vector3( 0, adImg_3.transform.localPosition.y * screenWid, 0 );
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) )
			next();
	}

	private void adClick_1()
	{
		// num_1 still holds the index chosen in setImg, so the event name, URL and shown texture
		// all refer to the same ad.
		AndroidGoogleAnalytics.instance.SendEvent( "AdClick", adName[num_1], "1", 1 );
		Application.OpenURL( adUrls[num_1] );
		next();
	}

	private void adClick_2()
	{
		AndroidGoogleAnalytics.instance.SendEvent( "AdClick", adName[num_2], "1", 1 );
		Application.OpenURL( adUrls[num_2] );
		next();
	}

	private void adClick_3()
	{
		AndroidGoogleAnalytics.instance.SendEvent( "AdClick", adName[num_3], "1", 1 );
		Application.OpenURL( adUrls[num_3] );
		next();
	}

	private void next()
	{
		// Shared exit for all three ad clicks and the Escape key.
		Application.LoadLevel( "menu" );
	}
}
