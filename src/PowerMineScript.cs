using UnityEngine;

/// <summary>
/// The HUD's mines: a grid of rows by cols cells in front of the player, starting at origin and
/// running along its forward axis, spacing apart. A cell takes a new mine only when its last one has
/// been recycled.
/// </summary>
public class PowerMineScript : MonoBehaviour {

	public MineItemScript minePrefab;
	public int rows = 2;
	public int cols = 3;
	public float spacing = 2.5f;
	public Transform origin;

	MineItemScript[,] mines;

	void Start()
	{
		mines = new MineItemScript[rows, cols];
		ObjectPool.CreatePool<MineItemScript>(minePrefab, rows * cols);
	}

	void OnEnable()
	{
		MineItemScript.OnMineRecycled += onMineRecycled;
	}

	void OnDisable()
	{
		MineItemScript.OnMineRecycled -= onMineRecycled;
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

		for(int row = 0; row < rows; row++)
		{
			for(int col = 0; col < cols; col++)
			{
				if(mines[row, col] != null)
					continue;
				// Columns are centred on the origin.
				Vector3 pos = origin.position + origin.forward * (row * spacing) + origin.right * ((col - (cols - 1) / 2f) * spacing);
				MineItemScript mine = minePrefab.Spawn(pos);
				mine.onSpawn(row, col, Constants.MINE_DAMAGE, pos);
				mines[row, col] = mine;
			}
		}
	}

	void onMineRecycled(int row, int col)
	{
		mines[row, col] = null;
	}

	/// <summary>
	/// Recycles the mines still down. A mine that has gone off already has its collider disabled
	/// and recycles itself.
	/// </summary>
	public void resetPower()
	{
		if(mines == null)
			return;
		foreach(MineItemScript mine in mines)
		{
			if(mine != null && mine.collider.enabled)
				mine.onSimpleRecycle();
		}
	}
}
