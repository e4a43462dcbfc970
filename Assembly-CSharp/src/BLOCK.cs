/*
 * Builds a placeable piece from a shape and rotation looked up in BLOCKDATA, spawning one prefab
 * child per non-zero cell. reset, rotate and setTuto each clear the grid children, restore the
 * original position and 0.6 scale, then call makeBlock. makeBlock picks or keeps the rotation,
 * places cells centred on the block, positions the point marker and counts filled cells into
 * score. setDomino flags the next build to turn one random filled cell into a 2, and that build
 * clears the flag again.
 */
using UnityEngine;
using System.Collections.Generic;         
public class BLOCK : MonoBehaviour {

	public enum Type{
		Variant1, Variant2, Variant3, Variant4, Variant5, Variant6, Variant7, Variant8, Variant9, Variant10
	}

	private UISprite sprite;
	public Type Shape { get; set;}
	public GameObject point; 
	public int[][] num;
	public int addY;
	public bool used;

	private Vector3 pos_Ori;
	/// <summary>
	/// Rotation index 0 to 3; it stays -1 until the first build.
	/// </summary>
	private int rotagteNum = -1;

	public int colorNum;

	public GameObject prefab;

	public int score;
	bool isDomino;


	void Awake(){
		transform.localScale = new Vector3(0.6f,0.6f, 1f);
		// Captured once in Awake so every rebuild can return the block to its scene position.
		pos_Ori = transform.localPosition;
	}


	// Use this for initialization
	void Start () {
	
	}
	

	public void reset(){

		Shape = (Type)Random.Range(1, 10);

		used = false;
		transform.localPosition = pos_Ori;
		transform.localScale = new Vector3(0.6f,0.6f, 1f);
		point.SetActive(false);

		foreach(Transform t in transform){
			if(t.name.Contains("grid")){
				Destroy(t.gameObject);
			}
		}
		score = 0;

		makeBlock(0);
	}

	public void setDomino(){
		isDomino = true;
	}

	void makeBlock(int rNum = 0){


		// The argument is rotation plus one, so 0 picks a random rotation 0 to 3 and, for example,
		// 4 selects rotation 3.
		if(rNum == 0) {
			rotagteNum = Random.Range(0, 4);
		} else {
			rotagteNum = rNum - 1;
		}

		colorNum = (int)Shape;

		// Sprite index folds values above 8 back down, so a shape value of 9 uses sprite 1.
		int tmpNum = colorNum;
		if(tmpNum > 8){
			tmpNum -= 8;
		}


		num = BLOCKDATA.get((int)Shape, rotagteNum);
		int len = num.Length;
		int wid = 0;
		if(len > 0){
			wid = num[0].Length;
		}

		// Offsets centre the cells on the block's origin: with 3 rows the first row sits one
		// CellSize below centre, since 3*CellSize/2 - CellSize/2 = CellSize.
		float halfLen = (len * GameConstants.CellSize/2f - GameConstants.CellSize/2f);
		float halfWid = (wid * GameConstants.CellSize/2f - GameConstants.CellSize/2f);

		GetComponent<UISprite>().width = 400;
		GetComponent<UISprite>().height = 400;


		if(isDomino){
			isDomino = false;
			List<Index> indexList = new List<Index>();
			for(int i = 0 ;i < num.Length; i++){
				for(int j = 0;j < num[i].Length; j++){
					if(num[i][j]!=0){
						indexList.Add(new Index(i,j));
					}
				}
			}
			int idx = Random.Range(0,indexList.Count);
			// Writes into the array returned by BLOCKDATA.get; the marked cell still counts as
			// filled below, because only zero cells are skipped.
			num[indexList[idx].row][indexList[idx].col] = 2;
		}

		for(int i = 0; i < num.Length; i++){
			for(int j = 0; j < num[i].Length; j++){
				// The point marker and addY come from cell [0][0] whether or not that cell is
				// filled.
				if(i == 0 && j == 0){
					point.SetActive(true);
					point.transform.localPosition = new Vector3((-(halfLen) + i*GameConstants.CellSize), (-(halfWid) + j*GameConstants.CellSize), -300);
					addY = 120 + (int)(halfWid + j*GameConstants.CellSize);
					
				}


				if(num[i][j] != 0){
					score++;
					GameObject grid = NGUITools.AddChild(gameObject, prefab);
					// The grid name prefix is how reset, rotate, setAlpah and setTuto find these
					// children later.
					grid.name = "grid" + i + j;
					grid.GetComponent<UISprite>().spriteName = Vars.filename + tmpNum;
					grid.GetComponent<UISprite>().depth = 2;
					grid.transform.localPosition = new Vector3(-halfLen + i*GameConstants.CellSize, -halfWid + j*GameConstants.CellSize, -350);

				}
			}
		}
	}

	public int[][] getNum(){

		return num;
	}


	void selected(){
		transform.localScale = new Vector3(1f, 1f, 1f);
	}


	public void setAlpah(float alpha){
		foreach(Transform t in transform){
			if(t.name.Contains("grid")){
				t.gameObject.GetComponent<UISprite>().alpha = alpha;
			}
		}
	}

	
	void rotate(){
		used = false;
		transform.localPosition = pos_Ori;
		transform.localScale = new Vector3(0.6f,0.6f, 1f);
		point.SetActive(false);
		foreach(Transform t in transform){
			if(t.name.Contains("grid")){
				Destroy(t.gameObject);
			}
			
			if(t.name == "grid_front"){
				Destroy(t.gameObject);
			}
			
		}
		
		// Advances to the next rotation, wrapping 3 back to 0, then passes it as rotation plus one
		// to match makeBlock's encoding.
		rotagteNum++;
		
		if(rotagteNum == 4){
			rotagteNum = 0;
		}
		score = 0;
		
		makeBlock(rotagteNum + 1);        
	}


	void resetPos(){

		setAlpah(1f);
		transform.localPosition = pos_Ori;
		transform.localScale = new Vector3(0.6f,0.6f, 1f);

	}

	public Vector2 getPointPos(){

		return new Vector2(point.transform.localPosition.x, point.transform.localPosition.y);
	}


	/// <summary>
	/// Tutorial pieces use fixed shapes and rotations: 1 gives Variant4 at rotation 3, 2 gives
	/// Variant6 at rotation 2, and 3 gives Variant2 at rotation 2 with a domino cell.
	/// </summary>
	public void setTuto(int num){

		if(num == 1){
			Shape = Type.Variant4;
			
			used = false;
			transform.localPosition = pos_Ori;
			transform.localScale = new Vector3(0.6f,0.6f, 1f);
			point.SetActive(false);
			
			foreach(Transform t in transform){
				if(t.name.Contains("grid")){
					Destroy(t.gameObject);
				}
			}
			score = 0;
			
			makeBlock(4);
		}

		if(num == 2){
			Shape = Type.Variant6;
			
			used = false;
			transform.localPosition = pos_Ori;
			transform.localScale = new Vector3(0.6f,0.6f, 1f);
			point.SetActive(false);
			
			foreach(Transform t in transform){
				if(t.name.Contains("grid")){
					Destroy(t.gameObject);
				}
			}
			score = 0;
			
			makeBlock(3);
		}

		if(num == 3){
			Shape = Type.Variant2;
			isDomino = true;
			used = false;
			transform.localPosition = pos_Ori;
			transform.localScale = new Vector3(0.6f,0.6f, 1f);
			point.SetActive(false);
			foreach(Transform t in transform){
				if(t.name.Contains("grid")){
					Destroy(t.gameObject);
				}
			}
			score = 0;
			
			makeBlock(3);
		}
	}
}
