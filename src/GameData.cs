/*
 * Keeps every saved value as a long in one dictionary, read lazily from GameData.json on first
 * access. Flags are stored as 1 or 0; indexed items get keys from a prefix plus the index, for
 * example "vehicle" + 3 gives "vehicle3". Changes stay in memory until SaveToDisk writes the whole
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The saved game: values by key, kept in memory and written by SaveToDisk to one file under
/// Application.persistentDataPath, which the next launch reads back.
/// </summary>
public static class GameData
{
	private static Dictionary<string, long> values;

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "GameData.json"); }
	}

	private static Dictionary<string, long> Values
	{
		get
		{
			if(values == null)
			{
				// Read from disk only once per run; after that, every access uses the in-memory
				// copy.
				values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, long>>(File.ReadAllText(FilePath)) : new Dictionary<string, long>();
			}
			return values;
		}
	}

	private static void save(string key, bool value)
	{
		Values[key] = value ? 1 : 0;
	}

	private static bool load(string key)
	{
		long value;
		// A missing key reads as false, so an item never saved counts as locked; any nonzero value
		// counts as true.
		return Values.TryGetValue(key, out value) && value != 0;
	}

	public static void SaveUnlockCarBox(bool unlocked, int index)
	{
		// Saving false stores 0 rather than removing the key, which is what Refund relies on.
		save("carBox" + index, unlocked);
	}

	public static bool LoadUnlockCarBox(int index)
	{
		return load("carBox" + index);
	}

	public static void SaveUnlockSkinBox(bool unlocked, int index)
	{
		save("skinBox" + index, unlocked);
	}

	public static bool LoadUnlockSkinBox(int index)
	{
		return load("skinBox" + index);
	}

	public static void SaveUnlockVehicle(bool unlocked, int index)
	{
		save("vehicle" + index, unlocked);
	}

	public static bool LoadUnlockVehicle(int index)
	{
		return load("vehicle" + index);
	}

	public static void SaveUnlockCharacter(bool unlocked, int index)
	{
		save("character" + index, unlocked);
	}

	public static bool LoadUnlockCharacter(int index)
	{
		return load("character" + index);
	}

	public static void SaveNoAds(bool noAds)
	{
		save("noAds", noAds);
	}

	public static bool LoadNoAds()
	{
		return load("noAds");
	}

	public static void SaveCoinsx2(bool coinsx2)
	{
		save("coinsx2", coinsx2);
	}

	public static bool LoadCoinsx2()
	{
		return load("coinsx2");
	}

	public static void SaveStarterPack(bool unlocked)
	{
		save("starterPack", unlocked);
	}

	public static bool LoadStarterPack()
	{
		return load("starterPack");
	}

	public static void SaveOfferStartTime(DateTime time)
	{
		// Stored as UTC ticks; a local time is converted first, and loading always returns a time
		// with Kind Utc.
		Values["offerStartTime"] = time.ToUniversalTime().Ticks;
	}

	/// <summary>
	/// Null until the offer has been shown.
	/// </summary>
	public static DateTime? LoadOfferStartTime()
	{
		long ticks;
		// An absent key gives null, which is how TimerOfferController knows to record the start
		// time only once.
		return Values.TryGetValue("offerStartTime", out ticks) ? new DateTime(ticks, DateTimeKind.Utc) : (DateTime?)null;
	}

	public static void SaveToDisk()
	{
		// Overwrites the file with all values, including ones that have not changed.
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
	}
}
