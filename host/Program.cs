/*
 * Runs the game from the console: Start registers the code-built scenes and loads "Loading", and a
 * background thread feeds each standard-input line into a queue. The main loop steps one frame
 * about every 15 ms of real time and takes at most one queued command per frame, none while a wait
 * is pending. Run parses each command and carries it out on the scene's active objects.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: loads "Loading", runs frames in real time and reads typed commands from standard
/// input, in place of the engine and the touch screen.
/// </summary>
public static class Program
{
	/// <summary>
	/// Clock time in seconds before which queued commands stay queued while frames keep running; it
	/// starts at zero, so nothing is held at first.
	/// </summary>
	static float fWaitUntil;
	static readonly Stopwatch clock = Stopwatch.StartNew();

	public static void Main()
	{
		Start();
		// The queue is shared with the reader thread; TryTake never blocks, so frames go on while
		// no line has arrived.
		BlockingCollection<string> commands = new BlockingCollection<string>();
		new Thread(() =>
		{
			for (string line; (line = Console.ReadLine()) != null;) commands.Add(line);
			// End of input queues quit, so a piped script ends the program after its last command.
			commands.Add("quit");
		}) { IsBackground = true }.Start();

		double last = clock.Elapsed.TotalSeconds;
		while (true)
		{
			Thread.Sleep(15);
			double now = clock.Elapsed.TotalSeconds;
			EngineLoop.Frame((float)(now - last));
			last = now;
			if (now < fWaitUntil || !commands.TryTake(out string command)) continue;
			// A bad or missing number fails only this command; the loop goes on with the next
			// frame.
			try
			{
				if (!Run(command)) return;
			}
			catch (FormatException)
			{
				Console.WriteLine("Bad numbers: " + command);
			}
			catch (IndexOutOfRangeException)
			{
				Console.WriteLine("Too few numbers: " + command);
			}
		}
	}

	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// One command: click NAME, call NAME METHOD, swipe X1 Y1 X2 Y2, scroll VALUE, wait SECONDS, look,
	/// quit.
	/// Returns false on quit.
	/// </summary>
	public static bool Run(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "quit":
				return false;
			case "click":
			case "call":
				// For call the last word is the method and the words between are the object name,
				// e.g. "call btn_start OnClick" finds btn_start; name words are joined with single
				// spaces.
				GameObject target = GameObject.Find(string.Join(" ", words.Skip(1).Take(words.Length - (words[0] == "call" ? 2 : 1))));
				if (target == null || words.Length < (words[0] == "call" ? 3 : 2)) Console.WriteLine("No active object: " + command);
				else target.SendMessage(words[0] == "call" ? words[words.Length - 1] : "OnClick");
				return true;
			case "swipe":
				float[] p = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				Vector3 from = new Vector3(p[0], p[1], 0f), to = new Vector3(p[2], p[3], 0f);
				// The press and the release fall in separate frames, with one 0.02 s frame between
				// them. Fewer than four numbers throw IndexOutOfRangeException, which Main
				// reports.
				Input.Press(from);
				EngineLoop.Frame(0.02f);
				Input.Release(to);
				return true;
			case "scroll":
				GameObject bar = GameObject.Find("m_Scrollbar");
				if (bar == null) Console.WriteLine("No active object: " + command);
				else bar.GetComponent<UnityEngine.UI.Scrollbar>().value = float.Parse(words[1], CultureInfo.InvariantCulture);
				return true;
			case "wait":
				// E.g. "wait 2.5" given at 10 s holds commands until the clock passes 12.5 s.
				fWaitUntil = (float)clock.Elapsed.TotalSeconds + float.Parse(words[1], CultureInfo.InvariantCulture);
				return true;
			case "look":
				foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Component>().Select(c => c.gameObject).Distinct())
				{
					// The first value present wins, so a label's text hides an anchoredPosition;
					// objects with nothing to show are left out.
					string shown = go.GetComponent<UILabel>()?.text ?? go.GetComponent<UISprite>()?.spriteName
						?? go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<UnityEngine.UI.Image>()?.sprite?.name
						?? go.GetComponent<RectTransform>()?.anchoredPosition.ToString();
					if (!string.IsNullOrEmpty(shown)) Console.WriteLine(go.name + ": " + shown);
				}
				return true;
			default:
				Console.WriteLine("Unknown command: " + command);
				return true;
		}
	}
}
