/*
 * Holds the board state indexed as [row, col]: cubes keeps each cell's CUBE and nums its value,
 * with 0 meaning empty. init must be called first, because it allocates both arrays at the
 * GameConstants size.
 */
using UnityEngine;

public class Grid : MonoBehaviour {
	public CUBE[,] cubes;
	public int[,] nums;

	int _rows;
	int _cols;

	public void init(){
		cubes = new CUBE[GameConstants.rows,GameConstants.cols];
		nums = new int[GameConstants.rows,GameConstants.cols];
		reset();
	}

	public void Set(int row, int col, CUBE block,int type)
	{
		cubes[row,col] = block;
		nums[row,col] = type;
	}

	public void reset(){
		for(int i=0;i<GameConstants.rows;i++){
			for(int j=0;j<GameConstants.cols;j++){
				cubes[i,j] = null;
				nums[i,j] = 0;
			}
		}
	}

	public void resetNum(int x,int y){
		nums[x,y] = 0;
	}

	public void resetGrid(int x,int y){
		nums[x,y] = 0;
	}
}
