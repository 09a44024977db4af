using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch on a phone (1080x1920 at 400 dpi) with empty storage: the statics of
/// the game and its stand-ins go back to their values at launch, as a domain reload does.
/// </summary>
public abstract class GameTest
{
	private static readonly Dictionary<FieldInfo, object> launch = typeof(GameData).Assembly.GetTypes()
		.Where(type => !type.ContainsGenericParameters)
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(field => !field.IsLiteral && !field.IsInitOnly)
		.ToDictionary(field => field, field => field.GetValue(null));

	protected static readonly Rect FullScreen = new Rect(0f, 0f, 1f, 1f);

	protected GameTest()
	{
		Relaunch();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test-").FullName;
	}

	/// <summary>
	/// A new launch on the same device: what was saved to disk stays.
	/// </summary>
	protected static void Relaunch()
	{
		string storage = Application.persistentDataPath;
		foreach (KeyValuePair<FieldInfo, object> field in launch)
		{
			bool collection = field.Value is ICollection && !(field.Value is Array);
			field.Key.SetValue(null, collection ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
		}
		Application.persistentDataPath = storage;
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.dpi = 400f;
	}

	/// <summary>
	/// A game camera, then one tagged BlackCamera.
	/// </summary>
	protected static Camera[] Cameras()
	{
		Camera game = new GameObject("Main Camera").AddComponent<Camera>();
		return new[] { game, new GameObject("Black Camera") { tag = "BlackCamera" }.AddComponent<Camera>() };
	}
}
