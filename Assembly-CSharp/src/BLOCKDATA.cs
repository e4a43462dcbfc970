using UnityEngine;

/// <summary>
/// The ten tray shapes of BLOCK.Type, indexed [x][y] with 1 for a filled cell. Variant10 is the one
/// cell again, since BLOCK.reset never deals Variant1.
/// </summary>
public class BLOCKDATA{
	static string[][] shapes = {
		new string[]{"1"},
		new string[]{"11"},
		new string[]{"111"},
		new string[]{"1111"},
		new string[]{"11111"},
		new string[]{"11", "11"},
		new string[]{"111", "111", "111"},
		new string[]{"11", "10"},
		new string[]{"111", "100", "100"},
		new string[]{"1"}
	};

	/// <summary>
	/// A new array on every call, the base shape turned rotation quarter turns.
	/// </summary>
	public static int[][] get(int shape, int rotation){
		string[] rows = shapes[shape];
		int[][] num = new int[rows.Length][];
		for(int x = 0; x < rows.Length; x++){
			num[x] = new int[rows[x].Length];
			for(int y = 0; y < rows[x].Length; y++){
				num[x][y] = rows[x][y] - '0';
			}
		}
		for(int r = 0; r < rotation; r++){
			int[][] turned = new int[num[0].Length][];
			for(int x = 0; x < turned.Length; x++){
				turned[x] = new int[num.Length];
				for(int y = 0; y < num.Length; y++){
					turned[x][y] = num[num.Length - 1 - y][x];
				}
			}
			num = turned;
		}
		return num;
	}
}
