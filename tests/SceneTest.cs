using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in holds static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and reads what the stand-ins write to the console.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		foreach (GameObject obj in Player.objects.ToList ())
			Object.Destroy (obj);
		Console.SetOut (log);
	}

	// Private settings with no setter, changed as editing their initializers would.
	protected static void Set (object target, string field, object value) =>
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
}
