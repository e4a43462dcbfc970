/*
 * Runs one game session on a rows×cols board. It lays out a background tile and a cube for every
 * cell, then lets the player drag one of three tray pieces onto the board and writes the piece's
 * colour into Grid.nums. A coroutine then finds full rows and columns, clears them in timed waves,
 * adds score and combo, and ends the game when no unused piece fits anywhere. Grid.nums is the
 * shared occupancy state, with 0 meaning empty. touchEnable stays false while checkMatch runs, so
 * no new piece can be picked up mid-clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public GameObject bg;
	public GameObject parent;
	public GameObject cube;
	public GameObject parent_back;
	public GameObject back;
	// ui
	public GameObject panel_exit;
	public GameObject resumeBtn;
	public GameObject replayBtn;
	public GameObject exitBtn;

	/// <summary>
	/// The Grid component on this same GameObject, fetched and reinitialised in init.
	/// </summary>
	Grid grid;

	public UISprite rect;
	public GameObject block_1;
	public GameObject block_2;
	public GameObject block_3;

	public UILabel scoreTxt;
	public UILabel bestTxt;
	public UILabel pauseTxt;

	/// <summary>
	/// Number of consecutive placements that cleared at least one line; a placement that clears
	/// nothing resets it to 0.
	/// </summary>
	int combo;
	int score;
	bool gameEnd;
	bool touchEnable;
	/// <summary>
	/// Pieces placed since the last blockReset; when it reaches 3, checkMatch refills the tray.
	/// </summary>
	int parkBlockCount;
	bool selected;
	/// <summary>
	/// Piece currently being dragged; null when nothing is held.
	/// </summary>
	GameObject curBlock;
	/// <summary>
	/// Result of the last checkEnableBlock call; HandleTouchEnded clears it after every release.
	/// </summary>
	bool isEnable;
	/// <summary>
	/// Board cell passed to the last checkEnableBlock call; parkBlock puts the piece's num[0][0]
	/// entry here.
	/// </summary>
	Vector2 startpos;
	bool isPause;

	// Use this for initialization

	void Awake(){
		// Vars.screenWid is static and is 0 only until a scene first computes it, so this runs
		// once per app run. For example, a 1080×1920 screen gives curWid 1.778 and screenWid
		// 1.6667/1.778 ≈ 0.94, while screens wider than the reference give values above 1.
		if(Vars.screenWid == 0){
			float stdWid = 1.66666666f;//16/9.6
			float curWid = (float)Screen.height/(float)Screen.width;
			Vars.screenWid = stdWid/curWid;
			GameObject go = (GameObject)Instantiate(Resources.Load("soundSource",typeof(GameObject)));
			go.name = "soundSource";
		}
		
		Vars.bestScore = PlayerPrefs.GetInt("bestScore");
		// Above 1 the screen is wider than the reference, so the background is stretched
		// horizontally only.
		if(Vars.screenWid > 1){
			bg.transform.localScale = new Vector3(Vars.screenWid,1,1);

		}
		// Below 0.85 the screen is much taller than the reference. For example, 1080×2400 gives
		// 0.75, so the background is enlarged and the UI root height is fixed at 1390.
		if(Vars.screenWid < 0.85f){
			bg.transform.localScale = new Vector3(1.1f,1.1f,1);
			GameObject.Find("UI Root").GetComponent<UIRoot>().maximumHeight = 1390;
			GameObject.Find("UI Root").GetComponent<UIRoot>().minimumHeight = 1390;
		}

	}

	void Start () {
		// The shared pause/game-over panel is hidden by parking it at y=2000; showing it moves it
		// to the origin.
		panel_exit.transform.localPosition = new Vector3(0,2000,0);
		makeBack();
		init();
		Vars.snd = PlayerPrefs.GetInt("snd");
		setSndBtn();
	}

	void setSndBtn(){
	}

	/// <summary>
	/// Centres the board on the parent. With 10 cells of 70, xx = 350 − 35 = 315, so cell 0 sits
	/// near −315 and cell 9 near +315; y is shifted down by 30.
	/// </summary>
	void makeBack(){
		for(int i=0;i<GameConstants.rows;i++){
			for(int j=0;j<GameConstants.cols;j++){
				GameObject item = NGUITools.AddChild(parent_back,back);
				float xx = GameConstants.rows*GameConstants.CellSize/2-GameConstants.CellSize/2;
				float yy = GameConstants.cols*GameConstants.CellSize/2-GameConstants.CellSize/2;

				item.transform.localPosition = new Vector3(-xx+i*GameConstants.CellSize+1,-yy+j*GameConstants.CellSize-30,0);
			}
		}
	}

	/// <summary>
	/// Starts a fresh game; Start and replayGame both call it, and replayGame clears the board
	/// first.
	/// </summary>
	void init(){
		score = 0;
		combo = 0;
		scoreTxt.text = score.ToString();
		bestTxt.text = Vars.bestScore.ToString();
		grid = GetComponent<Grid>();
		grid.init();

		// The outer loop runs over columns and the inner over rows, calling makeCube(row, col).
		// The first index is therefore the row, which also sets the horizontal screen position.
		for(int i=0;i<GameConstants.cols;i++){
			for(int j=0;j<GameConstants.rows;j++){
				makeCube(j,i,0);
			}
		}
		
		blockReset();
		// Counts games started and saves the count to PlayerPrefs right away.
		Vars.playTime++;
		PlayerPrefs.SetInt("playTime",Vars.playTime);
		
		AdMobManager.Instance.achivementComplete(1);
		AdMobManager.Instance.achivementComplete(2);
		AdMobManager.Instance.achivementComplete(3);
	}

	/// <summary>
	/// Places a cube at cell (x,y) and registers it in the grid with value type. It also resizes
	/// the play-area rect so that it spans cells 0..x by 0..y. After the last call (9,9), the rect
	/// is 700×700 with its corner at (−350, −380), which isInArear uses as the drop zone.
	/// </summary>
	void makeCube(int x,int y,int type){
		touchEnable = true;
		GameObject item = NGUITools.AddChild(parent,cube);
		float xx = GameConstants.rows*GameConstants.CellSize /2-GameConstants.CellSize/2;
		float yy = GameConstants.cols*GameConstants.CellSize /2-GameConstants.CellSize/2;

		item.transform.localPosition = new Vector3(-xx+x*GameConstants.CellSize+2,-yy+y*GameConstants.CellSize-30,-300);
		grid.Set(x,y,item.GetComponent<CUBE>(),type);
		item.GetComponent<CUBE>().setNum(type);
		item.name = "block"+x+y;
		
		rect.transform.localPosition = new Vector3(-xx-GameConstants.CellSize/2,-yy-GameConstants.CellSize/2-30,0);
		rect.width = (int)((x+1)*GameConstants.CellSize);
		rect.height = (int)((y+1)*GameConstants.CellSize);
	}

	/// <summary>
	/// Reactivates all three tray pieces, calls reset on each, and restarts the placement count.
	/// </summary>
	void blockReset(){
		parkBlockCount = 0;
		block_1.SetActive(true);
		block_1.GetComponent<BLOCK>().reset();
		block_2.SetActive(true);
		block_2.GetComponent<BLOCK>().reset();
		block_3.SetActive(true);
		block_3.GetComponent<BLOCK>().reset();
	}

	void selectBlock(GameObject obj){
		// Multi-touch and picks made while a clear is running (touchEnable false) are ignored.
		if(Input.touchCount > 1) return;
		if(!touchEnable)return;
		
		curBlock = obj;
		selected = true;
		obj.SendMessage("selected");
	}

	bool checkEnable(){
		return isEnable;
	}

	/// <summary>
	/// Tests whether the held piece fits with its num[0][0] on cell (x,y). Each nonzero entry
	/// num[i][j] maps to cell (x+i, y+j); if any such cell is off the board or nonzero, isEnable
	/// becomes false and the piece dims to alpha 0.3. For example, a piece one row by three columns
	/// at (2,8) reaches y=10, which is past the last column of 9, so it is rejected.
	/// </summary>
	public void checkEnableBlock(int x,int y){
		if(curBlock==null) return;
		
		startpos = new Vector2(x,y);
		int xx = curBlock.GetComponent<BLOCK>().num.Length;
		curBlock.GetComponent<BLOCK>().setAlpah(1);
		
		isEnable = true;
		
		for(int i=0; i<xx; i++){
			for(int j=0; j<curBlock.GetComponent<BLOCK>().num[i].Length; j++){
				if(curBlock.GetComponent<BLOCK>().num[i][j] != 0){
					if(x+i<0 || x+i>GameConstants.rows-1 || y+j<0 || y+j>GameConstants.cols-1){
						isEnable = false;
						curBlock.GetComponent<BLOCK>().setAlpah(0.3f);
					}
					else if(grid.nums[x+i,y+j] > 0 || grid.nums[x+i,y+j] < 0){
						isEnable = false;
						curBlock.GetComponent<BLOCK>().setAlpah(0.3f);
					}
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// While a piece is held, a pressed mouse button drags it and a release drops it and clears
		// the selection. Escape toggles pause, but does nothing after game over.
		if(Input.touchCount > 1) return;
		if(selected){

			if(Input.GetMouseButton(0)){
				Finger f = new Finger();
				f.x = Input.mousePosition.x;
				f.y = Input.mousePosition.y;
				HandleTouchMoved(f);
				
			}
			else if(Input.GetMouseButtonUp(0)){
				Finger f = new Finger();
				f.x = Input.mousePosition.x;
				f.y = Input.mousePosition.y;
				HandleTouchEnded(f);
				selected = false;
				curBlock = null;
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(gameEnd) return;
			if(isPause) resumeGame();
			else pauseGame();
		}
	}

	public void HandleTouchBegan(Finger f){
		HandleTouchMoved(f);
		
	}

	/// <summary>
	/// Converts screen pixels to UI units with the origin at the screen centre, using a width of
	/// 768×screenWid and a height of 1280. On 1080×1920 with screenWid 0.9375, a touch at x=1080
	/// maps to 540×(720/1080) = 360. The piece is then offset vertically by its addY.
	/// </summary>
	public void HandleTouchMoved(Finger f){
		float xvec = (f.x-Screen.width/2)*(768*Vars.screenWid/Screen.width);
		float yvec = (f.y-Screen.height/2)*(1280f/Screen.height);
		if(curBlock != null){
			curBlock.transform.localPosition = new Vector3(xvec,yvec+curBlock.GetComponent<BLOCK>().addY,0);
			// This only dims the piece; full alpha comes back on the next checkEnableBlock call.
			if(!isInArear()){
				curBlock.GetComponent<BLOCK>().setAlpah(0.3f);
			}
		}
	}

	/// <summary>
	/// A failed fit check plays the error sound and sends the piece back; otherwise parkBlock
	/// commits it. isEnable is cleared so a stale result cannot carry over to the next drag.
	/// </summary>
	public void HandleTouchEnded(Finger f){
		if(!checkEnable()){
			if(curBlock != null){
				AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_incorrect"));
				curBlock.SendMessage("resetPos");
			}
		}else{
			if(curBlock != null)parkBlock();
		}
		isEnable = false;
	}

	/// <summary>
	/// Adds the piece's getPointPos offset to its position and tests that point against the rect,
	/// whose position is its bottom-left corner.
	/// </summary>
	bool isInArear(){
		Vector2 blockPos = curBlock.GetComponent<BLOCK>().getPointPos();
		Vector2 curBlockPos = new Vector2(curBlock.transform.localPosition.x+blockPos.x,curBlock.transform.localPosition.y+blockPos.y);
		if(curBlockPos.x < rect.transform.localPosition.x || 
		   curBlockPos.x > rect.transform.localPosition.x + rect.width ||
		   curBlockPos.y < rect.transform.localPosition.y || 
		   curBlockPos.y > rect.transform.localPosition.y + rect.height){
			return false;
		}else{
			return true;
		}
	}

	/// <summary>
	/// Returns the piece to the tray if its point lies outside the board rect. Otherwise it writes
	/// the piece's colorNum into each covered cell starting at startpos, shows those cubes, and
	/// records the cells for checkMatch.
	/// </summary>
	void parkBlock(){
		if(!isInArear()){
			touchEnable = true;
			AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_incorrect"));
			curBlock.SendMessage("resetPos");
			curBlock = null;
			return;
		}
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_drop"));
		int xx = curBlock.GetComponent<BLOCK>().num.Length;
		
		List<Index> curBlockArr = new List<Index>();
		if(isEnable){
			parkBlockCount ++;
			for(int i=0; i<xx; i++){
				for(int j=0; j<curBlock.GetComponent<BLOCK>().num[i].Length; j++){
					if(curBlock.GetComponent<BLOCK>().num[i][j] != 0){
						grid.nums[(int)startpos.x+i,(int)startpos.y+j] = curBlock.GetComponent<BLOCK>().num[i][j];
						grid.cubes[(int)startpos.x+i,(int)startpos.y+j].show(curBlock.GetComponent<BLOCK>().colorNum);
						// rowCheck and colCheck count a cell as filled only when its value is at
						// least 1.
						grid.nums[(int)startpos.x+i,(int)startpos.y+j] = curBlock.GetComponent<BLOCK>().colorNum;
						curBlockArr.Add(new Index((int)startpos.x+i, (int)startpos.y+j));
					}
				}
			}

			
		}

		// The piece's own score is added and the best score is saved straight away, before any
		// line clears.
		score += curBlock.GetComponent<BLOCK>().score;
		scoreTxt.text= score.ToString();
		if(score > Vars.bestScore){
			Vars.bestScore = score;
			PlayerPrefs.SetInt("bestScore",Vars.bestScore);
			bestTxt.text = Vars.bestScore.ToString();
		}
		curBlock.GetComponent<BLOCK>().used = true;
		curBlock.SetActive(false);
		curBlock = null;

		// Input stays locked until checkMatch re-enables it at its end.
		touchEnable = false;
		StartCoroutine(checkMatch(curBlockArr));
	}

	/// <summary>
	/// Returns an all-false flag array of the given length.
	/// </summary>
	bool[] checkArr(int num){
		bool[] returnArr = new bool[num];
		for(int i=0; i<num; i++){
			returnArr[i] = false;
		}
		return returnArr;
	}

	/// <summary>
	/// A row is full when every column in it holds a value of at least 1.
	/// </summary>
	bool rowCheck(int rr){
		int count = 0;
		for(int i=0; i<GameConstants.cols; i++){
			if(grid.nums[rr,i] >= 1){
				count ++;
			}
		}
		if(count == GameConstants.cols) return true;
		else return false;
	}
	bool colCheck(int cc){
		int count = 0;
		for(int i=0; i<GameConstants.rows; i++){
			if(grid.nums[i,cc] >= 1){
				count ++;
			}
		}
		if(count == GameConstants.rows) return true;
		else return false;
	}

	/// <summary>
	/// For each placed cell, a newly full row or column adds a line and sorts that line's cells
	/// into waves. arr[0] holds cells of the placed piece, and arr[n] holds the n-th non-piece cell
	/// counted outward from the piece. For example, if the piece covers (4,3) and (4,4) in full row
	/// 4, cols 2,1,0 go to arr[1..3] and cols 5..9 go to arr[1..5]. Waves are cleared 0.1 s apart,
	/// so removal spreads outward from the piece.
	/// </summary>
	IEnumerator checkMatch(List<Index> curBlockArr){
		bool[] checkRow = checkArr(GameConstants.rows);
		bool[] checkCol = checkArr(GameConstants.cols);
		int corrcetLineCount = 0;
		List<List<Index>> arr = new List<List<Index>>();

		foreach(Index idx in curBlockArr){
			// checkRow ensures a full row is counted only once, even when several placed cells lie
			// in it.
			if(rowCheck(idx.row) && !checkRow[idx.row]){
				corrcetLineCount++;
				checkRow[idx.row] = true;
				if(arr.Count > 0){
					// Contains compares Index structs by value, so the same row and col are never
					// listed twice within one wave.
					if(!arr[0].Contains(idx)){
						arr[0].Add(idx);
						// setDelNum receives a direction code: 0 for piece cells, 1 toward column
						// 0, 2 toward the last column, 3 toward row 0, and 4 toward the last row.
						grid.cubes[idx.row,idx.col].setDelNum(0);
					}
				}else{
					List<Index> delList = new List<Index>();
					delList.Add(idx);
					arr.Add(delList);
					grid.cubes[idx.row,idx.col].setDelNum(0);
				}
				int num = 0;
				// Walking from the placed cell to column 0; num advances only on non-piece cells,
				// so piece cells all stay in wave 0.
				for(int i=idx.col; i>=0; i--){
					if(curBlockArr.Contains(new Index(idx.row,i))){
						if(!arr[0].Contains(new Index(idx.row,i))){
							arr[0].Add(new Index(idx.row,i));
							grid.cubes[idx.row,i].setDelNum(0);
						}
					}else{
						num++;
						if(arr.Count > num){
							if(!arr[num].Contains(new Index(idx.row,i))){
								arr[num].Add(new Index(idx.row,i));
								grid.cubes[idx.row,i].setDelNum(1);
							}
						}else{
							List<Index> delList = new List<Index>();
							delList.Add(new Index(idx.row,i));
							arr.Add(delList);
							grid.cubes[idx.row,i].setDelNum(1);
						}
					}
				}
				num = 0;
				for(int i=idx.col; i<GameConstants.cols; i++){
					if(curBlockArr.Contains(new Index(idx.row,i))){
						if(!arr[0].Contains(new Index(idx.row,i))){
							arr[0].Add(new Index(idx.row,i));
							grid.cubes[idx.row,i].setDelNum(0);
						}
					}else{
						num++;
						if(arr.Count > num){
							if(!arr[num].Contains(new Index(idx.row,i))){
								arr[num].Add(new Index(idx.row,i));
								grid.cubes[idx.row,i].setDelNum(2);
							}
						}else{
							List<Index> delList = new List<Index>();
							delList.Add(new Index(idx.row,i));
							arr.Add(delList);
							grid.cubes[idx.row,i].setDelNum(2);
						}
					}
				}
			}

			// The same procedure as for rows, applied to the placed cell's column, walking toward
			// row 0 and then toward the last row.
			if(colCheck(idx.col) && !checkCol[idx.col]){
				corrcetLineCount++;
				checkCol[idx.col] = true;
				if(arr.Count > 0){
					if(!arr[0].Contains(idx)){
						arr[0].Add(idx);
						grid.cubes[idx.row,idx.col].setDelNum(0);
					}
				}else{
					List<Index> delList = new List<Index>();
					delList.Add(idx);
					arr.Add(delList);
					grid.cubes[idx.row,idx.col].setDelNum(0);
				}
				int num = 0;
				for(int i=idx.row; i>=0; i--){
					if(curBlockArr.Contains(new Index(i,idx.col))){
						if(!arr[0].Contains(new Index(i,idx.col))){
							arr[0].Add(new Index(i,idx.col));
							grid.cubes[i,idx.col].setDelNum(0);
						}
					}else{
						num++;
						if(arr.Count > num){
							if(!arr[num].Contains(new Index(i,idx.col))){
								arr[num].Add(new Index(i,idx.col));
								grid.cubes[i,idx.col].setDelNum(3);
							}
						}else{
							List<Index> delList = new List<Index>();
							delList.Add(new Index(i,idx.col));
							arr.Add(delList);
							grid.cubes[i,idx.col].setDelNum(3);
						}
					}
				}
				num = 0;
				for(int i=idx.row; i<GameConstants.rows; i++){
					if(curBlockArr.Contains(new Index(i,idx.col))){
						if(!arr[0].Contains(new Index(i,idx.col))){
							arr[0].Add(new Index(i,idx.col));
							grid.cubes[i,idx.col].setDelNum(0);
						}
					}else{
						num++;
						if(arr.Count > num){
							if(!arr[num].Contains(new Index(i,idx.col))){
								arr[num].Add(new Index(i,idx.col));
								grid.cubes[i,idx.col].setDelNum(4);
							}
						}else{
							List<Index> delList = new List<Index>();
							delList.Add(new Index(i,idx.col));
							arr.Add(delList);
							grid.cubes[i,idx.col].setDelNum(4);
						}
					}
				}
			}
		}

		// The tray is refilled before checkLose, so the lose test sees the new pieces.
		if(parkBlockCount == 3){
			blockReset();
		}

		// Line scoring: each line is worth 10, added after the waves, and 2 to 6 lines add a bonus
		// immediately of 10, 20, 30, 100 or 200. For example, 2 lines give 20 + 10 = 30 points.
		if(corrcetLineCount > 0){
			//점수로직
			AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_correct"));
			int addScore = corrcetLineCount*10;

			if(corrcetLineCount == 2){
				addScore += 10;
				score += 10;
				AdMobManager.Instance.achivementComplete(4);
			}
			if(corrcetLineCount == 3){
				addScore += 20;
				score += 20;
				AdMobManager.Instance.achivementComplete(5);
			}
			if(corrcetLineCount == 4){
				addScore += 30;
				score += 30;
				AdMobManager.Instance.achivementComplete(6);
			}
			if(corrcetLineCount == 5){
				addScore += 100;
				score += 100;
				AdMobManager.Instance.achivementComplete(7);
			}
			if(corrcetLineCount == 6){
				addScore += 200;
				score += 200;
			}
			// combo is read before it is incremented, so the first clearing placement gets no
			// combo bonus.
			if(combo > 1){
				addScore += (combo-1)*10;
			}
			combo++;

			// Each wave zeroes its cells in grid.nums, then waits 0.1 s before the next wave.
			for(int i=0; i<arr.Count; i++){
				for(int j=0; j<arr[i].Count; j++){
					grid.resetNum(arr[i][j].row,arr[i][j].col);
					removeBlock(arr[i][j].row,arr[i][j].col);
				}
				yield return new WaitForSeconds(0.1f);
			}
		}else{
			// A placement that clears nothing breaks the combo.
			combo = 0;
			yield return new WaitForSeconds(0.3f);
		}

		// The combo bonus is (combo−1)×10. The third clearing placement in a row has combo 3,
		// which adds 20.
		if(combo > 1){
			score += (combo-1)*10;
		}
		score += corrcetLineCount*10;
		scoreTxt.text = score.ToString();
		if(score > Vars.bestScore){
			Vars.bestScore = score;
			PlayerPrefs.SetInt("bestScore",Vars.bestScore);
			bestTxt.text = Vars.bestScore.ToString();
		}
		// Input is unlocked before the lose check, so a losing board still shows the game-over
		// panel.
		touchEnable = true;
		checkLose();
	}

	void removeBlock(int x,int y){
		grid.resetGrid(x,y);
	}

	/// <summary>
	/// The game is lost only when none of the unused tray pieces fits anywhere on the board.
	/// </summary>
	void checkLose(){
		bool correct = false;

		if(!block_1.GetComponent<BLOCK>().used && enableBlock(block_1))correct = true;
		if(!block_2.GetComponent<BLOCK>().used && enableBlock(block_2))correct = true;
		if(!block_3.GetComponent<BLOCK>().used && enableBlock(block_3))correct = true;

		if(!correct)GameLose();
	}

	/// <summary>
	/// Tries every origin (i,j) where the piece's bounding box fits: num.Length rows by the length
	/// of the first row, which assumes all rows are that long. A fit means every nonzero entry
	/// lands on an empty cell. For example, a 2×2 piece on a 10×10 board is tried at origins 0..8
	/// on each axis.
	/// </summary>
	bool enableBlock(GameObject obj){
		int[][] num = obj.GetComponent<BLOCK>().num;
		int xx = num.Length;
		int yy = 0;
		if(xx>0) yy = num[0].Length;
		for(int i=0;i<GameConstants.rows;i++){
			for(int j=0;j<GameConstants.cols;j++){
				// An origin whose own cell is filled is skipped unless the piece's num[0][0] is
				// blank, since that cell would then not need to be empty.
				if(grid.nums[i,j] == 0 || num[0][0] == 0){
					if(i<GameConstants.rows-xx+1 && j<GameConstants.cols-yy+1){
						int checkNum = 0;
						int checkNum_Answer = 0;
						for(int k=0;k<xx;k++){
							for(int l=0;l<yy;l++){
								if(num[k][l] != 0){
									checkNum ++;
									if(grid.nums[i+k,j+l] == 0){
										checkNum_Answer ++;
									}
								}
							}
						}
						if(checkNum == checkNum_Answer){
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Setting gameEnd makes Escape stop working. The panel shows only replay and exit, and the
	/// final score is submitted.
	/// </summary>
	void GameLose(){
		gameEnd = true;
		resumeBtn.SetActive(false);
		replayBtn.SetActive(true);
		exitBtn.SetActive(true);
		resumeBtn.transform.localPosition = new Vector3(-240,-470,0);
		replayBtn.transform.localPosition = new Vector3(-140,-470,0);
		exitBtn.transform.localPosition = new Vector3(140,-470,0);
		pauseTxt.text = "GAME\nOVER";
		Debug.Log ("GameLose");
		panel_exit.transform.localPosition = new Vector3(0,0,0);
		AdMobManager.Instance.submitScore(1,score);
		AdMobManager.Instance.bannerShow(2);
	}

	/// <summary>
	/// The panel shows resume, replay and exit at x −240, 0 and 240.
	/// </summary>
	void pauseGame(){
		isPause = true;
		panel_exit.transform.localPosition = new Vector3(0,0,0);
		resumeBtn.SetActive(true);
		replayBtn.SetActive(true);
		exitBtn.SetActive(true);
		resumeBtn.transform.localPosition = new Vector3(-240,-470,0);
		replayBtn.transform.localPosition = new Vector3(0,-470,0);
		exitBtn.transform.localPosition = new Vector3(240,-470,0);
		pauseTxt.text = "PAUSE";
		AdMobManager.Instance.bannerShow(2);
	}

	void resumeGame(){
		isPause = false;
		panel_exit.transform.localPosition = new Vector3(0,2000,0);
		AdMobManager.Instance.bannerShow(1);
	}

	/// <summary>
	/// Hides every cube and zeroes nums before init rebuilds the board and tray.
	/// </summary>
	void replayGame(){
		gameEnd = false;
		isPause = false;
		panel_exit.transform.localPosition = new Vector3(0,2000,0);
		for(int i=0;i<GameConstants.cols;i++){
			for(int j=0;j<GameConstants.rows;j++){
				grid.cubes[j,i].hide();
				grid.nums[j,i] = 0;
			}
		}
		init();
		AdMobManager.Instance.ShowInterstitialAd();
	}

	/// <summary>
	/// The button handlers play the click sound, then call their action 0.3 s later through Invoke
	/// by method name, so renaming a target method breaks that call without any compiler error.
	/// </summary>
	void resumeClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Invoke("resumeGame",0.3f);
	}
	void replayClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Invoke("replayGame",0.3f);
	}
	/// <summary>
	/// Toggles between 0 and 1; any other stored value is left unchanged.
	/// </summary>
	void soundClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Debug.Log("snd "+Vars.snd);
		if(Vars.snd==0)Vars.snd= 1;
		else if(Vars.snd==1)Vars.snd= 0;
		PlayerPrefs.SetInt("snd",Vars.snd);
		setSndBtn();
	}
	void pauseClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Invoke("pauseGame",0.3f);
	}
	void exitClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Invoke("exit",0.3f);
	}
	/// <summary>
	/// Shows an interstitial and then loads the scene named "menu".
	/// </summary>
	void exit(){
		AdMobManager.Instance.ShowInterstitialAd();
		Application.LoadLevel("menu");
	}
}
