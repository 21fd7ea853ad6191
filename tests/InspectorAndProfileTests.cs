/*
 * Checks which members Full Inspector's property set takes over from the engine. It also checks
 * that SaveAll and RestoreAll round-trip behaviour state, including FPMenu's IsTurnedOn, and that
 * quitting prints one summary line per profiled tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FullInspector;
using FullInspector.Internal;
using StandIn;
using UnityEngine;
using Xunit;

public class InspectorAndProfileTests : GameTest {
	/// <summary>
	/// A behaviour with members the engine keeps and members it leaves to Full Inspector.
	/// </summary>
	public class Kept : BaseBehavior {
		/// <summary>
		/// The engine keeps neither dictionaries nor properties, so table and Count are listed.
		/// </summary>
		public Dictionary<string, int> table = new Dictionary<string, int>();
		public int Count { get; set; }
		/// <summary>
		/// The engine does not keep jagged arrays even under SerializeField, so jagged is listed.
		/// </summary>
		[SerializeField]
		int[][] jagged;
		/// <summary>
		/// The engine keeps public arrays, lists and strings, so these three are left out.
		/// </summary>
		public int[] numbers;
		public List<GameObject> things;
		public string title;
		/// <summary>
		/// skipped, dropped and hidden are all left out: the first two by attribute, and hidden for
		/// being private with no SerializeField.
		/// </summary>
		[NotSerialized]
		public Dictionary<string, int> skipped;
		[NonSerialized]
		public Dictionary<string, int> dropped;
		Dictionary<string, int> hidden;
	}

	[Fact]
	public void PropertySetListsOnlyWhatTheEngineDoesNotKeep() {
		string[] Names(Type type) {
			return SerializedPropertySet.GetPropertySet(type).Properties.Select(p => p.Name).OrderBy(n => n).ToArray();
		}

		Assert.Equal(new[] { "Count", "jagged", "table" }, Names(typeof(Kept)));
		Assert.Equal(new[] { "IsTurnedOn" }, Names(typeof(FPMenu)));
		Assert.Empty(Names(typeof(FPSelectLevelBallTimer)));
	}

	[Fact]
	public void SaveAllKeepsEveryBehaviourAndRestoreAllPutsItBack() {
		Boot();
		FPMenu menu = LevelScene.Load("Level01", 3, 1).menu;
		Kept kept = Make<Kept>("Kept");
		kept.table["a"] = 1;
		kept.Count = 2;
		menu.IsTurnedOn = false;
		FullInspectorSaveManager.SaveAll();

		// The values are cleared after SaveAll, so RestoreAll has to bring every one back.
		kept.table = null;
		kept.Count = 0;
		menu.IsTurnedOn = true;
		Assert.True(menu.transform.Find("BtnPause").gameObject.activeSelf);
		FullInspectorSaveManager.RestoreAll();

		Assert.Equal(1, kept.table["a"]);
		Assert.Equal(2, kept.Count);
		Assert.False(menu.IsTurnedOn);
		// Restoring IsTurnedOn to false also deactivates every child of the menu, including
		// BtnPause.
		Assert.All(menu.transform.Cast<Transform>(), child => Assert.False(child.gameObject.activeSelf));
		AssertNoErrors();
	}

	[Fact]
	public void QuitPrintsEachProfiledTagsCountAndTime() {
		Make<FPAppManager>("AppManager");
		Player.Step();
		for (int i = 0; i < 2; i++) {
			Profile.StartProfile("quitTag");
			Thread.Sleep(5);
			Profile.EndProfile("quitTag");
		}
		// An EndProfile with no matching StartProfile prints nothing.
		Profile.EndProfile("quitTag");
		Assert.False(Logged("quitTag"));

		Player.Quit();
		string line = Player.log.Select(l => l.message).Single(m => m.StartsWith("Profile quitTag: 2 calls, "));
		// Splitting on spaces gives "Profile", "quitTag:", "2", "calls," and then the time. Token
		// 4 is the total, which two sleeps of 5 ms push to at least 10.
		Assert.True(double.Parse(line.Split(' ')[4]) >= 10, line);
	}
}
