using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine anew and drives the example's scenes with the typed commands.
public abstract class GameTest : IDisposable {
	readonly TextWriter console = Console.Out, errors = Console.Error;
	readonly StringWriter output = new StringWriter();

	protected GameTest () {
		Host.Reset();
		GameScenes.Register();
		Console.SetOut(output);
	}

	public void Dispose () {
		Console.SetOut(console);
		Console.SetError(errors);
	}

	protected string Load (string scene, int level = 0) {
		PlayerPrefs.SetInt(Names.CurrentLevelId, level);
		SceneManager.LoadScene(scene);
		return Run("wait 1.2");
	}

	protected string Run (params string[] lines) {
		int from = output.ToString().Length;
		foreach (string line in lines) {
			Commands.Run(line);
		}
		return output.ToString().Substring(from);
	}

	protected static GameObject Find (string name) {
		return Host.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).First();
	}

	protected static T Get<T> (string name) {
		return Find(name).GetComponent<T>();
	}

	protected static bool Shown (string name) {
		return GameObject.Find(name) != null;
	}

	protected static string Text (string name) {
		return Get<Text>(name).text;
	}

	static FieldInfo Member (object target, string name) {
		for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) {
				return f;
			}
		}
		throw new ArgumentException(name);
	}

	protected static object Field (object target, string name) {
		return Member(target, name).GetValue(target is Type ? null : target);
	}

	protected static void SetField (object target, string name, object value) {
		Member(target, name).SetValue(target is Type ? null : target, value);
	}
}
