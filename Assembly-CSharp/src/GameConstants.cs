/*
 * Static board settings: the cell size in UI units and the board's row and column counts.
 */
using UnityEngine;
public class GameConstants{
	
	public static int stageNum = 1;
	public static int loadMap;
	public static bool viewStage;
	
	public static float CellSize = 70;
	public static int rows = 10;
	public static int cols = 10;
}
