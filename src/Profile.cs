using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Times tagged sections of code: how long each tag ran in all, and how often.
/// </summary>
public static class Profile {

	class ProfilePoint {
		public int count;
		public double totalSeconds;
		public Stopwatch watch = new Stopwatch();
	}

	static Dictionary<string, ProfilePoint> points = new Dictionary<string, ProfilePoint>();

	/// <summary>
	/// Starting a tag that is already running restarts its timing.
	/// </summary>
	public static void StartProfile(string tag)
	{
		ProfilePoint point;
		if (!points.TryGetValue(tag, out point))
		{
			point = new ProfilePoint();
			points[tag] = point;
		}

		point.watch.Reset();
		point.watch.Start();
	}

	/// <summary>
	/// Ending a tag that was never started, or already ended, is ignored.
	/// </summary>
	public static void EndProfile(string tag)
	{
		ProfilePoint point;
		if (!points.TryGetValue(tag, out point) || !point.watch.IsRunning)
		{
			return;
		}

		point.watch.Stop();
		point.totalSeconds += point.watch.Elapsed.TotalSeconds;
		point.count++;
	}

	/// <summary>
	/// One line per tag. Nothing is cleared, so a later call prints the running totals.
	/// </summary>
	public static void PrintResults()
	{
		UnityEngine.Debug.Log("Profile results: " + points.Count + " tags");

		foreach (KeyValuePair<string, ProfilePoint> pair in points)
		{
			ProfilePoint point = pair.Value;
			double average = point.count > 0 ? point.totalSeconds / point.count : 0;
			UnityEngine.Debug.Log("Profile " + pair.Key + ": " + point.count + " calls, " + (point.totalSeconds * 1000).ToString("0.000") + " ms total, " + (average * 1000).ToString("0.000") + " ms average");
		}
	}
}
