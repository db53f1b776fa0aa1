using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's mines: a grid of rows by cols cells in front of the player, starting at origin and
/// running along its forward axis, spacing apart. Each deploy lays a mine in every cell, beside any
/// mines still down.
/// </summary>
public class PowerMineScript : MonoBehaviour {

	public MineItemScript minePrefab;
	public int rows = 2;
	public int cols = 3;
	public float spacing = 2.5f;
	public Transform origin;

	List<MineItemScript> mines = new List<MineItemScript>();

	void Start()
	{
		ObjectPool.CreatePool<MineItemScript>(minePrefab, rows * cols);
	}

	public void deployMines()
	{
		int level = PreferenceManager.getMinesLevel();
		if(level >= STATCONSTANTS.LV_POWER_ADVANCED)
			Constants.MINE_DAMAGE = STATCONSTANTS.MINES_LV3_DAMAGE;
		else if(level >= STATCONSTANTS.LV_POWER_INTERMEDIATE)
			Constants.MINE_DAMAGE = STATCONSTANTS.MINES_LV2_DAMAGE;
		else
			Constants.MINE_DAMAGE = STATCONSTANTS.MINES_LV1_DAMAGE;

		// Mines already back in the pool are no longer down.
		mines.RemoveAll(mine => !mine.gameObject.activeSelf);
		for(int row = 0; row < rows; row++)
		{
			for(int col = 0; col < cols; col++)
			{
				// Columns are centred on the origin.
				Vector3 pos = origin.position + origin.forward * (row * spacing) + origin.right * ((col - (cols - 1) / 2f) * spacing);
				MineItemScript mine = minePrefab.Spawn(pos);
				mine.onSpawn(row, col, Constants.MINE_DAMAGE, pos);
				mines.Add(mine);
			}
		}
	}

	/// <summary>
	/// Recycles the mines still down. A mine that has gone off already has its collider disabled
	/// and recycles itself; one already recycled is inactive.
	/// </summary>
	public void resetPower()
	{
		foreach(MineItemScript mine in mines)
		{
			if(mine.gameObject.activeSelf && mine.collider.enabled)
				mine.onSimpleRecycle();
		}
	}
}
