/*
 * Reads one typed line and splits it into a command word and the rest, then either drives the game
 * or prints what is on screen. The input commands (press, slide, tap, escape, drag) each set one
 * Host input flag or change one UI control, then run exactly one Host.Frame; wait runs several
 * frames. show, get and gizmos only print and do not advance time. Controls and components are
 * looked up among Host.Objects by exact GameObject name. get reads any field or property through
 * reflection, walking up the base types.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example {
	// The typed commands of the example host: each is the input of one frame, or a look at the scene.
	public static class Commands {
		public static void Run (string line) {
			// Splitting into at most two parts keeps names with spaces, such as "Btn_Level (3)",
			// whole in rest. A blank line gives words[0] == "" and falls to the empty case.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
				case "press":
					Button button = Active<Button>(rest);
					// A missing button prints a message, and a button that is not interactable is
					// skipped silently; in both cases the frame still runs.
					if (button == null) {
						Console.WriteLine("no button " + rest);
					} else if (button.interactable) {
						UiManager.Instance.FncBtnPress(button);
					}
					Host.Frame();
					break;
				case "slide":
					// The value is the last word: "slide Sldr_Zoom 1.5" gives the name "Sldr_Zoom"
					// and the value 1.5. With no space, last is -1 and the whole rest is taken as
					// the name.
					int last = rest.LastIndexOf(' ');
					string sliderName = last < 0 ? rest : rest.Substring(0, last);
					Slider slider = Active<Slider>(sliderName);
					if (slider == null) {
						Console.WriteLine("no slider " + sliderName);
					} else {
						slider.value = float.Parse(rest.Substring(last + 1), CultureInfo.InvariantCulture);
					}
					Host.Frame();
					break;
				case "tap":
					// Host.Frame clears MouseDown, EscapeUp and Drag at its end, so each one
					// counts for this single frame only.
					Host.MouseDown = true;
					Host.Frame();
					break;
				case "escape":
					Host.EscapeUp = true;
					Host.Frame();
					break;
				case "drag":
					float[] d = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
					Host.Drag = new Vector2(d[0], d[1]);
					Host.Frame();
					break;
				case "wait":
					// Seconds become a frame count: "wait 1" gives round(1 / (1/30)) = 30 frames.
					// The loop stops early once Application.Quit has set QuitRequested.
					for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Host.FrameTime); i > 0 && !Host.QuitRequested; i--) {
						Host.Frame();
					}
					break;
				case "show":
					Show();
					break;
				case "get":
					Get(rest);
					break;
				case "gizmos":
					Host.DrawGizmos();
					break;
				case "":
					break;
				default:
					Console.WriteLine("unknown command " + words[0]);
					break;
			}
		}

		static T Active<T> (string name) where T : Component {
			// Only active objects count. Among objects with the same name, the first one in Host's
			// object order that has a T wins, and the result is null when none has one.
			return Host.Objects.Where(o => o.activeInHierarchy && o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		static void Show () {
			Console.WriteLine("scene " + Application.loadedLevelName);
			Console.WriteLine("timescale " + Time.timeScale);
			foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy)) {
				if (o.name.StartsWith("Pnl_")) {
					Console.WriteLine("panel " + o.name);
				}
				if (o.GetComponent<Text>() != null) {
					Console.WriteLine("text " + o.name + " " + o.GetComponent<Text>().text);
				}
			}
			GameObject health = GameObject.Find("Img_HealthFg");
			if (health) {
				Console.WriteLine("health " + health.GetComponent<Image>().fillAmount);
			}
			Console.WriteLine("UnlockedLevelId " + PlayerPrefs.GetInt(Names.UnlockedLevelId));
			Console.WriteLine("CurrentLevelId " + PlayerPrefs.GetInt(Names.CurrentLevelId));
		}

		static void Get (string rest) {
			string[] words = rest.Split(new[] { ' ' }, 2);
			string[] spec = words[0].Split('.');
			// The syntax is "get Type.member object name", for example "get Slider.value
			// Sldr_Zoom". Active objects sort first, but an inactive object of that name is still
			// used when it is the only match.
			GameObject go = Host.Objects.Where(o => o.name == words[1]).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
			Component component = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == spec[0]);
			if (component == null) {
				Console.WriteLine("no " + spec[0] + " on " + words[1]);
				return;
			}
			// Each class level is searched from the component's own type upward, with
			// DeclaredOnly, so private members of base classes are found too. The first level that
			// has a field or property of that name wins.
			for (Type t = component.GetType(); t != null; t = t.BaseType) {
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo field = t.GetField(spec[1], flags);
				PropertyInfo property = t.GetProperty(spec[1], flags);
				if (field != null || property != null) {
					object value = field != null ? field.GetValue(component) : property.GetValue(component);
					// Array values print as their items joined by ", ".
					Console.WriteLine(words[0] + " " + (value is Array ? string.Join(", ", ((Array)value).Cast<object>()) : value));
					return;
				}
			}
			Console.WriteLine("no member " + words[0]);
		}
	}
}
