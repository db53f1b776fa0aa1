using UnityEngine;
using System;

/// <summary>
/// Energy to play a round, kept in PlayerPrefs. A new player starts full; one unit comes back every
/// REFILL_SECONDS of real time, counted from the saved time of the last refill.
/// </summary>
public class EnergyManager {

	public const int MAX_ENERGY = 5;
	const int REFILL_SECONDS = 600;
	const string ENERGY = "Energy";
	const string REFILL_TIME = "EnergyRefillTime";

	/// <summary>
	/// When no time was saved, the clock starts now.
	/// </summary>
	static long savedTime()
	{
		return long.Parse(PlayerPrefs.GetString(REFILL_TIME, DateTime.UtcNow.Ticks.ToString()));
	}

	static int getEnergy()
	{
		int energy = PlayerPrefs.GetInt(ENERGY, MAX_ENERGY);
		if(energy >= MAX_ENERGY)
			return energy;
		// Whole refill periods since the saved time each give one unit back; the saved time moves
		// on by those periods so the part of a period already waited is kept.
		long saved = savedTime();
		long gained = (DateTime.UtcNow.Ticks - saved) / (REFILL_SECONDS * TimeSpan.TicksPerSecond);
		if(gained > 0)
		{
			energy = (int)Math.Min(MAX_ENERGY, energy + gained);
			PlayerPrefs.SetInt(ENERGY, energy);
			PlayerPrefs.SetString(REFILL_TIME, (saved + gained * REFILL_SECONDS * TimeSpan.TicksPerSecond).ToString());
		}
		return energy;
	}

	public static bool HasEnoughEnergyToPlay()
	{
		return getEnergy() > 0;
	}

	public static void UseEnergy()
	{
		int energy = getEnergy();
		// The refill clock starts when the first unit is spent from full.
		if(energy >= MAX_ENERGY)
			PlayerPrefs.SetString(REFILL_TIME, DateTime.UtcNow.Ticks.ToString());
		PlayerPrefs.SetInt(ENERGY, energy - 1);
	}

	/// <summary>
	/// Seconds until the energy is full again; 0 when full.
	/// </summary>
	public static float RemainingSeconds
	{
		get
		{
			int energy = getEnergy();
			if(energy >= MAX_ENERGY)
				return 0f;
			long saved = savedTime();
			double waited = (DateTime.UtcNow.Ticks - saved) / (double)TimeSpan.TicksPerSecond;
			return (float)((MAX_ENERGY - energy) * REFILL_SECONDS - waited);
		}
	}
}
